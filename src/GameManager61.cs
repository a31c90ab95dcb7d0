/*
 * Shows one reinforcing-bar property sheet with nothing to compute. Start builds items from the
 * XML layout, copies attribute values of the node shared through GameManagerHelper into them, and
 * gives five of them rich-text labels with subscripts. Calculate only shows a fixed message, clear
 * fades the items and the result label, and save writes a small file holding just the item name
 * and node index rather than any item values. loadFile reads no file and only raises an alert when
 * a file name is set.
 */
using InterfaceClass;
using System.Xml;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 61 公路工程钢筋强度等级
/// </summary>
public class GameManager61 : MonoBehaviour,InterfaceClass.IReturnCtrl, InterfaceClass.IHelpCtrl, InterfaceClass.ISetCtrl, InterfaceClass.ISaveCtrl, InterfaceClass.ICalculateCtrl, InterfaceClass.IClearCtrl
{
    /// <summary>
    /// Proxies the static node on GameManagerHelper; loadGameItems reads the same static node
    /// directly.
    /// </summary>
    private XmlNode node { get { return GameManagerHelper.node; } set { GameManagerHelper.node = value; } }
    private XmlAttributeCollection attributrs { get { return node.Attributes; } }

    private GameItem[] items;
    private PopContainerItem[] popItems;

    private Text resultLb;

    /// <summary>
    /// Used as the layout resource name, the save file prefix and the node ID returned to the main
    /// scene.
    /// </summary>
    private string currentName;

    #region 界面元素
    private string m_typeStr;
    public string typeStr { get { return m_typeStr; } set { m_typeStr = value; } }

    private string m_spriteStr;
    public string spriteStr { get { return m_spriteStr; } set { m_spriteStr = value; } }
    #endregion

    private void Start()
    {
        Umeng.Analytics.Event("钢筋强度等级");
        currentName = "61";
        var canvasTrans = GameObject.Find("Canvas/MainContainer").transform;
        resultLb = canvasTrans.Find("BottomContainer/Label1").GetComponent<Text>();


        //加载界面元素
        loadFile(SettingParas.fileName);
        items = GameSceneFactory.createGameScene("Xmls/" + currentName);
        // The node must already be set on GameManagerHelper before this scene starts, since its
        // attributes fill every item.
        loadGameItems(GameManagerHelper.node);

        // The size tags render the subscript part of each symbol smaller, such as yk in fyk at
        // size 60.
        items[1].setElementSpecialSize();
        items[1].setElementsWhenSpecial("f<size=60>yk</size>");
        items[2].setElementSpecialSize();
        items[2].setElementsWhenSpecial("f<size=60>stk</size>");
        items[3].setElementSpecialSize();
        items[3].setElementsWhenSpecial("f<size=60>y</size>");
        items[4].setElementSpecialSize();
        items[4].setElementsWhenSpecial("f<size=60>y</size>'");
        items[5].setElementSpecialSize();
        items[5].setElementsWhenSpecial("E<size=60>s</size>");

        //加载其他功能
        popItems = PopContainerFactory.createPopItems("Xmls/" + currentName);
        // Pop-up item 0 toggles unit labels and item 1 edits decimal places, both starting from
        // global settings.
        popItems[0].setElement(SettingParas.isShowUnit);
        popItems[0].addListiner(settingsToggles1Changed);
        popItems[1].setElement(SettingParas.Decimal + "");
        popItems[1].addListiner(settingsInputEnded);
    }

    /// <summary>
    /// No expanded view exists here, so back always returns to the main scene.
    /// </summary>
    public void returnBtnClicked()
    {
        MainManager.nodeID = currentName;
        SceneManager.LoadScene("MainScene");
    }

    public void setInstructElements()
    {

    }

    public void calculateBtnClicked()
    {
        // Nothing is computed; the fixed message is typed into the label over one second.
        string result = "无计算内容";
        resultLb.text = string.Empty;
        resultLb.DOText(result, 1f);
    }

    public void clearBtnClicked()
    {
        foreach (var item in items)
        {
            item.playFadeAnimation();
        }

        // The result label needs a LabelCtrl component for its own fade.
        resultLb.GetComponent<LabelCtrl>().playFadeAnimation2();
    }

    #region setElements
    void settingsToggles1Changed(bool value)
    {
        SettingParas.isShowUnit = value;
        foreach (var item in items)
        {
            item.setUnitLbActive(value);
        }
        new AlertContainer("参数设置成功", false);
    }

    void settingsInputEnded(string valueStr)
    {
        // Non-integer text is ignored; an integer outside 0 to 10, such as 15, raises an alert and
        // the field shows the stored value again.
        int value = 0;
        if (int.TryParse(valueStr, out value))
        {
            if (value >= 0 && value <= 10)
            {
                SettingParas.Decimal = value;
                new AlertContainer("参数设置成功", false);
            }
            else
            {
                new AlertContainer("小数位限制在0~10", true);
                popItems[1].setElement(string.Empty + SettingParas.Decimal);
            }
        }
    }
    #endregion

    #region ISaveCtrl
    public void saveFile(string fileName)
    {
        XmlDocument xmlDoc = new XmlDocument();
        string filetime = System.DateTime.Now.ToFileTime().ToString();
        string path = Application.persistentDataPath + @"//" + currentName + "." + filetime + ".xml";
        XmlElement root = xmlDoc.CreateElement("SaveFile");
        // FileName comes from item 0, the displayed name, not from the fileName argument.
        root.SetAttribute("FileName", items[0].value);
        root.SetAttribute("Type", currentName);
        root.SetAttribute("TypeStr", m_typeStr);
        root.SetAttribute("SpriteStr", m_spriteStr);
        root.SetAttribute("Date", filetime);
        // No Item children are written; NodeIndex records which node was shown, so the file
        // carries only root attributes.
        root.SetAttribute("NodeIndex", GameManagerHelper.NodeIndex.ToString());
        xmlDoc.AppendChild(root);
        xmlDoc.Save(path);
        new AlertContainer("收藏成功\n可在收藏栏中快速进入", false);
    }
    #endregion

    #region LoadElements

    public void loadFile(string fileName)
    {
        if (fileName == string.Empty)
            return;
        new AlertContainer("文件已加载成功", false);
    }

    void loadGameItems(XmlNode node)
    {
        // Each item takes a named attribute of the node; a missing attribute makes the indexer
        // return null and .Value throw.
        var attr = node.Attributes;
        items[0].value = attr["name"].Value;
        items[1].value = attr["fyk"].Value;
        items[2].value = attr["fstk"].Value;
        items[3].value = attr["fy"].Value;
        items[4].value = attr["fy"].Value;
        items[5].value = attr["Es"].Value;
    }
    #endregion
}
