/*
 * Runs the formwork calculator screen. Items[0] is a dropdown that picks one of six shapes, and
 * the meaning of items[1] and items[2] follows that choice. dropdowns1Changed relabels items[1]
 * and items[2], and hides items[2] for one-value shapes. calculateBtnClicked reads those same two
 * items into the fields of FormworkConsumption that the chosen shape uses. Start fills the items
 * from a save file or from defaults and then attaches the dropdown listener, so loading resyncs
 * the labels by direct calls. The extend, return, settings and XML save and load flow match the
 * other calculator screens, with mode and computeClass tying the short and expanded result views
 * together.
 */
using System;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using DG.Tweening;

public class GameManager41 : MonoBehaviour, InterfaceClass.IReturnCtrl, InterfaceClass.IHelpCtrl, InterfaceClass.ISetCtrl, InterfaceClass.ISaveCtrl, InterfaceClass.ICalculateCtrl, InterfaceClass.IExtendCtrl
{
    /// <summary>
    /// Item 0 is the shape dropdown. Items 1 and 2 are numeric inputs whose meaning depends on its
    /// selected index.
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
        Umeng.Analytics.Event("混凝土模板用量");

        currentName = "41";

        var parent = GameObject.Find("Canvas/MainContainer").transform;

        resultLb = parent.Find("BottomContainer/Label1").GetComponent<Text>();

        items = InterfaceClass.GameSceneFactory.createGameScene("Xmls/" + currentName);

        // Set before loadFile. The default path never writes items[2].value, so 0.5 stays as its
        // starting value unless a save file overrides it.
        items[2].value = "0.5";

        // An empty fileName loads defaults. Any other value is appended directly to the persistent
        // data path.
        loadFile(InterfaceClass.SettingParas.fileName);



        // Attached only after loading. Both load paths therefore call dropdowns1Changed themselves
        // to match the labels to the selected shape.
        items[0].addListiner(dropdowns1Changed);

