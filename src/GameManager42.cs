/*
 * Runs the formwork lateral pressure calculator. At Start, items[0] gets a special title with a
 * smaller subscript, inputs load from a save file or from FormLateralPressure defaults, and two
 * dropdown listeners are attached. Items[1] chooses between the t0 input (items[2]) and the T
 * input (items[3]). Items[6] picks a slump type, and only its user-defined value reveals items[7].
 * calculateBtnClicked copies every input into a new FormLateralPressure, runs it and shows the
 * short result. The extend, return, settings and XML save and load flow match the other calculator
 * screens, and loading resyncs both dropdowns by direct calls because the listeners are attached
 * after it.
 */
using System;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using DG.Tweening;

public class GameManager42 : MonoBehaviour, InterfaceClass.IReturnCtrl, InterfaceClass.IHelpCtrl, InterfaceClass.ISetCtrl, InterfaceClass.ISaveCtrl, InterfaceClass.ICalculateCtrl, InterfaceClass.IExtendCtrl
{
    /// <summary>
    /// Index 0 is the density input, 1 and 6 are dropdowns, 2 to 5 are numbers, and 7 holds the
    /// user-defined value for the last dropdown.
    /// </summary>
    private InterfaceClass.GameItem[] items;
    private InterfaceClass.PopContainerItem[] popItems;

    private Text resultLb;


    private string currentName;
    /// <summary>
    /// Reads and writes the node held on GameManagerHelper rather than a field of this instance.
    /// </summary>
    private XmlNode node
    {
        get { return GameManagerHelper.node; }
        set { GameManagerHelper.node = value; }
    }
    /// <summary>
    /// Throws a NullReferenceException if node has not been set.
    /// </summary>
    private XmlAttributeCollection attributrs { get { return node.Attributes; } }



    private string m_typeStr;
    private string m_spriteStr;
    public string typeStr { get { return m_typeStr; } set { m_typeStr = value; } }
    public string spriteStr { get { return m_spriteStr; } set { m_spriteStr = value; } }

    /// <summary>
    /// Selects the view: InputData shows the input list, and any other value means the expanded
    /// result view is open.
    /// </summary>
    InterfaceClass.SceneMode m_mode;
    public InterfaceClass.SceneMode mode { get { return m_mode; } set { m_mode = value; } }


    /// <summary>
    /// Keeps the last calculator run so extendBtnClicked can read its full result after calling
    /// calculateBtnClicked.
    /// </summary>
    Algorithm.BasicClass computeClass;


    private void Start()
    {
        Umeng.Analytics.Event("模板承受侧压力");

        currentName = "42";

        var parent = GameObject.Find("Canvas/MainContainer").transform;

        resultLb = parent.Find("BottomContainer/Label1").GetComponent<Text>();

        items = InterfaceClass.GameSceneFactory.createGameScene("Xmls/" + currentName);

        items[0].setElementSpecialSize();
        // Unity rich text: the size tag draws the c after γ at size 60, so it reads as a
        // subscript.
        items[0].setElementsWhenSpecial("γ<size=60>c</size>");

        loadFile(InterfaceClass.SettingParas.fileName);



        // Attached after loadFile. loadFile and loadGameItemsInAlgorithm therefore call both
        // handlers directly to set which items are visible.
        items[1].addListiner(dropdowns1Changed);
        items[6].addListiner(dropdowns2Changed);

        popItems = InterfaceClass.PopContainerFactory.createPopItems("Xmls/" + currentName);
        popItems[0].setElement(InterfaceClass.SettingParas.isShowUnit);
        popItems[0].addListiner(settingsToggles1Changed);
        popItems[1].setElement(InterfaceClass.SettingParas.Decimal + "");
        popItems[1].addListiner(settingsInputEnded);

        


    }

    /// <summary>
    /// In the input view this leaves for the main scene. In the expanded view it only toggles back
    /// to the input view.
    /// </summary>
    public void returnBtnClicked()
    {
        if (mode == InterfaceClass.SceneMode.InputData)
        {
            MainManager.nodeID = currentName;
            SceneManager.LoadScene("MainScene");
        }
        else
        {
            this.extendBtnClicked();
        }
    }


    public void setInstructElements() { }

