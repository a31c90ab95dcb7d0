/*
 * One row of the calculation screen exposes its single control through the string property value,
 * so calculators read and write text without knowing whether the row has an InputField or a
 * Dropdown. Dropdown rows also expose selectedIndex and a change listener. Saving writes the index
 * and the text to an XML element, and loadXmlNode reads them back. Image rows have neither
 * control, so value reads as empty and writes to it are ignored.
 */
using System.Xml;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace InterfaceClass
{
    /// <summary>
    /// 计算界面上的一栏：标题符号、说明、输入框或下拉框（图片栏两者都没有）、单位
    /// 由GameSceneFactory按布局文件创建
    /// </summary>
    public class GameItem : MonoBehaviour
    {
        /// <summary>
        /// 标题符号特殊时（如带下标）使用的字号
        /// </summary>
        public const int specialFontSize = 60;

        /// <summary>
        /// 标题符号
        /// </summary>
        public Text titleLb;
        /// <summary>
        /// 说明
        /// </summary>
        public Text label1;
        /// <summary>
        /// 单位
        /// </summary>
        public Text label2;
        public InputField inputField;
        public Dropdown dropdown;

        /// <summary>
        /// 输入框的文字，或下拉框显示的文字
        /// </summary>
        public string value
        {
            // The InputField takes precedence if both controls are set; a row with neither returns
            // an empty string.
            get
            {
                if (inputField != null)
                {
                    return inputField.text;
                }
                return dropdown != null ? dropdown.captionText.text : string.Empty;
            }
            set
            {
                if (inputField != null)
                {
                    inputField.text = value;
                }
                else if (dropdown != null)
                {
                    // For a dropdown only the caption text changes, not the selected index.
                    dropdown.captionText.text = value;
                }
            }
        }

        /// <summary>
        /// 下拉框选中的序号
        /// </summary>
        public int selectedIndex
        {
            get
            {
                // Precondition: dropdown rows only, since dropdown is the only field read here.
                return dropdown.value;
            }
            set
            {
                dropdown.value = value;
            }
        }

        public void setAvtive(bool isActive)
        {
            gameObject.SetActive(isActive);
        }

        public void setElementSpecialSize()
        {
            titleLb.fontSize = specialFontSize;
        }

        /// <summary>
        /// 标题换成富文本符号，如f&lt;size=60&gt;ck&lt;/size&gt;
        /// </summary>
        public void setElementsWhenSpecial(string richText)
        {
            titleLb.text = richText;
        }

        /// <summary>
        /// 下拉框选项改变时调用
        /// </summary>
        public void addListiner(UnityAction<int> call)
        {
            dropdown.onValueChanged.AddListener(call);
        }

        /// <summary>
        /// 存档：文字，下拉框另存序号
        /// </summary>
        public XmlElement saveXmlElement(XmlElement element)
        {
            if (dropdown != null)
            {
                element.SetAttribute("Index", selectedIndex.ToString());
            }
            element.SetAttribute("Value", value);
            return element;
        }

        public void loadXmlNode(XmlNode node)
        {
            XmlAttribute index = node.Attributes["Index"];
            if (index != null)
            {
                // The index is restored before the value, so the saved caption, e.g. Index="2"
                // Value="C30", is what ends up displayed.
                selectedIndex = int.Parse(index.Value);
            }
            value = node.Attributes["Value"].Value;
        }

        public void setUnitLbActive(bool isActive)
        {
            label2.gameObject.SetActive(isActive);
        }

        /// <summary>
        /// 淡出并清空数值
        /// </summary>
        public void playFadeAnimation()
        {
            // Only clears the value, which has no effect on image rows.
            value = string.Empty;
        }
    }

    /// <summary>
    /// 输入栏：符号、说明、输入框、单位在一行
    /// </summary>
    public class GameInput1 : GameItem
    {
    }

    /// <summary>
    /// 输入栏的第二种样式
    /// </summary>
    public class GameInput2 : GameItem
    {
    }
}
