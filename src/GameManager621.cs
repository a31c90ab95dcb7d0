/*
 * Runs one calculator scene. Start builds the input items and the settings pop-up from the layout
 * XML named by currentName. It fills the items from a saved file or from EqaulStrengthForRS
 * defaults, then attaches dropdown handlers that show or hide the dependent inputs.
 * calculateBtnClicked reads the items by fixed index into a new EqaulStrengthForRS, runs it, and
 * types the short result into the bottom label. extendBtnClicked and returnBtnClicked share mode
 * to switch between that view and a full-result field. saveFile and loadFile both depend on items
 * keeping the same order.
 */
using UnityEngine;
using InterfaceClass;
using UnityEngine.UI;
using Algorithm;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System;
using System.Xml;

//GameManager621
public class GameManager621 : MonoBehaviour,IReturnCtrl,IHelpCtrl,ISetCtrl,ISaveCtrl,ICalculateCtrl,IExtendCtrl {

    #region variables
    /// <summary>
    /// Reads and writes the static GameManagerHelper.node, so the value is shared with every other
    /// user of that helper rather than held by this scene.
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
    /// <summary>
    /// Dereferences node directly, so reading it while node is null throws.
    /// </summary>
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
    /// Order comes from the layout: 0 to 3 are d1, n1, the bar-1 type dropdown and its custom fy1.
    /// 4 is the one-or-two-type dropdown, 5 to 8 repeat the bar-1 pattern for bar 2, and 9 to 12
    /// repeat it for bar 3. Every handler below depends on these indices.
    /// </summary>
    private GameItem[] items;
    private PopContainerItem[] popItems;
    private Text resultLb;

    private string currentName;
    private string m_typeStr;
    private string m_spriteStr;

    /// <summary>
    /// returnBtnClicked and extendBtnClicked both branch on this to decide which view is showing.
    /// </summary>
    private SceneMode m_mode;
    
    /// <summary>
    /// Kept so extendBtnClicked can ask for the full result right after calling
    /// calculateBtnClicked.
    /// </summary>
    private BasicClass computeClass;

    void Start()
    {
        Umeng.Analytics.Event("钢筋等强度代换");
        currentName = "621";

        Transform mainTF = GameObject.Find("Canvas/MainContainer").transform;
        //以下是在手机适配用方法
        resultLb = mainTF.Find("BottomContainer/Label1").GetComponent<Text>();



        // The layout path is built from currentName, so currentName must be set before this call.
        items = GameSceneFactory.createGameScene("Xmls/"+currentName);
        //以下方法处理的是Input Item 的level part 以及unit part
        items[0].setElementsWhenSpecial("d<size=60>1</size>");
        items[1].setElementsWhenSpecial("n<size=60>1</size>");
        items[2].setElementsWhenSpecial("f<size=60>y1</size>");
        // Items 3, 8 and 12 are the custom strength inputs; they get a smaller subscript plus
        // setElementSpecialSize.
        items[3].setElementsWhenSpecial("f<size=30>y1</size>");
        items[3].setElementSpecialSize();
        items[5].setElementsWhenSpecial("d<size=60>2</size>");
        items[6].setElementsWhenSpecial("n<size=60>2</size>");
        items[7].setElementsWhenSpecial("f<size=60>y2</size>");
        items[8].setElementsWhenSpecial("f<size=30>y2</size>");
        items[8].setElementSpecialSize();
        items[9].setElementsWhenSpecial("d<size=60>3</size>");
        items[10].setElementsWhenSpecial("n<size=60>3</size>");
        items[11].setElementsWhenSpecial("f<size=60>y3</size>");
        items[12].setElementsWhenSpecial("f<size=30>y3</size>");
        items[12].setElementSpecialSize();

        //--------加载文件
        loadFile(SettingParas.fileName);

        //以下方法是为了给dropdown增加选项改变回调

        items[2].addListiner(dropdowns1Changed);
        // Listeners are attached only after loadFile. loadFile applies the same visibility rules
        // by calling the handlers itself, so loaded or default values start with the right items
        // shown.
        items[4].addListiner(dropdowns2Changed);
        items[7].addListiner(dropdowns3Changed);
        items[11].addListiner(dropdowns4Changed);

        // Built from the same layout path. Item 0 is the unit-label toggle and item 1 the
        // decimal-places field, both seeded from SettingParas.
        popItems = PopContainerFactory.createPopItems("Xmls/" + currentName);
        popItems[0].setElement(SettingParas.isShowUnit);
        popItems[0].addListiner(settingsToggles1Changed);

        popItems[1].setElement(SettingParas.Decimal + string.Empty);
        popItems[1].addListiner(settingsInputEnded);
    }

