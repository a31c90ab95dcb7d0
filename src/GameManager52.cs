/*
 * Drives one concrete calculator screen. On start it builds the input items from an XML layout,
 * fills them from a saved file or from the calculation class's defaults, and wires the settings
 * pop-up. Calculate parses five inputs into a ConcretePouring computation and types its short
 * result into the bottom label. Extend swaps to a second scroll layer showing the full result
 * text. Return either leaves for the main scene or, while expanded, collapses back. Inputs are
 * saved to and reloaded from XML files under the persistent data path, matched to items by
 * position.
 */
using System.Xml;
using DG.Tweening;
using InterfaceClass;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Algorithm;

public class GameManager52 : MonoBehaviour,IReturnCtrl,IHelpCtrl,ISetCtrl ,ISaveCtrl,ICalculateCtrl,IExtendCtrl
{
    /// <summary>
    /// Proxies a static field on GameManagerHelper, so every manager that uses it reads and writes
    /// the same node.
    /// </summary>
    private XmlNode node { get { return GameManagerHelper.node; } set { GameManagerHelper.node = value; } }
    private XmlAttributeCollection attributrs { get { return node.Attributes; } }

    private GameItem[] items;
    private PopContainerItem[] popItems;

    private Text resultLb;

    /// <summary>
    /// Set in Start and used as the layout resource name, the save file prefix and the node ID
    /// handed back to the main scene.
    /// </summary>
    private string currentName;

    #region 界面元素
    private string m_typeStr;
    public string typeStr { get { return m_typeStr; } set { m_typeStr = value; } }

    private string m_spriteStr;
    public string spriteStr { get { return m_spriteStr; } set { m_spriteStr = value; } }
    #endregion

    private SceneMode m_mode;
    /// <summary>
    /// Selects the input view or the expanded result view; returnBtnClicked and extendBtnClicked
    /// both branch on it.
    /// </summary>
    public SceneMode mode { get { return m_mode; } set { m_mode = value; } }

    #region Computer
    /// <summary>
    /// Keeps the last computation so extendBtnClicked can read its full output right after calling
    /// calculateBtnClicked.
    /// </summary>
    BasicClass computeClass;
    #endregion

    #region MonoBehaviour
    private void Start()
    {
        Umeng.Analytics.Event("混凝土浇筑强度");
        currentName = "52";
        var canvasTrans = GameObject.Find("Canvas/MainContainer").transform;
        resultLb = canvasTrans.Find("BottomContainer/Label1").GetComponent<Text>();

        //加载界面元素
        items = GameSceneFactory.createGameScene("Xmls/" + currentName);
        // Has to follow createGameScene, since both branches write into items; an empty fileName
        // fills defaults instead of reading a file.
        loadFile(SettingParas.fileName);

        popItems = PopContainerFactory.createPopItems("Xmls/" + currentName);
        // Pop-up item 0 is the unit-label toggle and item 1 the decimal-places field; each is set
        // from the global settings before its listener is attached.
        popItems[0].setElement(SettingParas.isShowUnit);
        popItems[0].addListiner(settingsToggles1Changed);
        popItems[1].setElement(SettingParas.Decimal + "");
        popItems[1].addListiner(settingsInputEnded);
    }
    #endregion
    #region UIEvents

    public void returnBtnClicked()
    {
        if (mode == SceneMode.InputData)
        {
            // Records which node this scene was opened for before returning to the main scene.
            MainManager.nodeID = currentName;
            SceneManager.LoadScene("MainScene");
        }
        else
        {
            // While the expanded view is showing, back collapses it instead of leaving the scene.
            extendBtnClicked();
        }
    }

    public void setInstructElements()
    {

    }

    public void calculateBtnClicked()
    {
        string result = string.Empty;
        //混凝土强度计算
        ConcretePouring comp = new ConcretePouring();
        //数据获取
        bool istrue = true;
        comp.F = items[0].value.invertStrToDouble(ref istrue);
        comp.h = items[1].value.invertStrToDouble(ref istrue);
        comp.t1 = items[2].value.invertStrToDouble(ref istrue);
        comp.t2 = items[3].value.invertStrToDouble(ref istrue);
        comp.V = items[4].value.invertStrToDouble(ref istrue);
        if (!istrue)
        {
            new AlertContainer("有数据格式错误\n自动处理为正常值",true);
        }

        computeClass = comp;
        computeClass.calculation();
        result = computeClass.simpleResultOutput().invertListStrsToStr();
        resultLb.text = string.Empty;
        // The label is emptied first so DOText types the result in from blank over one second.
        resultLb.DOText(result, 1f);
    }

