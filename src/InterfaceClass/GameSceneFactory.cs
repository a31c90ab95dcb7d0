/*
 * Turns a layout XML from Resources into rows under the current ScrollRect content.
 * createGameScene caches the ScrollRect, then builds one row per GameScene/Item in document order,
 * names each by its zero-based position, and returns the GameItems in the same order so callers
 * can index them. Each row gets title, label, control and unit texts; unit visibility is read from
 * SettingParas.isShowUnit when the row is built. Each row also gets a DragInRectCtrl. The XML,
 * child, text and button helpers are shared with the popup factory, the main screen and the host.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

namespace InterfaceClass
{
    /// <summary>
    /// 按布局文件（Resources/Xmls/界面编号.xml）创建计算界面的各栏
    /// 每个Item一栏，按文件顺序，以序号命名；type为GameInput1、GameInput2、Dropdown或Image
    /// </summary>
    public static class GameSceneFactory
    {
        /// <summary>
        /// 当前界面的滚动列表，各栏的拖动交给它
        /// </summary>
        public static ScrollRect scrollRect;

        public static GameItem[] createGameScene(string path)
        {
            // The scene must already contain Canvas/MainContainer/ScrollRect. The static field is
            // overwritten on each call.
            scrollRect = GameObject.Find("Canvas/MainContainer/ScrollRect").GetComponent<ScrollRect>();
            List<GameItem> items = new List<GameItem>();
            foreach (XmlElement element in loadXmlInResources(path).SelectNodes("GameScene/Item"))
            {
                // items.Count before the Add is the row's index, e.g. the third Item becomes row
                // "2", reachable as Content/2/Input.
                items.Add(createItem(scrollRect.content, element, items.Count));
            }
            return items.ToArray();
        }

        private static GameItem createItem(Transform content, XmlElement element, int index)
        {
            string type = element.GetAttribute("type");
            GameObject row = createChild(content, index.ToString());
            // The type attribute selects a class by name in InterfaceClass, e.g. GameInput1; when
            // no such type resolves, a plain GameItem is added.
            GameItem item = (GameItem)row.AddComponent(Type.GetType("InterfaceClass." + type) ?? typeof(GameItem));
            item.titleLb = createText(row.transform, "Title", element.GetAttribute("title"));
            item.label1 = createText(row.transform, "Label", element.GetAttribute("label"));
            // Any type other than Dropdown or Image, including a missing one, gets an InputField.
            if (type == "Dropdown")
            {
                item.dropdown = createDropdown(row.transform, element);
            }
            else if (type == "Image")
            {
                createChild(row.transform, "Image").AddComponent<Image>().sprite = StaticFunctions.getSpriteInResources(element.GetAttribute("sprite"));
            }
            else
            {
                item.inputField = createChild(row.transform, "Input").AddComponent<InputField>();
            }
            item.label2 = createText(row.transform, "Unit", element.GetAttribute("unit"));
            // Changing isShowUnit later does not reach rows already built; setUnitLbActive has to
            // be called on each of them.
            item.setUnitLbActive(SettingParas.isShowUnit);
            row.AddComponent<DragInRectCtrl>();
            return item;
        }

        /// <summary>
        /// 下拉框：选项为Option，note为选项说明（有说明时加DropdownCtrl），index为默认选项
        /// </summary>
        private static Dropdown createDropdown(Transform row, XmlElement element)
        {
            // Builds the Template/Viewport/Content/Item chain that the Dropdown's template points
            // at, with an "Item Label" and a "Label1" text inside, and sets the template inactive
            // before assigning it.
            GameObject dropdownObj = createChild(row, "Dropdown");
            Dropdown dropdown = dropdownObj.AddComponent<Dropdown>();
            dropdown.captionText = createText(dropdownObj.transform, "Label", string.Empty);
            GameObject template = createChild(dropdownObj.transform, "Template");
            Transform listItem = template.transform;
            foreach (string name in new[] { "Viewport", "Content", "Item" })
            {
                listItem = createChild(listItem, name).transform;
            }
            createText(listItem, "Item Label", string.Empty);
            createText(listItem, "Label1", string.Empty);
            template.SetActive(false);
            dropdown.template = template.transform;

            List<string> notes = new List<string>();
            foreach (XmlElement option in element.SelectNodes("Option"))
            {
                dropdown.options.Add(new Dropdown.OptionData(option.InnerText));
                notes.Add(option.GetAttribute("note"));
            }
            int index;
            // A missing or non-numeric index leaves 0, so the first option is the default;
            // index="3" selects the fourth option.
            int.TryParse(element.GetAttribute("index"), out index);
            dropdown.value = index;
            dropdown.RefreshShownValue();
            // notes stays parallel to the options, with an empty string where an Option has no
            // note. DropdownCtrl is added only when at least one note is non-empty.
            if (notes.Exists(note => note != string.Empty))
            {
                dropdownObj.AddComponent<DropdownCtrl>().optionsHelpsStr = notes.ToArray();
            }
            return dropdown;
        }

        public static XmlDocument loadXmlInResources(string path)
        {
            XmlDocument doc = new XmlDocument();
            // path is relative to a Resources folder and has no extension, e.g. "Xmls/MainScene".
            doc.LoadXml(Resources.Load<TextAsset>(path).text);
            return doc;
        }

        public static GameObject createChild(Transform parent, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.SetParent(parent);
            return child;
        }

        /// <summary>
        /// 带文字的按钮
        /// </summary>
        public static Button createButton(Transform parent, string name, string text)
        {
            // The Button goes on the Text object itself, so the button's label is its own Text,
            // which Host.show prints in brackets.
            return createText(parent, name, text).gameObject.AddComponent<Button>();
        }

        public static Text createText(Transform parent, string name, string text)
        {
            Text label = createChild(parent, name).AddComponent<Text>();
            label.text = text;
            return label;
        }
    }
}
