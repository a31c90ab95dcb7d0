/*
 * Drives the concrete temperature deformation calculator screen. Start builds the items from an
 * XML layout, fills them from a save file or from the calculation's defaults, and hooks a dropdown
 * on item 0 that shows the coefficient field, item 1, only for the user-defined type. Calculate
 * casts the dropdown index to the calculation type, parses the numeric fields, runs the
 * computation and types its short result into the bottom label. Extend swaps to a second layer
 * holding the full result, and return leaves the scene or collapses that layer. Saving and loading
 * write and read positional Item children under the persistent data path.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Xml;
using DG.Tweening;
using InterfaceClass;
using Algorithm;

public class GameManager53 : MonoBehaviour,IReturnCtrl,IHelpCtrl,ISetCtrl,ISaveCtrl,ICalculateCtrl,IExtendCtrl
{
    /// <summary>
    /// Reads and writes the static node on GameManagerHelper, shared by every manager using that
    /// helper.
    /// </summary>
    private XmlNode node { get { return GameManagerHelper.node; } set { GameManagerHelper.node = value; } }
    private XmlAttributeCollection attributrs { get { return node.Attributes; } }

    private GameItem[] items;
    private PopContainerItem[] popItems;

    private Text resultLb;

    /// <summary>
    /// Serves as layout resource name, save file prefix and the node ID returned to the main scene.
    /// </summary>
    private string currentName;

    #region 界面元素
    private string m_typeStr;
    public string typeStr { get { return m_typeStr; } set { m_typeStr = value; } }

    private string m_spriteStr;
    public string spriteStr { get { return m_spriteStr; } set { m_spriteStr = value; } }
    #endregion

    private SceneMode m_mode;
    public SceneMode mode { get { return m_mode; } set { m_mode = value; } }

    #region Computer
    /// <summary>
    /// Holds the last computation so extendBtnClicked can read its full output after recalculating.
    /// </summary>
    BasicClass computeClass;
    #endregion

    #region MonoBehaviour
    void Start()
    {
        Umeng.Analytics.Event("混凝土温度变形值");
        currentName = "53";
        var canvasTrans = GameObject.Find("Canvas/MainContainer").transform;
        resultLb = canvasTrans.Find("BottomContainer/Label1").GetComponent<Text>();

        //加载界面元素
        items = GameSceneFactory.createGameScene("Xmls/" + currentName);
        // Runs before the dropdown listener is attached, so loadFile calls dropdowns1Changed
        // itself to set item 1's visibility.
        loadFile(SettingParas.fileName);

        //设定属性
        items[0].addListiner(dropdowns1Changed);
        //加载其他功能
        popItems = PopContainerFactory.createPopItems("Xmls/" + currentName);
        popItems[0].setElement(SettingParas.isShowUnit);
        popItems[0].addListiner(settingsToggles1Changed);
        // Pop-up item 0 toggles unit labels and item 1 edits decimal places; both start from
        // global settings.
        popItems[1].setElement(SettingParas.Decimal + "");
        popItems[1].addListiner(settingsInputEnded);
    }
    #endregion

    #region UIEvents

    public void returnBtnClicked()
    {
        if (mode == SceneMode.InputData)
        {
            MainManager.nodeID = currentName;
            SceneManager.LoadScene("MainScene");
        }
        else
        {
            // Back in the expanded view only collapses it, leaving the scene in place.
            extendBtnClicked();
        }
    }

    public void setInstructElements()
    {

    }

    public void calculateBtnClicked()
    {
        string result = string.Empty;
        //混凝土温度变形计算
        ConcreteTemperatureDeformation comp = new ConcreteTemperatureDeformation();
        //数据获取
        bool istrue = true;
        // The dropdown index is cast straight to the enum, so the option order in the layout must
        // match the enum order.
        comp.type = (ConcreteTemperatureDeformation.CalculationType)items[0].selectedIndex;
        // The coefficient is read only for the user-defined type; otherwise comp.a keeps whatever
        // the class set itself.
        if (comp.type ==  ConcreteTemperatureDeformation.CalculationType.UserDefine)
        {
            comp.a = items[1].value.invertStrToDouble(ref istrue);
        }
        comp.deltat = items[2].value.invertStrToDouble(ref istrue);
        comp.L = items[3].value.invertStrToDouble(ref istrue);
        // The shared flag is passed by ref to each parse, so one alert covers every malformed
        // field.
        if (!istrue)
        {
            new AlertContainer("有数据格式错误\n自动处理为正常值", true);
        }

        computeClass = comp;
        computeClass.calculation();
        result = computeClass.simpleResultOutput().invertListStrsToStr();
        resultLb.text = string.Empty;
        // Clearing the label first makes DOText type the result in from blank over one second.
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


        if (mode == SceneMode.InputData)
        {
            mode = SceneMode.BigResultOutput;

            layer1.SetActive(false);
            layer2.SetActive(true);
            input.gameObject.SetActive(true);
            iconImg.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ShrinkBtnImage");
            // Must precede resultOutput, because computeClass is only assigned inside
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
            // Recalculating on collapse refreshes the short result label.
            calculateBtnClicked();
        }
    }

    #endregion
    #region setElements
    /// <summary>
    /// Keeps item 1 visible only while the dropdown shows the user-defined type, matching the rule
    /// calculateBtnClicked uses to decide whether to read it.
    /// </summary>
    void dropdowns1Changed(int value)
    {
        if (value == (int)ConcreteTemperatureDeformation.CalculationType.UserDefine)
        {
            items[1].setAvtive(true);
        }
        else
        {
            items[1].setAvtive(false);
        }
    }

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
        int value = 0;
        // Non-integer text is ignored; an integer outside 0 to 10, such as 11, raises an alert and
        // the field is reset to the stored value.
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
        // ToFileTime gives a tick count, so the file becomes persistentDataPath + "//53." + ticks
        // + ".xml", with the same ticks stored as Date.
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

        // Items are written in order, one Item child each, and loadFile maps them back by the same
        // position.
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
            // fileName is joined to the data path with no separator added, so it must supply its
            // own.
            string appPath = Application.persistentDataPath + fileName;
            xmlDoc.Load(appPath);
            XmlNode root = xmlDoc.SelectSingleNode("SaveFile");
            XmlNodeList listNodes1 = root.ChildNodes;
            int count1 = listNodes1.Count;
            // Child j goes to items[j]; more children than items throws on the index.
            for (int j = 0; j < count1; j++)
            {
                items[j].loadXmlNode(listNodes1[j]);
            }
            // Re-applies the dropdown rule so item 1's visibility matches the loaded selection.
            dropdowns1Changed(items[0].selectedIndex);
            new AlertContainer("文件已加载成功", false);
        }
    }

    void loadGameItemsInAlgorithm()
    {
        ConcreteTemperatureDeformation comp = new ConcreteTemperatureDeformation();
        // Starts on dropdown index 0 and applies its visibility rule before filling the numeric
        // defaults.
        items[0].selectedIndex = 0;
        items[0].value = "混凝土";
        dropdowns1Changed(0);
        // Converting to decimal before ToString avoids exponent form: a double such as 1E-05 would
        // print that way, while its decimal conversion prints 0.00001.
        items[1].value = ((decimal)comp.a).ToString();
        items[2].value = comp.deltat.ToString();
        items[3].value = comp.L.ToString();
    }
    #endregion

}
