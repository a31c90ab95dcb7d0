/*
 * Runs the scene built from the layout XML named by currentName. Start labels the four inputs,
 * fills them from a saved file or from EqaulAreaForRS defaults, and wires the settings pop-up.
 * calculateBtnClicked parses items 0 to 3 into a new EqaulAreaForRS and animates its short result
 * into the bottom label. extendBtnClicked toggles mode between that view and a full-result field,
 * recalculating each time. saveFile and loadFile store and restore the items by position.
 */
using UnityEngine;
using InterfaceClass;
using UnityEngine.UI;
using Algorithm;
using System.Xml;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System;

//GameManager622
public class GameManager622 : MonoBehaviour,IReturnCtrl,IHelpCtrl,ISetCtrl,ISaveCtrl,ICalculateCtrl,IExtendCtrl {

    #region variables
    /// <summary>
    /// Backed by the static GameManagerHelper.node, so the value is shared rather than held per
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
    /// <summary>
    /// Dereferences node directly, so it throws while node is null.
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
    /// Holds d1, n1, d2 and n2 at indices 0 to 3, the order calculateBtnClicked and
    /// loadGameItemsInAlgorithm expect.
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
        Umeng.Analytics.Event("钢筋等面积代换");

        currentName = "622";

        Transform mainTF = GameObject.Find("Canvas/MainContainer").transform;
        //以下是在手机适配用方法
        resultLb = mainTF.Find("BottomContainer/Label1").GetComponent<Text>();

        // currentName must be set first because it names the layout XML.
        items = GameSceneFactory.createGameScene("Xmls/" + currentName);


        //以下方法处理的是Input Item 的level part 以及unit part
        items[0].setElementsWhenSpecial("d<size=60>1</size>");
        items[1].setElementsWhenSpecial("n<size=60>1</size>");
        items[2].setElementsWhenSpecial("d<size=60>2</size>");
        items[3].setElementsWhenSpecial("n<size=60>2</size>");


        //--------加载文件
        loadFile(SettingParas.fileName);

        // Item 0 is the unit toggle and item 1 the decimal-places field; both start from
        // SettingParas.
        popItems = PopContainerFactory.createPopItems("Xmls/" + currentName);
        popItems[0].setElement(SettingParas.isShowUnit);
        popItems[0].addListiner(settingsToggles1Changed);

        popItems[1].setElement(SettingParas.Decimal + string.Empty);
        popItems[1].addListiner(settingsInputEnded);
    }


    public void returnBtnClicked()
    {

        // In the input view this stores currentName in MainManager.nodeID and loads MainScene;
        // otherwise it only collapses the full-result view through extendBtnClicked.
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
        EqaulAreaForRS c = new EqaulAreaForRS();
        // isRight is shared by ref across all four parses, so a single alert covers every field.
        bool isRight=true;

        c.d1 = items[0].value.invertStrToDouble(ref isRight);
        c.n1 = items[1].value.invertStrToDouble(ref isRight);
        c.d2 = items[2].value.invertStrToDouble(ref isRight);
        c.n2 = items[3].value.invertStrToDouble(ref isRight);

        // Calculation still runs after bad input; the alert only informs.
        if (!isRight)
        {
            new AlertContainer("有数据格式错误\n自动处理为正常值", true);
        }
        computeClass = c;
        computeClass.calculation();
        resultStr = (computeClass.simpleResultOutput()).invertListStrsToStr();
        //remove previous text with animation
        resultLb.text = string.Empty;
        // Clearing first makes the DOTween animation type the result in from blank over one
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

        // Entering BigResultOutput swaps the scroll views and shows the field. It recalculates so
        // computeClass is current before resultOutput fills it. The else branch undoes each step
        // and recalculates for the short label.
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
    /// 显示或隐藏游戏对象的输入框单位标志
    /// </summary>
    /// <param name="value"></param>
    private void settingsToggles1Changed(bool value)
    {
        SettingParas.isShowUnit = value;
        // Saved in the static SettingParas so other scenes keep the choice; all items get the new
        // unit-label state.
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
        // Non-integer text is ignored with no alert. Values outside 0 to 10, such as -1, warn and
        // reset the field to the current SettingParas.Decimal.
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

        // The path uses currentName and the ToFileTime tick count; fileName is kept only as an
        // attribute.
        string path = Application.persistentDataPath + "//" + currentName + "." + date + ".xml";

        XmlElement SaveFile = doc.CreateElement("SaveFile");
        SaveFile.SetAttribute("FileName", fileName);
        SaveFile.SetAttribute("Type", currentName);
        SaveFile.SetAttribute("TypeStr", m_typeStr);
        SaveFile.SetAttribute("SpriteStr", m_spriteStr);
        SaveFile.SetAttribute("Date", date);

        doc.AppendChild(SaveFile);

        // Items are written in array order, which loadFile relies on when matching children back
        // by index.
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
        // An empty name means no saved file, so EqaulAreaForRS defaults are used.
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

        // Child i restores items[i]; the file must not have more children than items.
        for (int i = 0; i < length; i++)
        {
            items[i].loadXmlNode(nodeList[i]);
        }
        new AlertContainer("文件已加载成功");
    }
    /// <summary>
    /// 加载默认数据
    /// </summary>
    private void loadGameItemsInAlgorithm()
    {
        // Copies each default into its matching text field as a string.
        EqaulAreaForRS defaults = new EqaulAreaForRS();
        items[0].value = defaults.d1 + string.Empty;
        items[1].value = defaults.n1 + string.Empty;
        items[2].value = defaults.d2 + string.Empty;
        items[3].value = defaults.n2 + string.Empty;

    }
    #endregion

}
