/*
 * Runs the scene built from the layout XML named by currentName. Start labels seven inputs and
 * fills them from a saved file or from SpacingForRS defaults. It then attaches two bar-type
 * dropdown handlers that show a custom strength field only for the user-defined type.
 * calculateBtnClicked parses the items by index into a new SpacingForRS and types its short result
 * into the bottom label. extendBtnClicked and returnBtnClicked share mode to switch to a
 * full-result view and back.
 */
using UnityEngine;
using InterfaceClass;
using UnityEngine.UI;
using Algorithm;
using System.Xml;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System;

//GameManager623
public class GameManager623 : MonoBehaviour,IReturnCtrl,IHelpCtrl,ISetCtrl,ISaveCtrl,ICalculateCtrl,IExtendCtrl {

    #region variables
    /// <summary>
    /// Backed by the static GameManagerHelper.node, so it is shared rather than owned by this
    /// scene.
    /// </summary>
    private XmlNode node
    {
        get
        {
            return GameManagerHelper.node;
        }
        set
        {
            GameManagerHelper.node = value;
        }
    }
    private XmlAttributeCollection attributrs { get { return node.Attributes; } }
    public string typeStr{
        get{ return m_typeStr; }
        set{ m_typeStr = value; }
    }
    public string spriteStr{
        get{ return m_spriteStr; }
        set{ m_spriteStr = value; }
    }
    public SceneMode mode{
        get{ return m_mode; }
        set{ m_mode = value; }
    }
    #endregion


    /// <summary>
    /// Indices: 0 d1, 1 s1, 2 bar-1 type dropdown, 3 custom fy1, 4 d2, 5 bar-2 type dropdown, 6
    /// custom fy2. The handlers and loaders below depend on this order.
    /// </summary>
    private GameItem[] items;
    private PopContainerItem[] popItems;
    private Text resultLb;

    private string currentName;
    private string m_typeStr;
    private string m_spriteStr;

    private SceneMode m_mode;

    private BasicClass computeClass;

    // Use this for initialization
    void Start()
    {
        Umeng.Analytics.Event("钢筋间距代换");
        
        currentName = "623";

        Transform mainTF = GameObject.Find("Canvas/MainContainer").transform;
        //以下是在手机适配用方法
        resultLb = mainTF.Find("BottomContainer/Label1").GetComponent<Text>();

        // The layout path comes from currentName, so it must be set before this call.
        items = GameSceneFactory.createGameScene("Xmls/" + currentName);

        //以下方法处理的是Input Item 的level part 以及unit part
        items[0].setElementsWhenSpecial("d<size=60>1</size>");
        items[1].setElementsWhenSpecial("s<size=60>1</size>");
        items[2].setElementsWhenSpecial("f<size=60>y1</size>");
        items[3].setElementsWhenSpecial("f<size=30>y1</size>");
        // Items 3 and 6 are the custom strength fields and get the smaller subscript and special
        // size.
        items[3].setElementSpecialSize();
        items[4].setElementsWhenSpecial("d<size=60>2</size>");
        items[5].setElementsWhenSpecial("f<size=60>y2</size>");
        items[6].setElementsWhenSpecial("f<size=30>y2</size>");
        items[6].setElementSpecialSize();

        //--------加载文件
        loadFile(SettingParas.fileName);

        // Attached after loadFile, which sets the initial visibility by calling these handlers
        // directly.
        items[2].addListiner(dropdowns1Changed);
        items[5].addListiner(dropdowns2Changed);



        // Item 0 toggles unit labels and item 1 sets decimal places, both seeded from
        // SettingParas.
        popItems = PopContainerFactory.createPopItems("Xmls/" + currentName);
        popItems[0].setElement(SettingParas.isShowUnit);
        popItems[0].addListiner(settingsToggles1Changed);

        popItems[1].setElement(SettingParas.Decimal + string.Empty);
        popItems[1].addListiner(settingsInputEnded);
    }


    public void returnBtnClicked()
    {
        // From the input view this records currentName in MainManager.nodeID and goes to
        // MainScene; from the full-result view it only collapses back.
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
        string resultStr = string.Empty;
        SpacingForRS c = new SpacingForRS();
        // isRight is passed by ref to every parse so one alert covers all fields.
        bool isRight=true;

        c.d1 = items[0].value.invertStrToDouble(ref isRight);
        c.s1 = items[1].value.invertStrToDouble(ref isRight);
        c.barType1 = (SteelBarType)items[2].selectedIndex;
        // fy1 is read only for the user-defined type; otherwise SpacingForRS keeps its own
        // default.
        if (c.barType1.ToString() == "UserDefine")
        {
            c.fy1 = items[3].value.invertStrToDouble(ref isRight);
        }
        // For bar 2 only d2, barType2 and, when user-defined, fy2 are read.
        c.d2 = items[4].value.invertStrToDouble(ref isRight);
        c.barType2 = (SteelBarType)items[5].selectedIndex;
        if (c.barType2.ToString() == "UserDefine")
        {
            c.fy2 = items[6].value.invertStrToDouble(ref isRight);
        }

        if (!isRight)
        {
            new AlertContainer("有数据格式错误\n自动处理为正常值", true);
        }
        computeClass = c;
        computeClass.calculation();
        resultStr = (computeClass.simpleResultOutput()).invertListStrsToStr();
        //remove previous text with animation
        resultLb.text = string.Empty;
        // Clearing first lets the DOTween animation type the result in from blank over one second.
        resultLb.DOText(resultStr, 1);
    }

