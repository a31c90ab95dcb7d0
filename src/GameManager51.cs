/*
 * Shows one strength-grade record as read-only fields rather than computing anything. Start
 * creates seven items from the scene XML and fills them from attributes of the XML node held
 * statically by GameManagerHelper, so that node must be set before this scene starts. Items 1 to 6
 * get subscripted labels through Unity rich-text size tags. Saving writes a bookmark holding the
 * record's name and GameManagerHelper.NodeIndex, with no Item children, and calculate only shows a
 * fixed message.
 */
using UnityEngine.UI;
using UnityEngine;
using InterfaceClass;
using Algorithm;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System.Xml;
using System;


#region 声明此代码文件下的类
/// <summary>
/// 设置结果展示场景
/// </summary>
public class GameManager51 : MonoBehaviour, IReturnCtrl, IHelpCtrl, ISetCtrl, ISaveCtrl, ICalculateCtrl,
    IClearCtrl
{
    private GameItem[] items;
    private PopContainerItem[] popItems;
    private Text resultLb;
    private string currentName;
    private string m_typeStr;
    private string m_spriteStr;
    /// <summary>
    /// Shared through a static on GameManagerHelper; loadGameItems reads the record to display from
    /// it.
    /// </summary>
    private XmlNode node
    {
        get { return GameManagerHelper.node; }
        set { GameManagerHelper.node = value; }
    }
    private XmlAttributeCollection attributrs
    {
        get
        {
            return node.Attributes;
        }
    }

    public string typeStr { get { return m_typeStr; } set { m_typeStr = value; } }

    public string spriteStr { get { return m_spriteStr; } set { m_spriteStr = value; } }


    void Start()
    {
        Umeng.Analytics.Event("混凝土强度等级");
        currentName = "51";
        var CanvasTf = GameObject.Find("Canvas/MainContainer").transform;
        resultLb = CanvasTf.Find("BottomContainer/Label1").GetComponent<Text>();

        // Here loadFile reads no data and does not touch items, which is why it can run before
        // they are created.
        loadFile(SettingParas.fileName);
        items = GameSceneFactory.createGameScene("Xmls/" + currentName);
        // Fills all seven fields from the shared node; a missing attribute makes the indexer
        // return null, and the Value read then throws.
        loadGameItems(node);
        items[1].setElementSpecialSize();
        // The size=60 tag draws the trailing letters at size 60 so the label reads like a
        // subscripted symbol.
        items[1].setElementsWhenSpecial("f<size=60>ck</size>");
        items[2].setElementSpecialSize();
        items[2].setElementsWhenSpecial("f<size=60>tk</size>");
        items[3].setElementSpecialSize();
        items[3].setElementsWhenSpecial("f<size=60>c</size>");
        items[4].setElementSpecialSize();
        items[4].setElementsWhenSpecial("f<size=60>t</size>");
        items[5].setElementSpecialSize();
        items[5].setElementsWhenSpecial("E<size=60>c</size>");
        items[6].setElementSpecialSize();
        items[6].setElementsWhenSpecial("E<size=60>cf</size>");

        popItems = PopContainerFactory.createPopItems("Xmls/" + currentName);
        popItems[0].setElement(SettingParas.isShowUnit);
        popItems[0].addListiner(settingsToggles1Changed);
        popItems[1].setElement(SettingParas.Decimal + "");
        popItems[1].addListiner(settingsInputEnded);
    }

    public void returnBtnClicked()
    {
        // No mode check here, so return always goes back to MainScene with this scene as nodeID.
        MainManager.nodeID = currentName;
        SceneManager.LoadScene("MainScene");
    }

    public void setInstructElements()
    {
    }

    public void calculateBtnClicked()
    {
        // Only a fixed message is animated into the label; the field values are not read.
        string outputStr = "无计算内容";
        resultLb.text = string.Empty;
        resultLb.DOText(outputStr, 1);
    }

    public void clearBtnClicked()
    {
        // Each field runs its fade animation, then the result label runs its own through
        // LabelCtrl, which must be attached to it.
        foreach (var item in items)
        {
            item.playFadeAnimation();
        }
        resultLb.GetComponent<LabelCtrl>().playFadeAnimation2();
    }

    private void settingsToggles1Changed(bool value)
    {
        SettingParas.isShowUnit = value;
        foreach (var item in items)
        {
            item.setUnitLbActive(value);
        }
        new AlertContainer("参数设置成功");
    }
    private void settingsInputEnded(string valueStr)
    {
        int outNum = 0;

        // Non-integer input is dropped without an alert.
        if (Int32.TryParse(valueStr, out outNum))
        {
            // Inclusive range: "10" is saved as the decimal setting, while "20" shows the alert
            // and restores the current value in the field.
            if (outNum >= 0 && outNum <= 10)
            {
                SettingParas.Decimal = outNum;
                new AlertContainer("参数设置成功");
            }
            else
            {
                new AlertContainer("小数位限制在0~10", true);
                popItems[1].setElement(string.Empty + SettingParas.Decimal);
            }
        }
    }
    public void saveFile(string fileName)
    {
        XmlDocument doc = new XmlDocument();
        // File-time ticks make each saved file name unique and are also stored as Date.
        string dateStr = DateTime.Now.ToFileTime().ToString();
        string filePath = Application.persistentDataPath + "//" + currentName + "." + dateStr + ".xml";

        XmlElement ele = doc.CreateElement("SaveFile");
        // The bookmark is titled with the displayed record name in items[0] instead of the
        // fileName argument.
        ele.SetAttribute("FileName", items[0].value);
        ele.SetAttribute("Type", currentName);
        ele.SetAttribute("TypeStr", m_typeStr);
        ele.SetAttribute("SpriteStr", m_spriteStr);
        ele.SetAttribute("Date", dateStr);
        // NodeIndex records which node this bookmark points back to; no item values are written.
        ele.SetAttribute("NodeIndex", GameManagerHelper.NodeIndex + "");
        doc.AppendChild(ele);


        doc.Save(filePath);
        new AlertContainer("收藏成功\n可在收藏栏中快速进入");
    }

    public void loadFile(string fileName)
    {
        if (fileName == string.Empty)
        {
            return;
        }
        // A non-empty name only triggers the success alert; the displayed values always come from
        // the shared node.
        new AlertContainer("文件已加载成功");
    }

    private void loadGameItems(XmlNode node)
    {
        // Attribute names must match exactly, since the indexer looks them up by name.
        XmlAttributeCollection collection = node.Attributes;
        items[0].value = collection["name"].Value;
        items[1].value = collection["fck"].Value;
        items[2].value = collection["ftk"].Value;
        items[3].value = collection["fc"].Value;
        items[4].value = collection["ft"].Value;
        items[5].value = collection["Ec"].Value;
        items[6].value = collection["Ecf"].Value;
    }
}
#endregion
