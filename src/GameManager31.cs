/*
 * Drives a scene that converts a volume between V1, V2 and V3 with factors K1 and K2 through an
 * EarthworkQuantity computation. Start builds four items from the XML layout, then fills them from
 * a saved file or from the computation's defaults. Only then does it attach the direction
 * dropdown's listener and the popup settings. The dropdown's index decides both which label item 1
 * shows, in dropdowns1Changed, and which volume it feeds, in calculateBtnClicked, so the two
 * switches must stay in step. calculateBtnClicked keeps its computation in computeClass for the
 * expanded view, mode decides what return does, and saveFile and loadFile move the items by
 * position through an XML file.
 */
using DG.Tweening;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using InterfaceClass;
using Algorithm;
using UnityEngine.Events;

public class GameManager31 : MonoBehaviour,IReturnCtrl,IHelpCtrl,ISetCtrl,ISaveCtrl,ICalculateCtrl,IExtendCtrl{

	GameItem[] items;
	PopContainerItem[] popItems;

    //预置变量
    Text resultLb;

    //通用变量
    string currentName;
    /// <summary>
    /// Reads and writes GameManagerHelper's static node, which is shared by any manager that uses
    /// it.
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
        Umeng.Analytics.Event("挖方填方工程量");
        #endregion
        currentName = "31";

        #region 获取组件
        Transform tfMainContainer = GameObject.Find("Canvas/MainContainer").transform;
        resultLb = tfMainContainer.Find("BottomContainer/Label1").GetComponent<Text>();
        // By the indexes used below, items[0] is the direction dropdown, items[1] the source
        // volume, and items[2] and items[3] are K1 and K2.
        items = GameSceneFactory.createGameScene("Xmls/" + currentName);
        #endregion

        #region 读取
        // The dropdown listener is not attached yet, so loadFile and its default path relabel item
        // 1 themselves.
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
        if (mode == SceneMode.InputData)
        {
            MainManager.nodeID = currentName;
            SceneManager.LoadScene("MainScene");
        }
        else
        {
            // Outside the input view, return collapses the expanded result instead of leaving the
            // scene.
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
        EarthworkQuantity compute = new EarthworkQuantity();
        // Passed by ref to each conversion, so one alert after the switch covers every field read.
        bool isAllRight = true;
        // Each of the six indices picks a direction and routes item 1 into the matching source
        // volume. For example, index 2 sets V2ToV1 and fills V2. An index outside 0 to 5 matches
        // no case, so type and the volumes keep the new object's values.
        switch (items[0].selectedIndex)
        {
            case 0:
                compute.type = EarthworkQuantity.CalculationType.V1ToV2;
                compute.V1 = items[1].value.invertStrToDouble(ref isAllRight);
                break;
            case 1:
                compute.type = EarthworkQuantity.CalculationType.V1ToV3;
                compute.V1 = items[1].value.invertStrToDouble(ref isAllRight);
                break;
            case 2:
                compute.type = EarthworkQuantity.CalculationType.V2ToV1;
                compute.V2 = items[1].value.invertStrToDouble(ref isAllRight);
                break;
            case 3:
                compute.type = EarthworkQuantity.CalculationType.V3ToV1;
                compute.V3 = items[1].value.invertStrToDouble(ref isAllRight);
                break;
            case 4:
                compute.type = EarthworkQuantity.CalculationType.V2ToV3;
                compute.V2 = items[1].value.invertStrToDouble(ref isAllRight);
                break;
            case 5:
                compute.type = EarthworkQuantity.CalculationType.V3ToV2;
                compute.V3 = items[1].value.invertStrToDouble(ref isAllRight);
                break;
        }
        // Both factors are read for every direction, whichever volume is the source.
        compute.K1 = items[2].value.invertStrToDouble(ref isAllRight);
        compute.K2 = items[3].value.invertStrToDouble(ref isAllRight);

        if(isAllRight == false)
        {
            new AlertContainer("有数据格式错误\n自动处理为正常值", true);
        }

        // Stored so extendBtnClicked can read the full output from this same object.
        computeClass = compute;

        #region
        computeClass.calculation();
        outputstr = computeClass.simpleResultOutput().invertListStrsToStr();     //字符转换
        // The label is emptied first so DOText types the new result in over one second.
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
            // This has to run before resultOutput, since computeClass is only assigned there. It
            // also makes the full output reflect the current inputs.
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
        // The relabelling needs GameInput2 members, so items[1] must be that type. Otherwise the
        // as-cast gives null and the first access below throws.
        GameInput2 gmInput2 = items[1] as GameInput2;
        // Groups indices by source volume the same way calculateBtnClicked does: 0 and 1 read V1,
        // 2 and 4 read V2, 3 and 5 read V3. Any other value leaves the labels unchanged.
        switch (value)
        {
            case 0:
            case 1:
                gmInput2.titleLb.text="V1";
                gmInput2.label1.text = "开挖前土的自然体积";
                break;
            case 2:
            case 4:
                gmInput2.titleLb.text = "V2";
                gmInput2.label1.text = "开挖后土的松散体积";
                break;
            case 3:
            case 5:
                gmInput2.titleLb.text = "V3";
                gmInput2.label1.text = "回填后土的压实体积";
                break;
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
            // Only 0 to 10 is stored. A number outside that range alerts and restores the old
            // value in the field, while non-integer text changes nothing and shows no alert.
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
        // Children are written in item order, which loadFile relies on when it restores by index.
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
            string path = Application.persistentDataPath + fileName;
            xmlDocument.Load(path);
            // Child i is loaded into items[i], so a file with more children than items would index
            // past the array.
            XmlNodeList itemList = xmlDocument.SelectSingleNode("SaveFile").ChildNodes;
            int count = itemList.Count;
            for (int i = 0; i < count; i++)
            {
                items[i].loadXmlNode(itemList[i]);
            }
            // Relabels item 1 for the loaded direction, because no listener is attached yet when
            // this runs from Start.
            dropdowns1Changed(items[0].selectedIndex);
            new AlertContainer("文件已加载成功", false);
            return;
        }
    }
    void loadGameItemsInAlgorithm()
    {
        EarthworkQuantity e = new EarthworkQuantity();
        // Selects the first direction and relabels item 1 for V1 right away. It then fills the
        // caption and the V1, K1 and K2 defaults from a fresh EarthworkQuantity.
        items[0].selectedIndex = 0;
        dropdowns1Changed(0);
        items[0].value = "自然→松散";
        items[1].value = e.V1 + string.Empty;
        items[2].value = e.K1 + string.Empty;
        items[3].value = e.K2 + string.Empty;
    }
    #endregion
}
