/*
 * Runs the input scene for one load calculation. Start builds the input items and the settings
 * pop-up from the XML named by currentName, then fills the items from a saved file or from the
 * defaults of a fresh BrakeLoadForFIL. Calculate copies W and a into a new BrakeLoadForFIL, runs
 * it and animates its short result into the bottom label. Extend switches mode between InputData
 * and BigResultOutput and shows the long result in a second scroll view. Save and load map the
 * items to Item elements by position.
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
/// 431 机动翻斗车刹车时的水平力
/// </summary>
public class GameManager431 : MonoBehaviour, IReturnCtrl, IHelpCtrl, ISetCtrl, ISaveCtrl, ICalculateCtrl,
    IExtendCtrl
{
    /// <summary>
    /// Built from the scene XML; index 0 feeds W and index 1 feeds a, both when calculating and
    /// when filling defaults.
    /// </summary>
    private GameItem[] items;
    private PopContainerItem[] popItems;
    private Text resultLb;
    private string currentName;
    private string m_typeStr;
    private string m_spriteStr;
    /// <summary>
    /// Set only by calculateBtnClicked; extendBtnClicked reads its long output, so it stays null
    /// until a calculation has run.
    /// </summary>
    private BasicClass computeClass;
    /// <summary>
    /// Backed by a static on GameManagerHelper, so every manager using that helper sees the same
    /// node.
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
    private SceneMode m_mode;
    public SceneMode mode { get { return m_mode; } set { m_mode = value; } }
    void Start()
    {
        Umeng.Analytics.Event("机动翻斗车刹车时的水平力");

        currentName = "431";
        var CanvasTf = GameObject.Find("Canvas/MainContainer").transform;
        resultLb = CanvasTf.Find("BottomContainer/Label1").GetComponent<Text>();
        // The items must exist before loadFile runs, because both of its branches write into them.
        items = GameSceneFactory.createGameScene("Xmls/" + currentName);
        items[1].setElementSpecialSize();
        // An empty SettingParas.fileName fills the fields with algorithm defaults; any other name
        // is read from persistent storage.
        loadFile(SettingParas.fileName);

        popItems = PopContainerFactory.createPopItems("Xmls/" + currentName);
        popItems[0].setElement(SettingParas.isShowUnit);
        popItems[0].addListiner(settingsToggles1Changed);
        popItems[1].setElement(SettingParas.Decimal + "");
        popItems[1].addListiner(settingsInputEnded);
    }

    public void returnBtnClicked()
    {
        // In BigResultOutput this press only collapses the expanded view, so two presses are
        // needed to leave the scene from there.
        if (mode == SceneMode.InputData)
        {
            MainManager.nodeID = currentName;
            SceneManager.LoadScene("MainScene");
        }
        else
        {
            extendBtnClicked();
        }
    }

    public void setInstructElements()
    {
    }

    public void calculateBtnClicked()
    {
        string outputStr = string.Empty;
        BrakeLoadForFIL brakeLoad=new BrakeLoadForFIL();
        // Both conversions share flag by reference and it starts true, so one bad field is enough
        // to raise the alert; the calculation still runs on whatever values came back.
        bool flag = true;
        brakeLoad.W = items[0].value.invertStrToDouble(ref flag);
        brakeLoad.a = items[1].value.invertStrToDouble(ref flag);
        if (!flag)
            new AlertContainer("有数据格式错误\n自动处理为正常值", true);
        computeClass = brakeLoad;
        computeClass.calculation();
        //输出
        outputStr = computeClass.simpleResultOutput().invertListStrsToStr();

        // Clearing first makes DOText type the new result from empty over one second.
        resultLb.text = string.Empty;
        resultLb.DOText(outputStr, 1);
    }

    //重写扩展功能
    public void extendBtnClicked()
    {
        var CanvasTf = GameObject.Find("Canvas/MainContainer").transform;
        var srIF = CanvasTf.Find("ScrollRect2/Content/Input").GetComponent<InputField>();
        var scrollRect1 = CanvasTf.Find("ScrollRect").gameObject;
        var scrollRect2 = CanvasTf.Find("ScrollRect2").gameObject;
        var calculateBtn = CanvasTf.Find("CalculateBtn").gameObject;
        var imageIMG = CanvasTf.Find("BottomContainer/Button/Image").GetComponent<Image>();
        if (mode == SceneMode.InputData)
        {
            mode = SceneMode.BigResultOutput;
            scrollRect1.SetActive(false);
            scrollRect2.SetActive(true);
            srIF.gameObject.SetActive(true);
            imageIMG.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ShrinkBtnImage");
            // This call must come before the next line, because it is what assigns computeClass
            // with the current inputs.
            calculateBtnClicked();

            srIF.text = (computeClass.resultOutput()).invertListStrsToStr();
        }
        else
        {
            mode = SceneMode.InputData;
            scrollRect1.SetActive(true);
            scrollRect2.SetActive(false);
            srIF.gameObject.SetActive(false);
            imageIMG.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ExtendBtnImage");
            calculateBtnClicked();
        }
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

        // Text that is not an integer is ignored without any alert.
        if (Int32.TryParse(valueStr, out outNum))
        {
            // The range is inclusive: "10" is stored, while "11" raises the alert and puts the
            // current value back into the field.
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
        // ToFileTime gives 100-nanosecond ticks since 1601 (UTC); the same number names the file
        // and fills the Date attribute.
        string dateStr = DateTime.Now.ToFileTime().ToString();
        Debug.Log(Application.persistentDataPath);
        // The fileName argument only becomes an attribute; the path uses the scene number and
        // ticks, e.g. "431.<ticks>.xml".
        string filePath = Application.persistentDataPath + "//" + currentName + "." + dateStr + ".xml";

        XmlElement ele = doc.CreateElement("SaveFile");
        ele.SetAttribute("FileName", fileName);
        ele.SetAttribute("Type", currentName);
        ele.SetAttribute("TypeStr", m_typeStr);
        ele.SetAttribute("SpriteStr", m_spriteStr);
        ele.SetAttribute("Date", dateStr);
        doc.AppendChild(ele);
        //参数存储
        foreach (var item in items)
        {
            XmlElement eleItem = doc.CreateElement("Item");
            ele.AppendChild(item.saveXmlElement(eleItem));
        }

        doc.Save(filePath);
        new AlertContainer("文件保存成功");
    }

    public void loadFile(string fileName)
    {
        if (fileName == string.Empty)
        {
            loadGameItemsInAlgorithm();
            return;
        }
        XmlDocument doc = new XmlDocument();
        //加载文件
        string filePath = Application.persistentDataPath + fileName;
        doc.Load(filePath);

        XmlNodeList NodeList = (doc.SelectSingleNode("SaveFile")).ChildNodes;
        //由于每次是从同一个节点加载，此处仅适用于同一个节点的加载不适用于大项
        int count = NodeList.Count;
        // Children map to items by index, so the file may hold at most as many children as items
        // has entries, in saveFile's order.
        for (int i = 0; i < count; i++)
        {
            items[i].loadXmlNode(NodeList[i]);
        }
        new AlertContainer("文件已加载成功");
    }

    private void loadGameItemsInAlgorithm()
    {
        // The fresh object's initial W and a become the starting field texts.
        BrakeLoadForFIL brakeLoad = new BrakeLoadForFIL();
        items[0].value = brakeLoad.W.ToString();
        items[1].value = brakeLoad.a.ToString();
    }
}
#endregion
