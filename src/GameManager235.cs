/*
 * Drives a calculator scene that feeds five input items into a ConcreteSuppllyForUDW computation
 * and shows its result. Start builds the items from an XML layout, then fills them from a saved
 * file or from the computation's defaults. After that it wires the soil-type dropdown and the
 * popup's unit toggle and decimal field. calculateBtnClicked builds a fresh computation from the
 * items and keeps it in computeClass, so extendBtnClicked can print the full output after
 * switching to the large result view. The mode field decides whether the return button leaves the
 * scene or only collapses that view, and saveFile and loadFile store and restore the items by
 * position.
 */
using DG.Tweening;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using InterfaceClass;
using Algorithm;
using UnityEngine.Events;

public class GameManager235 : MonoBehaviour,IReturnCtrl,IHelpCtrl,ISetCtrl,ISaveCtrl,ICalculateCtrl,IExtendCtrl{

	GameItem[] items;
	PopContainerItem[] popItems;

    //预置变量
    Text resultLb;

    //通用变量
    string currentName;
    /// <summary>
    /// Backed by the static GameManagerHelper.node, so every manager using it sees the same XML
    /// node rather than one of its own.
    /// </summary>
    XmlNode node
    {
        get { return GameManagerHelper.node; }
        set { GameManagerHelper.node = value; }
    }
    XmlAttributeCollection attributrs { get { return node.Attributes; } }
    string m_typeStr;
    string m_spriteStr;
    SceneMode m_mode;
    BasicClass computeClass;
    public string typeStr
    {
        get { return m_typeStr; }
        set { m_typeStr = value; }
    }
    public string spriteStr
    {
        get { return m_spriteStr; }
        set { m_spriteStr = value; }
    }
    /// <summary>
    /// Both returnBtnClicked and extendBtnClicked branch on this, and extendBtnClicked flips it
    /// between InputData and BigResultOutput.
    /// </summary>
    public SceneMode mode
    {
        get
        {
            return m_mode;
        }

        set
        {
            m_mode = value;
        }
    }
    void Start()
    {
        #region 友盟统计
        Umeng.Analytics.Event("地连墙浇筑砼供应强度");
        #endregion
        // Serves as the layout file name, the save file's Type attribute and the node id handed
        // back to the main scene.
        currentName = "235";

        #region 获取组件
        Transform tfMainContainer = GameObject.Find("Canvas/MainContainer").transform;
        resultLb = tfMainContainer.Find("BottomContainer/Label1").GetComponent<Text>();
        // The items must exist before loadFile writes into them by index, and the fixed indexes
        // used throughout follow the layout's order.
        items = GameSceneFactory.createGameScene("Xmls/" + currentName);
        items[2].setElementsWhenSpecial("v<size=60>1</size>");
        #endregion

        #region 读取
        // This runs before the dropdown listener is attached, so both load paths call
        // dropdowns1Changed themselves to set item 1's visibility.
        loadFile(SettingParas.fileName);
        #endregion

        #region 监听
        //场景internal
        items[0].addListiner((value) => dropdowns1Changed(value));
        //弹出面板
        popItems = PopContainerFactory.createPopItems("Xmls/" + currentName);
        popItems[0].setElement(SettingParas.isShowUnit);
        popItems[0].addListiner((value) => settingsToggles1Changed(value));
        popItems[1].setElement(SettingParas.Decimal + string.Empty);
        popItems[1].addListiner((value) => settingsInputEnded(value));
        #endregion
    }
    #region ITaskCtrl
    public void returnBtnClicked()
    {
        // In the expanded result view, return only collapses back to input through the else branch
        // instead of leaving the scene.
        if (mode == SceneMode.InputData)
        {
            MainManager.nodeID = currentName;
            SceneManager.LoadScene("MainScene");
        }
        else
        {
            extendBtnClicked();
        }
        return;
    }
    public void setInstructElements()
    {
        return;
    }
    public void calculateBtnClicked()
    {
        string outputstr = string.Empty;
        ConcreteSuppllyForUDW compute = new ConcreteSuppllyForUDW();
        // The flag is passed by ref through every conversion below, so the one flag covers all
        // fields and a single alert reports any bad input.
        bool isAllRight = true;
        // The dropdown index is cast straight to SoilType, so the dropdown's option order must
        // match the enum's order.
        compute.soilType = (ConcreteSuppllyForUDW.SoilType)items[0].selectedIndex;
        // Only the user-defined soil type reads K from item 1, which is also the only case where
        // dropdowns1Changed shows that item. Other types keep the K the new object starts with.
        if (compute.soilType == ConcreteSuppllyForUDW.SoilType.UserDefine)
        {
            compute.K = items[1].value.invertStrToDouble(ref isAllRight);
        }
        compute.v1 = items[2].value.invertStrToDouble(ref isAllRight);
        compute.L = items[3].value.invertStrToDouble(ref isAllRight);
        compute.B = items[4].value.invertStrToDouble(ref isAllRight);

        if(isAllRight == false)
        {
            new AlertContainer("有数据格式错误\n自动处理为正常值", true);
        }

        // Kept in the field so extendBtnClicked can ask the same object for its full output after
        // this method returns.
        computeClass = compute;

        #region
        computeClass.calculation();
        outputstr = computeClass.simpleResultOutput().invertListStrsToStr();     //字符转换
        // Clearing first makes DOText type the result in from empty over one second.
        resultLb.text = string.Empty;
        resultLb.DOText(outputstr, 1);
        #endregion
    }
    public void extendBtnClicked()
    {
        Transform tfMainContainer = GameObject.Find("Canvas/MainContainer").transform;
        InputField mInputField = tfMainContainer.Find("ScrollRect2/Content/Input").GetComponent<InputField>();
        GameObject m_go_SceneScrollRect = tfMainContainer.Find("ScrollRect").gameObject;
        GameObject m_go_ResultScrollRect = tfMainContainer.Find("ScrollRect2").gameObject;
        GameObject m_go_CalculateBtn = tfMainContainer.Find("CalculateBtn").gameObject;
        Image m_image_ExtendBtn = tfMainContainer.Find("BottomContainer/Button/Image").GetComponent<Image>();
        if (mode == SceneMode.InputData)
        {
            //扩展按钮变成缩小按钮
            //隐藏scrollrect
            //显示inputfield
            mode = SceneMode.BigResultOutput;
            m_go_SceneScrollRect.SetActive(false);
            m_go_ResultScrollRect.SetActive(true);
            mInputField.gameObject.SetActive(true);
            m_image_ExtendBtn.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ShrinkBtnImage");
            // This must run before resultOutput below, because computeClass is only assigned
            // inside calculateBtnClicked. On a first expand it would otherwise still be unset.
            calculateBtnClicked();
            mInputField.text = computeClass.resultOutput().invertListStrsToStr();
        }
        else
        {
            mode = SceneMode.InputData;
            m_go_SceneScrollRect.SetActive(true);
            m_go_ResultScrollRect.SetActive(false);
            mInputField.gameObject.SetActive(false);
            m_image_ExtendBtn.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ExtendBtnImage");
            calculateBtnClicked();
        }
    }
    #endregion