    public void extendBtnClicked()
    {
        Transform mainTF = GameObject.Find("Canvas/MainContainer").transform;
        InputField resultInput = mainTF.Find("ScrollRect2/Content/Input").GetComponent<InputField>();
        GameObject sr1 = mainTF.Find("ScrollRect").gameObject;
        GameObject sr2 = mainTF.Find("ScrollRect2").gameObject;
        GameObject button1 = mainTF.Find("CalculateBtn").gameObject;

        Image img = mainTF.Find("BottomContainer/Button/Image").GetComponent<Image>();

        // Entering BigResultOutput swaps scroll views, shows the result field and sets the shrink
        // image. It recalculates so computeClass matches the inputs before resultOutput is read.
        // The else branch reverses this and recalculates for the short label.
        if (mode == SceneMode.InputData)
        {
            mode = SceneMode.BigResultOutput;

            sr1.SetActive(false);
            sr2.SetActive(true);
            resultInput.gameObject.SetActive(true);
            img.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ShrinkBtnImage");
            calculateBtnClicked();
            resultInput.text = (computeClass.resultOutput()).invertListStrsToStr();
        }
        else
        {
            mode = SceneMode.InputData;

            sr1.SetActive(true);
            sr2.SetActive(false);
            resultInput.gameObject.SetActive(false);
            img.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ExtendBtnImage");
            calculateBtnClicked();
        }
    }


    /// <summary>
    /// 根据钢筋类型显示或隐藏自定义强度输入项
    /// </summary>
    /// <param name="value"></param>
    private void dropdowns1Changed(int value)
    {
        if (value == (int)SteelBarType.UserDefine)//用户定义
        {
            items[3].setAvtive(true);
        }
        else
        {
            items[3].setAvtive(false);
        }
    }
    /// <summary>
    /// Same rule as dropdowns1Changed, applied to the bar-2 custom strength field at index 6.
    /// </summary>
    private void dropdowns2Changed(int value)
    {
        if (value == (int)SteelBarType.UserDefine)//用户定义
        {
            items[6].setAvtive(true);
        }
        else
        {
            items[6].setAvtive(false);
        }
    }

    private void settingsToggles1Changed(bool value)
    {
        SettingParas.isShowUnit = value;
        // Stored in the static SettingParas so other scenes keep it; every item's unit label
        // follows.
        foreach (GameItem item in items)
        {
            item.setUnitLbActive(value);
        }
        new AlertContainer("参数设置成功");
    }

    private void settingsInputEnded(string valueStr)
    {
        int value = 0;
        // Non-integer text does nothing. Integers outside 0 to 10 warn and put the current
        // SettingParas.Decimal back in the field.
        if (int.TryParse(valueStr, out value))
        {
            if (value >= 0 && value <= 10)
            {
                SettingParas.Decimal = value;
                new AlertContainer("参数设置成功");
            }
            else
            {
                new AlertContainer("小数位限制在0~10", true);
                popItems[1].setElement(string.Empty + SettingParas.Decimal);
            }
        }

    }

    #region SaveFile - LoadFile
    public void saveFile(string fileName)
    {
        XmlDocument doc = new XmlDocument();
        string date = DateTime.Now.ToFileTime().ToString();

        Debug.Log(Application.persistentDataPath);

        // The path is built from currentName and the ToFileTime tick count; the user's fileName
        // only goes into an attribute.
        string path = Application.persistentDataPath + "//" + currentName + "." + date + ".xml";

        XmlElement SaveFile = doc.CreateElement("SaveFile");
        SaveFile.SetAttribute("FileName", fileName);
        SaveFile.SetAttribute("Type", currentName);
        SaveFile.SetAttribute("TypeStr", m_typeStr);
        SaveFile.SetAttribute("SpriteStr", m_spriteStr);
        SaveFile.SetAttribute("Date", date);

        doc.AppendChild(SaveFile);

        // Items are saved in array order because loadFile restores them by child index.
        foreach (GameItem item in items)
        {
            XmlElement Item = doc.CreateElement("Item");
            SaveFile.AppendChild(item.saveXmlElement(Item));
        }

        doc.Save(path);
        new AlertContainer("文件保存成功");
    }
    public void loadFile(string fileName)
    {
        // No file chosen, so the SpacingForRS defaults fill the fields.
        if (fileName == string.Empty)
        {
            loadGameItemsInAlgorithm();
            return;
        }
        XmlDocument doc = new XmlDocument();

        // fileName is appended with no separator, so it must already start with one.
        string filePath = Application.persistentDataPath + fileName;
        doc.Load(filePath);

        //读取保存文件节点
        XmlNode saveNode = doc.SelectSingleNode("SaveFile");
        XmlNodeList nodeList = saveNode.ChildNodes;
        int length = nodeList.Count;

        // Child i restores items[i], so the file may not hold more children than items.
        for (int i = 0; i < length; i++)
        {
            items[i].loadXmlNode(nodeList[i]);
        }
        // Listeners are not attached yet during Start, so visibility for the loaded types is set
        // by calling the handlers.
        dropdowns1Changed(items[2].selectedIndex);
        dropdowns2Changed(items[5].selectedIndex);
        new AlertContainer("文件已加载成功");
    }
    /// <summary>
    /// 加载默认数值
    /// </summary>
    private void loadGameItemsInAlgorithm()
    {
        // Only text fields are filled; the type dropdowns at 2 and 5 keep their layout selection.
        SpacingForRS defaults = new SpacingForRS();
        items[0].value = defaults.d1 + string.Empty;
        items[1].value = defaults.s1 + string.Empty;
        items[3].value = defaults.fy1 + string.Empty;
        items[4].value = defaults.d2 + string.Empty;
        items[6].value = defaults.fy2 + string.Empty;
        // Applies the index-1 visibility, so each custom strength field is shown only if
        // SteelBarType.UserDefine equals 1.
        dropdowns1Changed(1);
        dropdowns2Changed(1);

    }
    #endregion
}