        // Popup 0 is the show-units toggle and popup 1 the decimal-places field. Each is set to
        // the current global value before its listener is attached.
        popItems = InterfaceClass.PopContainerFactory.createPopItems("Xmls/" + currentName);
        popItems[0].setElement(InterfaceClass.SettingParas.isShowUnit);
        popItems[0].addListiner(settingsToggles1Changed);
        popItems[1].setElement(InterfaceClass.SettingParas.Decimal + "");
        popItems[1].addListiner(settingsInputEnded);

    }

    public void returnBtnClicked()
    {
        // In the input view this leaves for the main scene and stores currentName in
        // MainManager.nodeID. In the expanded view it only toggles back to the input view.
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


        var c = new Algorithm.FormworkConsumption();
        // Starts true and is passed by reference to each parse. A false afterwards raises the
        // format alert, but the calculation still runs.
        bool bo = true;


        // The selected index picks the shape and decides which calculator fields receive items[1]
        // and items[2]. Index 1 reads a and b, and index 5 reads A and V. Only the items the
        // chosen case reads are parsed, so hidden or stale text in items[2] has no effect for
        // cases 0, 3 and 4.
        switch (items[0].selectedIndex)
        {
            case 0:
                {
                    c.type = Algorithm.FormworkConsumption.CalculationType.CircleColumn;
                    c.d = InterfaceClass.StaticFunctions.invertStrToDouble(items[1].value, ref bo);
                    break;
                }
            case 1:
                {
                    c.type = Algorithm.FormworkConsumption.CalculationType.RectangleColumn;
                    c.a = InterfaceClass.StaticFunctions.invertStrToDouble(items[1].value, ref bo);
                    c.b = InterfaceClass.StaticFunctions.invertStrToDouble(items[2].value, ref bo);
                    break;
                }
            case 2:
                {
                    c.type = Algorithm.FormworkConsumption.CalculationType.RectangleBeam;
                    c.h = InterfaceClass.StaticFunctions.invertStrToDouble(items[1].value, ref bo);
                    // Index 2 writes items[2] into b, the same field index 1 uses, even though
                    // dropdowns1Changed titles that input "b1" for this shape.
                    c.b = InterfaceClass.StaticFunctions.invertStrToDouble(items[2].value, ref bo);
                    break;
                }
            case 3:
                {
                    c.type = Algorithm.FormworkConsumption.CalculationType.Slab;
                    // Slab and wall (indexes 3 and 4) both read one thickness into d1 and differ
                    // only in type.
                    c.d1 = InterfaceClass.StaticFunctions.invertStrToDouble(items[1].value, ref bo);
                    break;
                }
            case 4:
                {
                    c.type = Algorithm.FormworkConsumption.CalculationType.Wall;
                    c.d1 = InterfaceClass.StaticFunctions.invertStrToDouble(items[1].value, ref bo);
                    break;
                }
            case 5:
                {
                    c.type = Algorithm.FormworkConsumption.CalculationType.UserDefine;
                    c.A = InterfaceClass.StaticFunctions.invertStrToDouble(items[1].value, ref bo);
                    c.V = InterfaceClass.StaticFunctions.invertStrToDouble(items[2].value, ref bo);
                    break;
                }

            // An index outside 0 to 5 leaves type and every input at the constructor defaults.
            default: break;
        }
        if (!bo)
        {
            new InterfaceClass.AlertContainer("有数据格式错误\n自动处理为正常值", true);
        }
        computeClass = c;
        computeClass.calculation();


        // simpleResultOutput returns a list of lines, which is joined into one string for the
        // label.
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

            // Recalculating on shrink refreshes the short result label for the input view.
            calculateBtnClicked();
        }

    }

    /// <summary>
    /// Rewrites the title, description and unit of items[1] and items[2] to match the shape index
    /// that calculateBtnClicked reads. Both items must be GameInput1, or the cast yields null and
    /// the property access throws.
    /// </summary>
    private void dropdowns1Changed(int value)
    {
        switch (value)
        {
            // Circular column: one diameter in metres, with the second input hidden.
            case 0:
                {
                    (items[1] as InterfaceClass.GameInput1).titleLb.text = "d";
                    (items[1] as InterfaceClass.GameInput1).label1.text = "直径";
                    (items[1] as InterfaceClass.GameInput1).label2.text = "m";
                    (items[2] as InterfaceClass.GameInput1).setAvtive(false);

                    break;
                }
            // Rectangular column: two side lengths a and b in metres, both visible.
            case 1:
                {
                    (items[1] as InterfaceClass.GameInput1).titleLb.text = "a";
                    (items[1] as InterfaceClass.GameInput1).label1.text = "矩形边";
                    (items[1] as InterfaceClass.GameInput1).label2.text = "m";

                    (items[2] as InterfaceClass.GameInput1).setAvtive(true);
                    (items[2] as InterfaceClass.GameInput1).titleLb.text = "b";
                    (items[2] as InterfaceClass.GameInput1).label1.text = "矩形边";
                    (items[2] as InterfaceClass.GameInput1).label2.text = "m";
                    break;
                }
            // Rectangular beam: height h and width b1 in metres.
            case 2:
                {
                    (items[1] as InterfaceClass.GameInput1).titleLb.text = "h";
                    (items[1] as InterfaceClass.GameInput1).label1.text = "梁高";
                    (items[1] as InterfaceClass.GameInput1).label2.text = "m";

                    (items[2] as InterfaceClass.GameInput1).setAvtive(true);
                    (items[2] as InterfaceClass.GameInput1).titleLb.text = "b1";
                    (items[2] as InterfaceClass.GameInput1).label1.text = "梁宽";
                    (items[2] as InterfaceClass.GameInput1).label2.text = "m";


                    break;
                }
            // Slab: one thickness in metres. Case 4 does the same for a wall.
            case 3:
                {
                    (items[1] as InterfaceClass.GameInput1).titleLb.text = "d";
                    (items[1] as InterfaceClass.GameInput1).label1.text = "楼板的厚度";
                    (items[1] as InterfaceClass.GameInput1).label2.text = "m";
                    (items[2] as InterfaceClass.GameInput1).setAvtive(false);

                    break;
                }
            case 4:
                {
                    (items[1] as InterfaceClass.GameInput1).titleLb.text = "d";
                    (items[1] as InterfaceClass.GameInput1).label1.text = "墙的厚度";
                    (items[1] as InterfaceClass.GameInput1).label2.text = "m";
                    (items[2] as InterfaceClass.GameInput1).setAvtive(false);

                    break;
                }
            // User-defined: formwork area A in square metres and concrete volume V in cubic
            // metres.
            case 5:
                {
                    (items[1] as InterfaceClass.GameInput1).titleLb.text = "A";
                    (items[1] as InterfaceClass.GameInput1).label1.text = "模板的展开面积";
                    (items[1] as InterfaceClass.GameInput1).label2.text = "㎡";

                    (items[2] as InterfaceClass.GameInput1).setAvtive(true);
                    (items[2] as InterfaceClass.GameInput1).titleLb.text = "V";
                    (items[2] as InterfaceClass.GameInput1).label1.text = "混凝土的体积";
                    (items[2] as InterfaceClass.GameInput1).label2.text = "m³";
                    break;
                }
        }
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
        // value outside 0 to 10, such as 11, raises an alert and puts the stored Decimal back into
        // the field.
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
    /// Writes one XML file under the persistent data folder. Root attributes describe the save, and
    /// there is one Item child for each item in items order, including the dropdown.
    /// </summary>
    public void saveFile(string fileName)
    {
        XmlDocument doc = new XmlDocument();
        // The file time of the current moment as a decimal string. It is used both in the file
        // name and in the Date attribute.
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

            // Items are restored by position. After the loop, dropdowns1Changed is called with the
            // restored index so the labels and the visibility of items[2] match the loaded shape.
            for (int i = 0; i < lenLimit; i++)
            {
                items[i].loadXmlNode(nodeList[i]);
            }
            //special
            dropdowns1Changed(items[0].selectedIndex);

            new InterfaceClass.AlertContainer("文件已加载成功", false);
        }

    }


    #endregion

    #region Load in Algorithm
    /// <summary>
    /// Resets the screen to the circular-column shape. It selects index 0, relabels for it, shows
    /// the matching option text, takes the diameter default from a new FormworkConsumption and
    /// keeps items[2] hidden.
    /// </summary>
    private void loadGameItemsInAlgorithm()
    {
        var compClass = new Algorithm.FormworkConsumption();
        items[0].selectedIndex = 0;
        dropdowns1Changed(0);
        items[0].value = "圆形截面柱";
        items[1].value = compClass.d + "";
        items[2].setAvtive(false);
    }

    #endregion
}
