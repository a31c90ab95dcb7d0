/*
 * Drives one calculation screen built from the "Xmls/631" layout. Start creates the input items
 * and the settings pop-up items, fills them from a saved XML file or from
 * ReinforcementBasicAnchorageLength defaults, and then attaches the listeners. Pressing calculate
 * copies the item values into a ReinforcementBasicAnchorageLength, runs it and animates the short
 * result into the bottom label. The extend button toggles a detail panel that shows the full
 * result of the same run. Items are addressed by fixed index throughout, and saveFile writes them
 * in the order loadFile reads them back.
 */
using UnityEngine;
using System.Xml;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using InterfaceClass;
using Algorithm;
using DG.Tweening;

public class GameManager631 : MonoBehaviour, IReturnCtrl, ISaveCtrl, IHelpCtrl, ISetCtrl, ICalculateCtrl,IExtendCtrl{

    //参数初始化
    private XmlNode node
    {
        // The node lives in the static GameManagerHelper.node, not in this instance, so its value
        // outlives this scene and is shared with anything else using that helper.
        get { return GameManagerHelper.node; }
        set { GameManagerHelper.node = value; }
    }
    private XmlAttributeCollection attributrs { get { return node.Attributes; } }
    /// <summary>
    /// Input items in layout order: 0 d, 1 sizeType, 2 bar type dropdown, 3 custom fy, 4 concrete
    /// type dropdown, 5 custom ft. Every index used below depends on this order.
    /// </summary>
    private InterfaceClass.GameItem[] items;
    /// <summary>
    /// Settings pop-up items: 0 is the unit-label toggle and 1 is the decimal-places input.
    /// </summary>
    private InterfaceClass.PopContainerItem[] popItems;
    private Text resultLb;//结果显示text
    private string currentName;//当前计算式子名称

    /// <summary>
    /// Only set from outside through typeStr. saveFile copies it and m_spriteStr into the TypeStr
    /// and SpriteStr attributes of the save file.
    /// </summary>
    private string m_typeStr;
    public string typeStr
    {
        get { return m_typeStr; }
        set { m_typeStr = value; }
    }
    private string m_spriteStr;
    public string spriteStr
    {
        get { return m_spriteStr; }
        set { m_spriteStr = value; }
    }

    //是否扩展显示
    private SceneMode m_mode;
    /// <summary>
    /// InputData shows the input scroll view and BigResultOutput shows the detail panel.
    /// extendBtnClicked flips it, and returnBtnClicked reads it to choose between leaving and
    /// collapsing.
    /// </summary>
    public SceneMode mode
    {
        get { return m_mode; }
        set { m_mode = value; }
    }
    //计算式子
    private Algorithm.BasicClass computeClass;

    //初始化
    void Start() {
        //友盟统计
        Umeng.Analytics.Event("基本锚固长度");

        //找到刚刚加载进来的GameScene   
        currentName = "631";
        string path = "Xmls/" + currentName;
        Transform tf = GameObject.Find("Canvas/MainContainer").transform;
        resultLb = tf.Find("BottomContainer/Label1").GetComponent<Text>();
        // The factory builds the items from the layout file at path, so the indices used in this
        // class assume that file's item order.
        items = GameSceneFactory.createGameScene(path);

        items[3].setElementSpecialSize();
        items[5].setElementSpecialSize();
        // Loading runs before any listener is attached, so loadFile and loadGameItemsInAlgorithm
        // call the visibility handlers themselves to put fields 3 and 5 in the right state.
        loadFile(SettingParas.fileName);


        // From here on, changing the bar type or concrete type dropdown shows or hides its
        // custom-value field.
        items[2].addListiner((value) => { dropdowns2Changed(value); });
        items[4].addListiner((value) => { dropdowns3Changed(value); });

        popItems = PopContainerFactory.createPopItems(path);
        popItems[0].setElement(SettingParas.isShowUnit);
        popItems[0].addListiner((value) => { settingsToggles1Changed(value); });
        // The decimal setting is shown as text, and settingsInputEnded validates whatever the user
        // types back.
        popItems[1].setElement(SettingParas.Decimal + string.Empty);
        popItems[1].addListiner((value) => { settingsInputEnded(value); });
    }


