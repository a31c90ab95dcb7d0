/*
 * Fills Canvas/PopContainer/Content with one row per GameScene/PopItem in the layout file, named
 * by position from 0. It returns the PopContainerItems in that order. A row gets a Toggle when
 * type is "Toggle" and an InputField otherwise. Callers then set initial values and subscribe
 * through the item's overloads.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace InterfaceClass
{
    /// <summary>
    /// 按布局文件中的PopItem创建设置弹窗的各项：0 显示单位（开关），1 小数位（输入）
    /// </summary>
    public static class PopContainerFactory
    {
        public static PopContainerItem[] createPopItems(string path)
        {
            // PopContainer starts inactive and GameObject.Find returns only active objects, so
            // Canvas is found first and the rest is reached with transform.Find.
            Transform content = GameObject.Find("Canvas").transform.Find("PopContainer/Content");
            List<PopContainerItem> items = new List<PopContainerItem>();
            foreach (XmlElement element in GameSceneFactory.loadXmlInResources(path).SelectNodes("GameScene/PopItem"))
            {
                GameObject row = GameSceneFactory.createChild(content, items.Count.ToString());
                PopContainerItem item = row.AddComponent<PopContainerItem>();
                GameSceneFactory.createText(row.transform, "Label", element.GetAttribute("label"));
                if (element.GetAttribute("type") == "Toggle")
                {
                    item.toggle = GameSceneFactory.createChild(row.transform, "Toggle").AddComponent<Toggle>();
                }
                else
                {
                    item.inputField = GameSceneFactory.createChild(row.transform, "Input").AddComponent<InputField>();
                }
                items.Add(item);
            }
            return items.ToArray();
        }
    }

    /// <summary>
    /// 设置弹窗中的一项：开关或输入框
    /// </summary>
    public class PopContainerItem : MonoBehaviour
    {
        public Toggle toggle;
        public InputField inputField;

        /// <summary>
        /// The bool overloads require a Toggle row and the string overloads an InputField row; the
        /// other field stays null.
        /// </summary>
        public void setElement(bool isOn)
        {
            toggle.isOn = isOn;
        }

        public void setElement(string text)
        {
            inputField.text = text;
        }

        public void addListiner(UnityAction<bool> call)
        {
            toggle.onValueChanged.AddListener(call);
        }

        /// <summary>
        /// 输入结束时调用
        /// </summary>
        public void addListiner(UnityAction<string> call)
        {
            // These listeners fire on end of edit, the event Host's "type" command invokes after
            // setting the text.
            inputField.onEndEdit.AddListener(call);
        }
    }
}
