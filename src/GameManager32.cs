/*
 * Drives a scene that feeds four numeric inputs into a SideSlopeHeight computation and shows its
 * result in the bottom label. Start builds the items from the XML layout, resizes two of them,
 * fills all four from a saved file or from the computation's defaults, and wires the popup's unit
 * toggle and decimal field. There is no dropdown, so loading needs no relabelling or visibility
 * step afterwards. calculateBtnClicked keeps its computation in computeClass, which
 * extendBtnClicked reuses for the full output after switching to the large result view. mode
 * decides whether return leaves the scene or only collapses that view, and saveFile and loadFile
 * store and restore items by position.
 */
using DG.Tweening;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using InterfaceClass;
using Algorithm;
using UnityEngine.Events;

public class GameManager32 : MonoBehaviour,IReturnCtrl,IHelpCtrl,ISetCtrl,ISaveCtrl,ICalculateCtrl,IExtendCtrl{

	GameItem[] items;
	PopContainerItem[] popItems;

    //预置变量
    Text resultLb;

    //通用变量
    string currentName;
    /// <summary>
    /// Shares the static GameManagerHelper.node with any other manager that uses it.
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
        Umeng.Analytics.Event("挖方边坡最大安全高度");
        #endregion
        currentName = "32";

        #region 获取组件
        Transform tfMainContainer = GameObject.Find("Canvas/MainContainer").transform;
        resultLb = tfMainContainer.Find("BottomContainer/Label1").GetComponent<Text>();
        items = GameSceneFactory.createGameScene("Xmls/" + currentName);
        // Special sizing applies to the first and third items only.
        items[0].setElementSpecialSize();
        items[2].setElementSpecialSize();
        #endregion

        #region 读取
        // Runs after the items exist, since both load paths write into them by index.
        loadFile(SettingParas.fileName);
        #endregion

        #region 监听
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
        // Return leaves the scene only from the input view. In the expanded view it collapses
        // through extendBtnClicked.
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
        SideSlopeHeight compute = new SideSlopeHeight();
        // One flag is passed by ref through all four conversions, so a single alert reports any
        // bad field.
        bool isAllRight = true;
        // Items map by position: 0 is density, 1 angle1, 2 c and 3 angle2, the same order
        // loadGameItemsInAlgorithm fills.
        compute.density = items[0].value.invertStrToDouble(ref isAllRight);
        compute.angle1 = items[1].value.invertStrToDouble(ref isAllRight);
        compute.c = items[2].value.invertStrToDouble(ref isAllRight);
        compute.angle2 = items[3].value.invertStrToDouble(ref isAllRight);

        if(isAllRight == false)
        {
            new AlertContainer("有数据格式错误\n自动处理为正常值", true);
        }

        // Kept so extendBtnClicked can print this object's full output.
        computeClass = compute;

        #region
        computeClass.calculation();
        outputstr = computeClass.simpleResultOutput().invertListStrsToStr();     //字符转换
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
            // Must come before resultOutput, because computeClass is assigned only inside
            // calculateBtnClicked.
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
            // Collapsing recalculates so the bottom label shows the current inputs.
            calculateBtnClicked();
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
            // The range is 0 to 10 inclusive. Out-of-range numbers alert and restore the stored
            // value, and non-integer text leaves everything unchanged.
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
        // Items are saved in array order, which loadFile relies on when it restores by index.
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
            // With no resolver, external resources referenced by the XML are not fetched while
            // loading.
            xmlDocument.XmlResolver = null;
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

            new AlertContainer("文件已加载成功", false);
            return;
        }
    }
    void loadGameItemsInAlgorithm()
    {
        SideSlopeHeight s = new SideSlopeHeight();
        // Every default comes from a fresh SideSlopeHeight, so the starting values are set in that
        // class.
        items[0].value = s.density + string.Empty;
        items[1].value = s.angle1 + string.Empty;
        items[2].value = s.c + string.Empty;
        items[3].value = s.angle2 + string.Empty;
    }
    #endregion
}