    //引入接口的方法
    #region
    public void returnBtnClicked()
    {
        // In input mode the back button records this screen's id in MainManager.nodeID and loads
        // the main scene. In detail mode it only collapses back to input mode through
        // extendBtnClicked.
        if (mode == SceneMode.InputData)
        {
            //返回主场景
            MainManager.nodeID = currentName;
            SceneManager.LoadScene("MainScene");
        }
        else
            extendBtnClicked();
    }

    public void setInstructElements() { }
    public void calculateBtnClicked()
    {

        string text = string.Empty;
        //解析界面参数
        ReinforcementBasicAnchorageLength computeForSetting = new ReinforcementBasicAnchorageLength();
        //设置参数
        bool isParsedOK = true;
        // Each parse reports failure through the shared isParsedOK flag, so one bad field anywhere
        // produces a single alert below. The calculation still runs with whatever value the parse
        // returned.
        computeForSetting.d = StaticFunctions.invertStrToDouble(items[0].value, ref isParsedOK);
        computeForSetting.sizeType = (ReinforcementBasicAnchorageLength.SizeType)items[1].selectedIndex;
        computeForSetting.barType = (SteelBarType)items[2].selectedIndex;
        // fy and ft are read only when their dropdown sits on UserDefine. Otherwise they keep the
        // values the new instance was constructed with.
        if (computeForSetting.barType.ToString() == "UserDefine")
            computeForSetting.fy = StaticFunctions.invertStrToDouble(items[3].value, ref isParsedOK);
        if (items[4].selectedIndex == (int)ConcreteType.UserDefine)
            computeForSetting.concreteType = ConcreteType.UserDefine;
        else
            computeForSetting.concreteType = (ConcreteType)items[4].selectedIndex;
        if (computeForSetting.concreteType.ToString() == "UserDefine")
            computeForSetting.ft = StaticFunctions.invertStrToDouble(items[5].value, ref isParsedOK);

        //warning?
        if (!isParsedOK)
            new InterfaceClass.AlertContainer("有数据格式错误\n自动处理为正常值", true);

        //计算
        this.computeClass = computeForSetting;
        // computeClass keeps this run's object, so extendBtnClicked can read resultOutput from the
        // same calculation.
        computeClass.calculation();
        //输出
        text = StaticFunctions.invertListStrsToStr(computeClass.simpleResultOutput());

        //textOnWindow
        resultLb.text = string.Empty;
        // The label is cleared first, so DOText types the new result in from empty over one
        // second.
        resultLb.DOText(text, 1);
    }
    public void extendBtnClicked()
    {

        Transform tf = GameObject.Find("Canvas/MainContainer").transform;
        InputField detailInput;
        GameObject scrollRect1, scrollRect2, button;
        detailInput = tf.Find("ScrollRect2/Content/Input").GetComponent<InputField>();
        scrollRect1 = tf.Find("ScrollRect").gameObject;
        scrollRect2 = tf.Find("ScrollRect2").gameObject;
        button = tf.Find("CalculateBtn").gameObject;
        Image buttonImg = tf.Find("BottomContainer/Button/Image").GetComponent<Image>();
        //开关

        if (mode == SceneMode.InputData)
        {
            // Switching to detail view hides the inputs, shows the detail panel and swaps the icon
            // to shrink. It then recalculates so the detail text matches the current inputs.
            mode = SceneMode.BigResultOutput;
            scrollRect1.SetActive(false);

            scrollRect2.SetActive(true);
            detailInput.gameObject.SetActive(true);

            buttonImg.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ShrinkBtnImage");

            //计算公式的界面
            calculateBtnClicked();
            // This runs after calculateBtnClicked has replaced computeClass, so the full
            // derivation belongs to the values just entered.
            detailInput.text = StaticFunctions.invertListStrsToStr(computeClass.resultOutput());

        }
        else
        {
            // Switching back restores the inputs, hides the panel, shows the extend icon and
            // refreshes the short result.
            mode = SceneMode.InputData;
            scrollRect1.SetActive(true);
            scrollRect2.SetActive(false);
            detailInput.gameObject.SetActive(false);
            buttonImg.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ExtendBtnImage");

            //计算公式的界面
            calculateBtnClicked();
        }
    }
    #endregion

    //处理事件
    #region
    void dropdowns2Changed(int value)
    {
        // Field 3 (custom fy) is visible only while the bar type dropdown sits on
        // SteelBarType.UserDefine, and field 5 follows the same rule for ConcreteType.UserDefine
        // below.
        if (value == (int)SteelBarType.UserDefine)
            items[3].setAvtive(true);
        else
            items[3].setAvtive(false);
    }
    void dropdowns3Changed(int value)
    {
        if (value == (int)ConcreteType.UserDefine)
            items[5].setAvtive(true);
        else
            items[5].setAvtive(false);
    }

