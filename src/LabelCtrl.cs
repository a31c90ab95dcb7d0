using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 挂在结果输出栏上，用于清除结果
/// </summary>
public class LabelCtrl : MonoBehaviour
{
    /// <summary>
    /// 结果淡出并清空
    /// </summary>
    public void playFadeAnimation2()
    {
        GetComponent<Text>().text = string.Empty;
    }
}