    public void calculateBtnClicked()
    {
        string str = "";


        var c = new Algorithm.FormLateralPressure();
        // Starts true and is passed by reference to each parse. A false afterwards raises the
        // format alert, but the calculation still runs.
        bool bo = true;


        c.densityc = InterfaceClass.StaticFunctions.invertStrToDouble(items[0].value, ref bo);

        // Index 0 means WithData and index 1 means WithoutData, which matches dropdowns1Changed
        // showing items[2] for 0 and items[3] for 1.
        if (items[1].selectedIndex == 0)
            c.timeType = Algorithm.FormLateralPressure.TimeType.WithData;
        else
            c.timeType = Algorithm.FormLateralPressure.TimeType.WithoutData;

        // Both t0 and T are parsed whatever the dropdown says, so bad text in the hidden one can
        // still set bo to false and raise the alert.
        c.t0 = InterfaceClass.StaticFunctions.invertStrToDouble(items[2].value, ref bo);
        c.T = InterfaceClass.StaticFunctions.invertStrToDouble(items[3].value, ref bo);
        c.V = InterfaceClass.StaticFunctions.invertStrToDouble(items[4].value, ref bo);
        c.H = InterfaceClass.StaticFunctions.invertStrToDouble(items[5].value, ref bo);
        // Direct cast from the dropdown index. The order of the options in items[6] has to match
        // the order of SlumpType.
        c.slumpType = (Algorithm.FormLateralPressure.SlumpType)items[6].selectedIndex;
        // b is parsed only for the user-defined slump. Otherwise the constructor default stays and
        // items[7] is ignored.
        if (c.slumpType == Algorithm.FormLateralPressure.SlumpType.UserDefine)
            c.b = InterfaceClass.StaticFunctions.invertStrToDouble(items[7].value, ref bo);


        if (!bo)
        {
            new InterfaceClass.AlertContainer("有数据格式错误\n自动处理为正常值", true);
        }
        computeClass = c;
        computeClass.calculation();


        str = InterfaceClass.StaticFunctions.invertListStrsToStr(computeClass.simpleResultOutput());

        // The label is cleared first so DOText types the new text in over one second, starting
        // from empty.
        resultLb.text = "";
        resultLb.DOText(str, 1);
    }

    public void extendBtnClicked()
    {

        var parent = GameObject.Find("Canvas/MainContainer").transform;

        var input = parent.Find("ScrollRect2/Content/Input").GetComponent<InputField>();

        var scrlRect = parent.Find("ScrollRect").gameObject;
        var scrlRect2 = parent.Find("ScrollRect2").gameObject;
        var calculateBtn = parent.Find("CalculateBtn").gameObject;
        var btnImage = parent.Find("BottomContainer/Button/Image").GetComponent<Image>();

        // Toggles between the two views. Each branch swaps the visible scroll area and the button
        // sprite, then recalculates.
        if (mode == InterfaceClass.SceneMode.InputData)
        {
            mode = InterfaceClass.SceneMode.BigResultOutput;

            scrlRect.SetActive(false);
            scrlRect2.SetActive(true);
            input.gameObject.SetActive(true);
            btnImage.sprite = InterfaceClass.StaticFunctions.getSpriteInResources("Pics/UIPics/ShrinkBtnImage");

            // calculateBtnClicked must run before resultOutput is read, because it assigns
            // computeClass.
            calculateBtnClicked();
            input.text = InterfaceClass.StaticFunctions.invertListStrsToStr(computeClass.resultOutput());
        }
        else
        {
            mode = InterfaceClass.SceneMode.InputData;

            scrlRect.SetActive(true);
            scrlRect2.SetActive(false);
            input.gameObject.SetActive(false);
            btnImage.sprite = InterfaceClass.StaticFunctions.getSpriteInResources("Pics/UIPics/ExtendBtnImage");

            calculateBtnClicked();
        }

    }

    /// <summary>
    /// Shows exactly one of items[2] and items[3]. An index other than 0 or 1 leaves both
    /// unchanged.
    /// </summary>
    private void dropdowns1Changed(int value)
    {
        switch (value)
        {
            case 0:
                {
                    items[2].setAvtive(true);
                    items[3].setAvtive(false);
                    break;
                }
            case 1:
                {
                    items[2].setAvtive(false);
                    items[3].setAvtive(true);
                    break;
                }
        }
    }
    /// <summary>
    /// Items[7] is visible only while the selected slump index equals the UserDefine value, the
    /// same condition calculateBtnClicked uses to read b.
    /// </summary>
    private void dropdowns2Changed(int value)
    {
        if (value == (int)Algorithm.FormLateralPressure.SlumpType.UserDefine)
            items[7].setAvtive(true);
        else
            items[7].setAvtive(false);
    }