    void settingsToggles1Changed(bool value)
    {
        // The global setting and each item's unit label are updated together, so the stored
        // setting and the display stay in step.
        SettingParas.isShowUnit = value;
        foreach (InterfaceClass.GameItem item in items)
            item.setUnitLbActive(value);
        new InterfaceClass.AlertContainer("参数设置成功", false);
    }
    void settingsInputEnded(string valueStr)
    {
        int value = 0;
        // Non-integer text is ignored with no alert. An integer outside 0..10, say 12, raises an
        // alert and resets the field to the stored Decimal, leaving the setting unchanged.
        if (int.TryParse(valueStr, out value))
        {
            if (value >= 0 && value <= 10)
            {
                SettingParas.Decimal = value;
                new InterfaceClass.AlertContainer("参数设置成功", false);
            }
            else
            {
                new InterfaceClass.AlertContainer("小数位限制在0~10", true);
                popItems[1].setElement(string.Empty + SettingParas.Decimal);
            }
        }
    }

    //保存与持久化  没有对特殊项处理数据（比如输入空格了等等）
    public void saveFile(string fileName)
    {
        XmlDocument xDoc = new XmlDocument();//创建一个xml文档
        string date = System.DateTime.Now.ToFileTime().ToString();//注意是从1601年1月1日算起的。
        Debug.Log(Application.persistentDataPath);
        // The file name is the screen id, a dot, the tick count and .xml, as in 631.<ticks>.xml,
        // so each save creates a new file rather than overwriting an earlier one.
        string filePath = Application.persistentDataPath + "//" + currentName + "." + date + ".xml";
        //创建根节点
        XmlElement rootElement = xDoc.CreateElement("SaveFile");
        rootElement.SetAttribute("FileName", fileName);//存文件名字
        rootElement.SetAttribute("Type", currentName);
        rootElement.SetAttribute("TypeStr", m_typeStr);
        rootElement.SetAttribute("SpriteStr", m_spriteStr);
        rootElement.SetAttribute("Date", date);
        xDoc.AppendChild(rootElement);

        // One Item child is written per GameItem in array order. loadFile maps child i back to
        // items[i], so the two orders must stay the same.
        foreach (InterfaceClass.GameItem item in items)
        {
            XmlElement element = xDoc.CreateElement("Item");
            rootElement.AppendChild(item.saveXmlElement(element));
        }
        //保存
        xDoc.Save(filePath);

        new InterfaceClass.AlertContainer("文件保存成功", false);
    }
    public void loadFile(string fileName)
    {
        // An empty name means no file was chosen, so the calculation's defaults fill the fields
        // instead.
        if (fileName == string.Empty)
        {
            loadGameItemsInAlgorithm();
        }
        else
        {
            XmlDocument xDoc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities that the file
            // references.
            xDoc.XmlResolver = null;
            string filePath = Application.persistentDataPath + fileName;
            xDoc.Load(filePath);
            //获取根节点
            XmlNode rootNode = xDoc.SelectSingleNode("SaveFile");
            //选择根节点下面所有结点
            XmlNodeList xmlNodeList = rootNode.ChildNodes;

            int count = xmlNodeList.Count;
            // Children are applied by position up to the file's child count. A file written by
            // saveFile has one child per item.
            for (int i = 0; i < count; i++)
            {
                items[i].loadXmlNode(xmlNodeList[i]);
            }

            //再设置相应事件，可能有些设置会在公式计算时可能用得着
            dropdowns2Changed(items[2].selectedIndex);
            dropdowns3Changed(items[4].selectedIndex);


            new InterfaceClass.AlertContainer("文件已加载成功", false);
        }
    }
    void loadGameItemsInAlgorithm()
    {
        // A fresh calculation object supplies the default d, fy and ft, which are written into the
        // fields as text.
        ReinforcementBasicAnchorageLength defaults = new ReinforcementBasicAnchorageLength();
        items[0].value = defaults.d.ToString();
        items[3].value = defaults.fy.ToString();
        items[5].value = defaults.ft.ToString();
        // Fixed indices 1 and 2, not the dropdowns' current selections, decide whether fields 3
        // and 5 start visible.
        dropdowns2Changed(1);
        dropdowns3Changed(2);
    }

    #endregion
}