    #region internal
    void dropdowns1Changed(int value)
    {
        if(value == (int)ConcreteSuppllyForUDW.SoilType.UserDefine)
        {
            items[1].setAvtive(true);
        }else{
            items[1].setAvtive(false);
        }
    }
    #endregion

    #region IsetCtrl
    void settingsToggles1Changed(bool value)
    {
        SettingParas.isShowUnit = value;
        foreach (GameItem gmitem in items)
        {
            gmitem.setUnitLbActive(value);
        }
        new AlertContainer("参数设置成功", false);
        return;
    }
    void settingsInputEnded(string valueStr)
    {
        int newValue = 0;
        if (int.TryParse(valueStr, out newValue))
        {
            // Accepts 0 to 10 inclusive. For example, 12 raises an alert and puts the stored
            // Decimal back into the field, while non-integer text skips both branches, leaving
            // Decimal unchanged with no alert.
            if (newValue >= 0 && newValue <= 10)
            {
                SettingParas.Decimal = newValue;
                new AlertContainer("参数设置成功", false);
                return;
            }
            else
            {
                new AlertContainer("小数位限制在0~10", true);
                popItems[1].setElement(string.Empty + SettingParas.Decimal);
            }
        }
    }
    #endregion

    #region ISaveCtrl ILoadCtrl
    public void saveFile(string fileName)
    {
        XmlDocument xmlDocument = new XmlDocument();
        string date = System.DateTime.Now.ToFileTime().ToString();
        Debug.Log(Application.persistentDataPath);
        string filepath = Application.persistentDataPath + "//" + currentName + "." + date + ".xml";
        XmlElement element = xmlDocument.CreateElement("SaveFile");
        element.SetAttribute("FileName", fileName);
        element.SetAttribute("Type", currentName);
        element.SetAttribute("TypeStr", m_typeStr);
        element.SetAttribute("SpriteStr", m_spriteStr);
        element.SetAttribute("Date", date);
        xmlDocument.AppendChild(element);
        // Items are written as Item children in array order, the order loadFile relies on when
        // restoring by index.
        foreach (GameItem gmitem in items)
        {
            XmlElement element1 = xmlDocument.CreateElement("Item");
            element.AppendChild(gmitem.saveXmlElement(element1));
        }
        xmlDocument.Save(filepath);
        new AlertContainer("文件保存成功", false);
        return;
    }

    public void loadFile(string fileName)
    {
        if (fileName == string.Empty)
        {
            loadGameItemsInAlgorithm();
            return;
        }else
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.XmlResolver = null;
            // The name is appended with no separator, so it has to carry its own leading one.
            string path = Application.persistentDataPath + fileName;
            xmlDocument.Load(path);
            XmlNodeList itemList = xmlDocument.SelectSingleNode("SaveFile").ChildNodes;
            int count = itemList.Count;
            // Child i goes into items[i], so the file must not hold more children than there are
            // items.
            for (int i = 0; i < count; i++)
            {
                items[i].loadXmlNode(itemList[i]);
            }
            dropdowns1Changed(items[0].selectedIndex);

            new AlertContainer("文件已加载成功", false);
            return;
        }
    }
    void loadGameItemsInAlgorithm()
    {
        ConcreteSuppllyForUDW c = new ConcreteSuppllyForUDW();
        // Index and caption are set together, and dropdowns1Changed(2) is called directly because
        // no listener is attached yet when this runs from Start.
        items[0].selectedIndex = 2;
        items[0].value = "砂砾层";
        dropdowns1Changed(2);
        items[1].value = c.K + string.Empty;
        items[2].value = c.v1 + string.Empty;
        items[3].value = c.L + string.Empty;
        items[4].value = c.B + string.Empty;
    }
    #endregion
}