    #region Settings methods
    /// <summary>
    /// Stores the choice globally and shows or hides the unit label of each item before confirming.
    /// </summary>
    private void settingsToggles1Changed(bool value)
    {
        InterfaceClass.SettingParas.isShowUnit = value;
        foreach (var n in items)
        {
            n.setUnitLbActive(value);
        }
        new InterfaceClass.AlertContainer("参数设置成功", false);
    }

    private void settingsInputEnded(string valueStr)
    {
        int i = 0;
        // Text that does not parse as an int is ignored: there is no alert and no reset. A parsed
        // value outside 0 to 10 raises an alert and puts the stored Decimal back into the field.
        if (int.TryParse(valueStr, out i))
        {
            if (i >= 0 && i <= 10)
            {
                InterfaceClass.SettingParas.Decimal = i;
                new InterfaceClass.AlertContainer("参数设置成功", false);
            }
            else
            {
                new InterfaceClass.AlertContainer("小数位限制在0~10", true);
                popItems[1].setElement("" + InterfaceClass.SettingParas.Decimal);
            }
        }

    }
    #endregion

    #region File methods
    /// <summary>
    /// Writes one XML file under the persistent data folder. There is one Item child for each of
    /// the items, in index order, including both dropdowns.
    /// </summary>
    public void saveFile(string fileName)
    {
        XmlDocument doc = new XmlDocument();
        string postfix = DateTime.Now.ToFileTime().ToString();
        Debug.Log(Application.persistentDataPath);
        string filePath = Application.persistentDataPath + "//" + currentName + "." + postfix + ".xml";

        XmlElement root = doc.CreateElement("SaveFile");

        root.SetAttribute("FileName", fileName);
        root.SetAttribute("Type", currentName);
        root.SetAttribute("TypeStr", m_typeStr);
        root.SetAttribute("SpriteStr", m_spriteStr);
        root.SetAttribute("Date", postfix);
        doc.AppendChild(root);


        foreach (var item in items)
        {
            XmlElement node2 = doc.CreateElement("Item");
            root.AppendChild(item.saveXmlElement(node2));
        }


        doc.Save(filePath);
        new InterfaceClass.AlertContainer("文件保存成功", false);
    }
    public void loadFile(string fileName)
    {
        if (fileName == string.Empty)
        {
            loadGameItemsInAlgorithm();
        }

        else
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading does not fetch external DTDs or entities referenced by the
            // file.
            doc.XmlResolver = null;
            string filePath = Application.persistentDataPath + fileName;
            doc.Load(filePath);

            XmlNodeList nodeList = doc.SelectSingleNode("SaveFile").ChildNodes;
            int lenLimit = nodeList.Count;

            // Restores by position. The file must not hold more children than there are items.
            for (int i = 0; i < lenLimit; i++)
            {
                items[i].loadXmlNode(nodeList[i]);
            }
            //special
            dropdowns1Changed(items[1].selectedIndex);
            // After the restore, both dropdown handlers are called with the restored indexes so
            // visibility matches the loaded state.
            dropdowns2Changed(items[6].selectedIndex);

            new InterfaceClass.AlertContainer("文件已加载成功", false);
        }

    }


    #endregion

    #region Load in Algorithm
    /// <summary>
    /// Fills every input from a new FormLateralPressure and sets both dropdowns explicitly. Each
    /// dropdown gets its index, its option text and a direct handler call, so the screen opens
    /// consistent before listeners exist.
    /// </summary>
    private void loadGameItemsInAlgorithm()
    {
        var compClass = new Algorithm.FormLateralPressure();
        items[0].value = compClass.densityc+"";

        // Index 1 (the "否" option) selects WithoutData, so dropdowns1Changed(1) hides t0 and shows
        // T.
        items[1].selectedIndex = 1;
        items[1].value = "否";
        dropdowns1Changed(1);

        items[2].value = compClass.t0+"";
        items[3].value = compClass.T + "";
        items[4].value = compClass.V + "";
        items[5].value = compClass.H + "";

        // Index 0 is the first slump option, "50~90". dropdowns2Changed(0) then decides whether
        // items[7] shows.
        items[6].selectedIndex = 0;
        items[6].value = "50~90";
        dropdowns2Changed(0);

        // Items[7] gets the default b whether or not it is visible, so switching to the
        // user-defined slump later shows a number straight away.
        items[7].value = compClass.b + "";
    }
    #endregion
}
