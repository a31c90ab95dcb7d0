/*
 * Runs one calculator screen. At Start it builds the input items from the "Xmls/33" layout and
 * fills them either from a save file or from the defaults of a new ErectSlopeHeight. It then wires
 * the settings popup. calculateBtnClicked parses the five inputs into a fresh ErectSlopeHeight,
 * runs it and types the short result into the bottom label. extendBtnClicked switches to a larger
 * view that also shows the full result text, and mode records which view is active so the return
 * button either leaves the scene or shrinks back. saveFile and loadFile keep the item values as
 * XML under the persistent data folder, matched by item position.
 */
using System;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using DG.Tweening;

public class GameManager33 : MonoBehaviour, InterfaceClass.IReturnCtrl, InterfaceClass.IHelpCtrl, InterfaceClass.ISetCtrl, InterfaceClass.ISaveCtrl, InterfaceClass.ICalculateCtrl, InterfaceClass.IExtendCtrl
{
    /// <summary>
    /// Input items in layout order. Indexes 0 to 4 feed K, density, c, angle and q in both
    /// calculateBtnClicked and loadGameItemsInAlgorithm, and loadFile writes saved Item elements
    /// back by the same index.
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
        Umeng.Analytics.Event("直立壁最大开挖高度");

        currentName = "33";

        var parent = GameObject.Find("Canvas/MainContainer").transform;

        resultLb = parent.Find("BottomContainer/Label1").GetComponent<Text>();

        // Must run before loadFile, because loadFile writes into these items and would fail on a
        // null array.
        items = InterfaceClass.GameSceneFactory.createGameScene("Xmls/" + currentName);

        items[1].setElementSpecialSize();
        items[2].setElementSpecialSize();
        items[4].setElementSpecialSize();

        // An empty fileName loads the calculator defaults. Any other value is appended directly to
        // the persistent data path.
        loadFile(InterfaceClass.SettingParas.fileName);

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


        // A new calculator is built on every press, so no value carries over from an earlier run.
        var c = new Algorithm.ErectSlopeHeight();

        // Starts true and is passed by reference to all five parses. A false afterwards raises the
        // format alert, but the calculation still runs with whatever values were assigned.
        bool bo = true;

        c.K = InterfaceClass.StaticFunctions.invertStrToDouble(items[0].value, ref bo);
        c.density = InterfaceClass.StaticFunctions.invertStrToDouble(items[1].value, ref bo);
        c.c = InterfaceClass.StaticFunctions.invertStrToDouble(items[2].value, ref bo);
        c.angle= InterfaceClass.StaticFunctions.invertStrToDouble(items[3].value, ref bo);
        c.q = InterfaceClass.StaticFunctions.invertStrToDouble(items[4].value, ref bo);



        if (!bo)
        {
            new InterfaceClass.AlertContainer("有数据格式错误\n自动处理为正常值", true);
        }

        computeClass = c;

        
        computeClass.calculation();


        // simpleResultOutput returns a list of lines, which is joined into one string for the
        // label.
        str = InterfaceClass.StaticFunctions.invertListStrsToStr(computeClass.simpleResultOutput());

        // The label is cleared first so the DOTween DOText animation types the new text in over
        // one second, starting from empty.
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

    #region Settings methods
    /// <summary>
    /// Stores the choice globally and shows or hides the unit label of each item before confirming.
    /// </summary>
    private void settingsToggles1Changed(bool value)
    {
        InterfaceClass.SettingParas.isShowUnit = value;
        foreach(var n in items)
        {
            n.setUnitLbActive(value);
        }
        new InterfaceClass.AlertContainer("参数设置成功", false);
    }

    private void settingsInputEnded(string valueStr)
    {
        int i = 0;
        // Text that does not parse as an int is ignored: there is no alert and no reset. A parsed
        // value outside 0 to 10, such as 12, raises an alert and puts the stored Decimal back into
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
    /// there is one Item child for each input item, in items order.
    /// </summary>
    public void saveFile(string fileName)
    {
        XmlDocument doc = new XmlDocument();
        // The file time of the current moment as a decimal string. It becomes part of the file
        // name, for example "33.<ticks>.xml", and is also stored in the Date attribute.
        string postfix = DateTime.Now.ToFileTime().ToString();
        Debug.Log(Application.persistentDataPath);
        string filePath = Application.persistentDataPath +"//"+ currentName + "." + postfix + ".xml";

        XmlElement root = doc.CreateElement("SaveFile");

        root.SetAttribute("FileName", fileName);
        root.SetAttribute("Type", currentName);
        root.SetAttribute("TypeStr", m_typeStr);
        root.SetAttribute("SpriteStr", m_spriteStr);
        root.SetAttribute("Date", postfix); 
        doc.AppendChild(root);


        // Order matters, because loadFile maps the Item children back to items by index.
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
            // No separator is inserted, so fileName has to begin with one.
            string filePath = Application.persistentDataPath + fileName;
            doc.Load(filePath);

            XmlNodeList nodeList = doc.SelectSingleNode("SaveFile").ChildNodes;
            int lenLimit = nodeList.Count;

            // Reads Item children by position. The file must not hold more children than there are
            // items, or items[i] goes out of range.
            for (int i = 0; i < lenLimit; i++)
            {
                items[i].loadXmlNode(nodeList[i]);
            }

            new InterfaceClass.AlertContainer("文件已加载成功", false);
        }

    }


    #endregion

    #region Load in Algorithm
    /// <summary>
    /// Shows the values a freshly constructed ErectSlopeHeight holds, converted to strings, in the
    /// same index order calculateBtnClicked reads.
    /// </summary>
    private void loadGameItemsInAlgorithm()
    {
        var compClass = new Algorithm.ErectSlopeHeight();
        items[0].value = compClass.K + "";
        items[1].value = compClass.density + "";
        items[2].value = compClass.c + "";
        items[3].value = compClass.angle + "";
        items[4].value = compClass.q + "";
    }

    #endregion
}