    public void returnBtnClicked()
    {

        // In the input view this stores currentName in MainManager.nodeID and loads MainScene; in
        // the full-result view it only collapses back through extendBtnClicked.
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
        EqaulStrengthForRS c = new EqaulStrengthForRS();
        // isRight is passed by ref to every parse, so one alert covers all fields; what a bad
        // field becomes is decided by invertStrToDouble.
        bool isRight=true;

        c.d1 = items[0].value.invertStrToDouble(ref isRight);
        c.n1 = items[1].value.invertStrToDouble(ref isRight);
        c.barType1 = (SteelBarType)items[2].selectedIndex;
        // fy1 is read only for the user-defined type; otherwise it keeps the EqaulStrengthForRS
        // default even if items[3] holds text.
        if (c.barType1.ToString() == "UserDefine")
        {
            c.fy1 = items[3].value.invertStrToDouble(ref isRight);
        }

        // Index 0 means two bar types, which is why the bar-3 group is read below;
        // dropdowns2Changed hides that group for index 1.
        if (items[4].selectedIndex == 0)
        {
            c.isTwoType = true;
        }
        else
        {
            c.isTwoType = false;
        }

        c.d2 = items[5].value.invertStrToDouble(ref isRight);
        c.n2 = items[6].value.invertStrToDouble(ref isRight);
        c.barType2 = (SteelBarType)items[7].selectedIndex;
        if (c.barType2.ToString() == "UserDefine")
        {
            c.fy2 = items[8].value.invertStrToDouble(ref isRight);
        }

        // With isTwoType false, d3, n3, barType3 and fy3 keep the values of a freshly created
        // EqaulStrengthForRS.
        if (c.isTwoType)
        {
            c.d3 = items[9].value.invertStrToDouble(ref isRight);
            c.n3 = items[10].value.invertStrToDouble(ref isRight);
            c.barType3 = (SteelBarType)items[11].selectedIndex;
            if (c.barType3.ToString() == "UserDefine")
            {
                c.fy3 = items[12].value.invertStrToDouble(ref isRight);
            }
        }

        // Bad input still goes on to calculation; the alert is only a notice.
        if (!isRight)
        {
            new AlertContainer("有数据格式错误\n自动处理为正常值", true);
        }
        computeClass = c;
        computeClass.calculation();

        resultStr = (computeClass.simpleResultOutput()).invertListStrsToStr();
        //remove previous text with animation
        resultLb.text = string.Empty;
        // Clearing first makes the DOTween text animation type the result in from blank over one
        // second.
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

        // Entering BigResultOutput hides the input scroll view, shows ScrollRect2 and its field,
        // and sets the shrink image. It recalculates so computeClass matches the current inputs
        // before resultOutput fills the field. The else branch reverses each step and recalculates
        // to refresh the short label.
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
    ///   根据钢筋类型显示或隐藏自定义强度输入项
    /// </summary>
    /// <param name="value">下拉框选中的序号</param>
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
    private void dropdowns2Changed(int value)
    {
        //如果是一种钢筋替代两种钢筋情况
        if (value == 1)
        {
            // Covers items 9, 10, 11 and 12, the whole bar-3 group.
            for (int i = 9, n = 13; i < n; i++)
            {
                items[i].setAvtive(false);
            }
        }
        else
        {
            for (int i = 9, n = 13; i < n; i++)
            {
                items[i].setAvtive(true);
            }
            // Showing the group also made items[12] visible, so the bar-3 type handler runs again
            // to hide it unless the user-defined type is selected.
            dropdowns4Changed(items[11].selectedIndex);
        }
    }
    private void dropdowns3Changed(int value)
    {
        if (value == (int)SteelBarType.UserDefine)
        {
            items[8].setAvtive(true);
        }
        else
        {
            items[8].setAvtive(false);
        }
    }
    private void dropdowns4Changed(int value)
    {
        if (value == (int)SteelBarType.UserDefine)
        {
            items[12].setAvtive(true);
        }
        else
        {
            items[12].setAvtive(false);
        }
    }


    /// <summary>
    /// 显示或隐藏游戏对象的输入框单位标志
    /// </summary>
    /// <param name="value"></param>
    private void settingsToggles1Changed(bool value)
    {
        // Stored in the static SettingParas so later scenes keep the choice; every item, hidden or
        // not, has its unit label updated.
        SettingParas.isShowUnit = value;
        foreach (GameItem item in items)
        {
            item.setUnitLbActive(value);
        }
        new AlertContainer("参数设置成功");
    }

    /// <summary>
    /// 修改显示小数点位数
    /// </summary>
    /// <param name="valueStr"></param>
    private void settingsInputEnded(string valueStr)
    {
        int value = 0;
        // Text that is not an integer does nothing: no alert, and the field keeps what was typed.
        if (int.TryParse(valueStr, out value))
        {
            // Range is 0 to 10 inclusive; for example 12 shows the warning and resets the field to
            // the current SettingParas.Decimal.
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

        // fileName is only stored as an attribute; the path uses currentName and the ToFileTime
        // tick count, e.g. 621.<ticks>.xml.
        string path = Application.persistentDataPath + "//" + currentName + "." + date + ".xml";

        XmlElement SaveFile = doc.CreateElement("SaveFile");
        SaveFile.SetAttribute("FileName", fileName);
        SaveFile.SetAttribute("Type", currentName);
        SaveFile.SetAttribute("TypeStr", m_typeStr);
        SaveFile.SetAttribute("SpriteStr", m_spriteStr);
        SaveFile.SetAttribute("Date", date);

        doc.AppendChild(SaveFile);

        // One Item element per entry, in array order; loadFile hands children back to items by
        // position, so this order must match the layout.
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
        // An empty name means no saved file was chosen, so the EqaulStrengthForRS defaults are
        // shown instead.
        if (fileName == string.Empty)
        {
            loadGameItemsInAlgorithm();
            return;
        }
        XmlDocument doc = new XmlDocument();

        // fileName is appended with no separator, so it must already begin with one.
        string filePath = Application.persistentDataPath + fileName;
        doc.Load(filePath);

        //读取保存文件节点
        XmlNode saveNode = doc.SelectSingleNode("SaveFile");
        XmlNodeList nodeList = saveNode.ChildNodes;
        int length = nodeList.Count;

        // Child i goes to items[i]; a file with more children than items would index past the
        // array.
        for (int i = 0; i < length; i++)
        {
            items[i].loadXmlNode(nodeList[i]);
        }

        // Listeners are not yet attached during Start, so visibility for the loaded dropdown
        // values is applied by calling each handler.
        dropdowns1Changed(items[2].selectedIndex);
        dropdowns2Changed(items[4].selectedIndex);
        dropdowns3Changed(items[7].selectedIndex);
        dropdowns4Changed(items[11].selectedIndex);

        new AlertContainer("文件已加载成功");
    }
    /// <summary>
    /// 加载默认数据
    /// </summary>
    private void loadGameItemsInAlgorithm()
    {
        // Only text fields are written here; the dropdowns at 2, 4, 7 and 11 keep their layout
        // selection.
        EqaulStrengthForRS defaults = new EqaulStrengthForRS();
        items[0].value = defaults.d1 + string.Empty;
        items[1].value = defaults.n1 + string.Empty;
        items[3].value = defaults.fy1 + string.Empty;
        items[5].value = defaults.d2 + string.Empty;
        items[6].value = defaults.n2 + string.Empty;
        items[8].value = defaults.fy2 + string.Empty;
        items[9].value = defaults.d3 + string.Empty;
        items[10].value = defaults.n3 + string.Empty;
        items[12].value = defaults.fy3 + string.Empty;

        // Applies the index-1 visibility to each handler. Items 9 to 12 are hidden, and each
        // custom strength field is shown only if SteelBarType.UserDefine equals 1.
        dropdowns1Changed(1);
        dropdowns2Changed(1);
        dropdowns3Changed(1);
        dropdowns4Changed(1);
    }
    #endregion
}
