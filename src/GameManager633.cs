/*
 * Drives one calculation screen built from the "Xmls/633" layout. Start creates the input items
 * (indices 0 to 10 are used) and the settings items, gives item 1 a rich-text label, fills the
 * items from a saved XML file or from ReinforementJointLapLength defaults, and then attaches
 * listeners. Calculation is gated on SettingParas.isSeniorAccount. When allowed, item values are
 * copied into a ReinforementJointLapLength and computed, and the short result is animated into the
 * bottom label. The extend button toggles a panel with the full result. Dropdowns 3, 5 and 9
 * control whether fields 4, 6 and 10 are visible and read, and saveFile and loadFile share one
 * positional item order.
 */
using UnityEngine;
using System.Xml;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using InterfaceClass;
using Algorithm;
using DG.Tweening;

public class GameManager633 : MonoBehaviour, IReturnCtrl, ISaveCtrl, IHelpCtrl, ISetCtrl, ICalculateCtrl,IExtendCtrl{

    //参数初始化
    private XmlNode node
    {
        // Backed by the static GameManagerHelper.node, so the value persists across scene loads
        // and is shared with anything else using that helper.
        get { return GameManagerHelper.node; }
        set { GameManagerHelper.node = value; }
    }
    private XmlAttributeCollection attributrs { get { return node.Attributes; } }
    /// <summary>
    /// Input items in layout order: 0 d, 1 percentageArea, 2 earthquake type, 3 bar type, 4 custom
    /// fy, 5 concrete type, 6 custom ft, 7 epoxy resin choice, 8 deflected choice, 9 isCSmall
    /// choice, 10 c.
    /// </summary>
    private GameItem[] items;
    private PopContainerItem[] popItems;
    private Text resultLb;//结果显示text
    private string currentName;//当前计算式子名称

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
        Umeng.Analytics.Event("绑扎搭接长度");

        //找到刚刚加载进来的GameScene   
        currentName = "633";
        string path = "Xmls/" + currentName;
        Transform tf = GameObject.Find("Canvas/MainContainer").transform;
        resultLb = tf.Find("BottomContainer/Label1").GetComponent<Text>();
        items = GameSceneFactory.createGameScene(path);
        // The label text uses a Unity rich-text size tag, so part of it renders at size 60.
        items[1].setElementsWhenSpecial("ζ<size=60>l</size>");

        items[4].setElementSpecialSize();
        items[6].setElementSpecialSize();
        // Loading runs before any listener is attached, so loadFile calls the visibility handlers
        // directly once the items are filled.
        loadFile(SettingParas.fileName);


        // The handler names keep their numbers, but here they watch items 3, 5 and 9 and toggle
        // fields 4, 6 and 10.
        items[3].addListiner((value) => { dropdowns2Changed(value); });
        items[5].addListiner((value) => { dropdowns3Changed(value); });
        items[9].addListiner((value) => { dropdowns6Changed(value); });