    public void extendBtnClicked()
    {
        var canvasTrans = GameObject.Find("Canvas/MainContainer").transform;
        var input = canvasTrans.Find("ScrollRect2/Content/Input").GetComponent<InputField>();
        var layer1 = canvasTrans.Find("ScrollRect").gameObject;
        var layer2 = canvasTrans.Find("ScrollRect2").gameObject;
        var calculateBtn = canvasTrans.Find("CalculateBtn").gameObject;
        var iconImg = canvasTrans.Find("BottomContainer/Button/Image").GetComponent<Image>();


        // Entering the expanded view swaps the layers, switches the button icon to the shrink
        // image and recalculates.
        if (mode == SceneMode.InputData)
        {
            mode = SceneMode.BigResultOutput;

            layer1.SetActive(false);
            layer2.SetActive(true);
            input.gameObject.SetActive(true);
            iconImg.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ShrinkBtnImage");
            // Must run before resultOutput is read, because computeClass is only assigned inside
            // calculateBtnClicked.
            calculateBtnClicked();
            input.text = computeClass.resultOutput().invertListStrsToStr();
        }
        else
        {
            mode = SceneMode.InputData;

            layer1.SetActive(true);
            layer2.SetActive(false);
            input.gameObject.SetActive(false);
            iconImg.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ExtendBtnImage");
            // Recalculating on collapse refreshes the short result label for the restored input
            // view.
            calculateBtnClicked();
        }
    }

    #endregion
    #region setElements
    void settingsToggles1Changed(bool value)
    {
        SettingParas.isShowUnit = value;
        foreach (var item in items)
        {
            item.setUnitLbActive(value);
        }
        new AlertContainer("参数设置成功",false);
    }

    void settingsInputEnded(string valueStr)
    {
        // Text that is not an integer fails TryParse and is ignored; an integer outside 0 to 10,
        // such as 12, raises an alert and puts the stored value back into the field.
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
                new AlertContainer("小数位限制在0~10",true);
                popItems[1].setElement(string.Empty + SettingParas.Decimal);
            }
        }
    }
    #endregion

    #region ISaveCtrl
    public void saveFile(string fileName)
    {
        XmlDocument xmlDoc = new XmlDocument();
        // ToFileTime yields a count of 100-nanosecond ticks, so the path becomes
        // persistentDataPath + "//52." + ticks + ".xml", and the same ticks go into the Date
        // attribute.
        string filetime = System.DateTime.Now.ToFileTime().ToString();
        Debug.Log(Application.persistentDataPath);
        string path = Application.persistentDataPath + @"//" + currentName + "." + filetime + ".xml";
        XmlElement root = xmlDoc.CreateElement("SaveFile");
        root.SetAttribute("FileName", fileName);
        root.SetAttribute("Type", currentName);
        root.SetAttribute("TypeStr", m_typeStr);
        root.SetAttribute("SpriteStr", m_spriteStr);
        root.SetAttribute("Date", filetime);
        xmlDoc.AppendChild(root);

        // Each item writes one Item child in item order, which is the order loadFile relies on
        // when reading back.
        foreach (var item in items)
        {
            XmlElement xmlItem = xmlDoc.CreateElement("Item");
            root.AppendChild(item.saveXmlElement(xmlItem));
        }

        xmlDoc.Save(path);
        new AlertContainer("文件保存成功", false);
    }
    #endregion

    #region LoadElements

    public void loadFile(string fileName)
    {
        if (fileName == string.Empty)
        {
            loadGameItemsInAlgorithm();
        }
        else
        {
            XmlDocument xmlDoc = new XmlDocument();
            // fileName is appended directly to the data path, so it must carry its own leading
            // separator.
            string appPath = Application.persistentDataPath + fileName;
            xmlDoc.Load(appPath);
            XmlNode root = xmlDoc.SelectSingleNode("SaveFile");
            XmlNodeList listNodes1 = root.ChildNodes;
            int count1 = listNodes1.Count;
            // Child j is given to items[j]; a file with more children than there are items throws
            // on the index.
            for (int j = 0; j < count1; j++)
            {
                items[j].loadXmlNode(listNodes1[j]);
            }
            new AlertContainer("文件已加载成功", false);
        }
    }

    void loadGameItemsInAlgorithm()
    {
        // A freshly constructed ConcretePouring supplies the default values shown for each input.
        ConcretePouring comp = new ConcretePouring();
        items[0].value = comp.F.ToString();
        items[1].value = comp.h.ToString();
        items[2].value = comp.t1.ToString();
        items[3].value = comp.t2.ToString();
        items[4].value = comp.V.ToString();
    }
    #endregion

}
