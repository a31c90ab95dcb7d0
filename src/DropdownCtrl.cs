/*******
 * 此脚本用于实现在下拉框下面附带说明的放置
 * 放在Dropdown组件下即可
 * *****/

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Fills an extra label on each opened dropdown option with a help string, matching the strings to
/// the options by index.
/// </summary>
public class DropdownCtrl : MonoBehaviour, IPointerUpHandler
{
    public string[] optionsHelpsStr;

    public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
    {
        // The delay gives the dropdown time to build its option list before the lookup below.
        Invoke("loadHelpStrs", 0.1f);
    }

    /// <summary>
    /// 加载说明文件
    /// </summary>
    private void loadHelpStrs()
    {
        // If the list is not yet present when the call fires, no text is set.
        Transform list = transform.Find("Dropdown List/Viewport/Content");
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < optionsHelpsStr.Length; i++)
        {
            // Child 0 is skipped, so string i goes to child i+1. Each of those rows needs a
            // "Label1" child with a Text; more strings than rows throws.
            list.GetChild(i + 1).Find("Label1").GetComponent<Text>().text = optionsHelpsStr[i];
        }
    }
}