        popItems = PopContainerFactory.createPopItems(path);
        popItems[0].setElement(SettingParas.isShowUnit);
        popItems[0].addListiner((value) => { settingsToggles1Changed(value); });
        popItems[1].setElement(SettingParas.Decimal + string.Empty);
        popItems[1].addListiner((value) => { settingsInputEnded(value); });
    }


    //引入接口的方法
    #region
    public void returnBtnClicked()
    {
        // In input mode this records the screen id in MainManager.nodeID and returns to the main
        // scene. In detail mode it collapses through extendBtnClicked, which restores InputData.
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
        // Without a senior account, only the purchase window opens. computeClass is left as it
        // was, which is null before any successful run.
        if (!SettingParas.isSeniorAccount)
        {
            GameObject.Find("GameManager").GetComponent<PurchaseManager>().createCalculatePurchaseWindow();
            return;
        }
        string text = string.Empty;
        //解析界面参数
        ReinforementJointLapLength computeForSetting = new ReinforementJointLapLength();
        //设置参数
        bool isParsedOK = true;
        // All parses share isParsedOK, so several bad fields still give one alert, and the
        // calculation continues with whatever values the parser produced.
        computeForSetting.d = StaticFunctions.invertStrToDouble(items[0].value, ref isParsedOK);
        // percentageArea is always parsed from field 1, unlike fy, ft and c, which are read only
        // under their dropdown condition.
        computeForSetting.percentageArea = StaticFunctions.invertStrToDouble(items[1].value, ref isParsedOK);
        computeForSetting.earthquakeType = (EarthquakeType)items[2].selectedIndex;
        computeForSetting.barType = (SteelBarType)items[3].selectedIndex;
        // fy (field 4) and ft (field 6) are read only for UserDefine selections. Otherwise the
        // constructor defaults remain.
        if (computeForSetting.barType.ToString() == "UserDefine")
            computeForSetting.fy = StaticFunctions.invertStrToDouble(items[4].value, ref isParsedOK);
        if (items[5].selectedIndex == (int)ConcreteType.UserDefine)
            computeForSetting.concreteType = ConcreteType.UserDefine;
        else
            computeForSetting.concreteType = (ConcreteType)items[5].selectedIndex;
        if (computeForSetting.concreteType.ToString() == "UserDefine")
            computeForSetting.ft = StaticFunctions.invertStrToDouble(items[6].value, ref isParsedOK);
        // For dropdowns 7, 8 and 9, index 0 means true and any other index means false. For
        // example, index 1 on item 9 sets isCSmall to false and skips c.
        if (items[7].selectedIndex == 0)
            computeForSetting.isEpoxyResin = true;
        else
            computeForSetting.isEpoxyResin = false;
        if (items[8].selectedIndex == 0)
            computeForSetting.isDeflected = true;
        else
            computeForSetting.isDeflected = false;
        if (items[9].selectedIndex == 0)
        {
            computeForSetting.isCSmall = true;
            // c is parsed from field 10 only when isCSmall is true, matching the visibility rule
            // in dropdowns6Changed.
            computeForSetting.c = StaticFunctions.invertStrToDouble(items[10].value, ref isParsedOK);
        }
        else
            computeForSetting.isCSmall = false;

        //warning?
        if (!isParsedOK)
            new InterfaceClass.AlertContainer("有数据格式错误\n自动处理为正常值", true);

        //计算
        this.computeClass = computeForSetting;
        // computeClass holds this run's object, so the extend view reads resultOutput from the
        // same calculation.
        computeClass.calculation();
        //输出
        text = StaticFunctions.invertListStrsToStr(computeClass.simpleResultOutput());

        //textOnWindow
        resultLb.text = string.Empty;
        // Emptying the label first lets DOText type the result in from blank over one second.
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
            // Entering detail view hides the inputs, shows the panel and the shrink icon, then
            // recalculates so the detail text reflects the current inputs.
            mode = SceneMode.BigResultOutput;
            scrollRect1.SetActive(false);

            scrollRect2.SetActive(true);
            detailInput.gameObject.SetActive(true);

            buttonImg.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ShrinkBtnImage");

            //计算公式的界面
            calculateBtnClicked();
            // The null check covers a purchase-gated first press, where no calculation object
            // exists yet. After an earlier run, that older result is shown instead.
            if (computeClass != null)
                detailInput.text = StaticFunctions.invertListStrsToStr(computeClass.resultOutput());

        }
        else
        {
            // Collapsing restores the inputs and extend icon, then recalculates to refresh the
            // bottom label; the purchase gate applies here too.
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
        // Field 4 (fy) is shown only for SteelBarType.UserDefine, and field 6 (ft) only for
        // ConcreteType.UserDefine.
        if (value == (int)SteelBarType.UserDefine)
            items[4].setAvtive(true);
        else
            items[4].setAvtive(false);
    }
    void dropdowns3Changed(int value)
    {
        if (value == (int)ConcreteType.UserDefine)
            items[6].setAvtive(true);
        else
            items[6].setAvtive(false);
    }
    void dropdowns6Changed(int value)
    {
        // Index 0 on dropdown 9 shows field 10 (c), and any other index hides it.
        if (value == 0)
            items[10].setAvtive(true);
        else
            items[10].setAvtive(false);
    }
    void settingsToggles1Changed(bool value)
    {
        // The global flag and each item's unit label change together.
        SettingParas.isShowUnit = value;
        foreach (GameItem item in items)
            item.setUnitLbActive(value);
        new InterfaceClass.AlertContainer("参数设置成功", false);
    }
    void settingsInputEnded(string valueStr)
    {
        int value = 0;
        // Only integers from 0 to 10 are stored. For example, 11 alerts and resets the field to
        // the current Decimal, and text that is not an integer is ignored with no message.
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
        // The file name combines the screen id and the tick count, such as 633.<ticks>.xml, so
        // each save is a separate file.
        string filePath = Application.persistentDataPath + "//" + currentName + "." + date + ".xml";
        //创建根节点
        XmlElement rootElement = xDoc.CreateElement("SaveFile");
        rootElement.SetAttribute("FileName", fileName);//存文件名字
        rootElement.SetAttribute("Type", currentName);
        rootElement.SetAttribute("TypeStr", m_typeStr);
        rootElement.SetAttribute("SpriteStr", m_spriteStr);
        rootElement.SetAttribute("Date", date);
        xDoc.AppendChild(rootElement);

        // Items are written in array order. loadFile maps child i back to items[i], so both sides
        // depend on the same order.
        foreach (GameItem item in items)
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
        // An empty file name means nothing to restore, so the defaults are used.
        if (fileName == string.Empty)
        {
            loadGameItemsInAlgorithm();
        }
        else
        {
            XmlDocument xDoc = new XmlDocument();
            // A null resolver stops Load from fetching external DTDs or entities referenced by the
            // file.
            xDoc.XmlResolver = null;
            string filePath = Application.persistentDataPath + fileName;
            xDoc.Load(filePath);
            //获取根节点
            XmlNode rootNode = xDoc.SelectSingleNode("SaveFile");
            //选择根节点下面所有结点
            XmlNodeList xmlNodeList = rootNode.ChildNodes;

            int count = xmlNodeList.Count;
            // Children are applied positionally up to the file's child count, so item i receives
            // the i-th saved element.
            for (int i = 0; i < count; i++)
            {
                items[i].loadXmlNode(xmlNodeList[i]);
            }

            //再设置相应事件，可能有些设置会在公式计算时可能用得着
            dropdowns2Changed(items[3].selectedIndex);
            dropdowns3Changed(items[5].selectedIndex);
            dropdowns6Changed(items[9].selectedIndex);


            new InterfaceClass.AlertContainer("文件已加载成功", false);
        }
    }
    void loadGameItemsInAlgorithm()
    {
        // A new calculation object provides default d, percentageArea, fy, ft and c as field text.
        Algorithm.ReinforementJointLapLength defaults = new Algorithm.ReinforementJointLapLength();
        items[0].value = defaults.d.ToString();
        items[1].value = defaults.percentageArea.ToString();
        items[4].value = defaults.fy.ToString();
        items[6].value = defaults.ft.ToString();
        items[10].value = defaults.c.ToString();
        dropdowns2Changed(1);
        dropdowns3Changed(2);
        // Fixed indices are used rather than the loaded selections. Index 1 hides field 10 on a
        // fresh screen, and indices 1 and 2 set the initial visibility of fields 4 and 6.
        dropdowns6Changed(1);
    }

    #endregion
}
