/*
 * Runs one calculator scene. On start it builds the input items and settings popup from the "212"
 * XML layout, then fills the items from a saved file or from the defaults of a fresh
 * FirstConcreteSupplyForTM, and wires the two settings listeners. A calculation copies the seven
 * item values into that algorithm object, runs it and types the short result into the bottom
 * label. The extend button switches between the input list and a full-result text view and
 * recalculates each time. The mode property decides whether return leaves the scene or only
 * collapses that view. Saving writes every item to a timestamped XML file, which loadFile reads
 * back by position.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using InterfaceClass;
using Algorithm;
using System;
using DG.Tweening;
using UnityEngine.EventSystems;
using System.Xml;
using Umeng;

public class GameManager212 : MonoBehaviour, IReturnCtrl, IHelpCtrl, ISetCtrl, ISaveCtrl, ICalculateCtrl, IExtendCtrl
{
    /// <summary>
    /// These are the input rows built from the scene XML. Their index order is shared by
    /// calculateBtnClicked, loadGameItemsInAlgorithm, the subscript labels in Start and the child
    /// order of a saved file.
    /// </summary>
    GameItem[] items;
    PopContainerItem[] popItems;
    Text resultLb;
    string currentName;

    string m_typeStr;
    string m_spriteStr;
    SceneMode m_mode;
    /// <summary>
    /// Holds the algorithm object from the latest calculation, so extendBtnClicked can read its
    /// full output right after calling calculateBtnClicked.
    /// </summary>
    BasicClass computeClass;

    #region  Properties
    /// <summary>
    /// Forwards to the static GameManagerHelper.node, so the value is shared through that helper
    /// rather than kept per instance.
    /// </summary>
    XmlNode node { get { return GameManagerHelper.node; } set { GameManagerHelper.node = value; } }
    XmlAttributeCollection attributrs { get { return node.Attributes; } }
    public string typeStr { get { return m_typeStr; } set { m_typeStr = value; } }
    public string spriteStr { get { return m_spriteStr; } set { m_spriteStr = value; } }
    public SceneMode mode { get { return m_mode; } set { m_mode = value; } }
    #endregion

    void Start()
    {
        Umeng.Analytics.Event("开导管首批混凝土用量");

        // The same id serves as the XML layout name, the saved file's Type attribute and name
        // prefix, and the node id handed back to the main scene.
        currentName = "212";

        var parent = GameObject.Find("Canvas/MainContainer").transform;
        resultLb = parent.Find("BottomContainer/Label1").GetComponent<Text>();

        //create items
        items = GameSceneFactory.createGameScene("Xmls/" + currentName);
        // Relabels items with rich text so the second part renders at size 60 as a subscript. The
        // indices must match the layout's item order.
        items[1].setElementsWhenSpecial("H<size=60>D</size>");
        items[2].setElementsWhenSpecial("H<size=60>E</size>");
        items[4].setElementsWhenSpecial("H<size=60>w</size>");
        items[5].setElementsWhenSpecial("γ<size=60>w</size>");
        items[5].setElementSpecialSize();
        items[6].setElementsWhenSpecial("γ<size=60>c</size>");
        items[6].setElementSpecialSize();

        // Must run after items exist, because both branches write into them. An empty file name
        // means defaults instead of a saved file.
        loadFile(SettingParas.fileName);

        //create popItems
        popItems = PopContainerFactory.createPopItems("Xmls/" + currentName);

        popItems[0].setElement(SettingParas.isShowUnit);
        // popItems[0] is the unit toggle and popItems[1] the decimal-places field. Each is first
        // set to the stored setting and then given its handler.
        popItems[0].addListiner(settingsToggles1Changed);

        popItems[1].setElement(SettingParas.Decimal + string.Empty);
        popItems[1].addListiner(settingsInputEnded);
    }

    #region  IReturnCtrl
    public void returnBtnClicked()
    {
        // In input mode the button leaves for the main scene and records this calculator's id. In
        // result mode it only collapses the view through extendBtnClicked.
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
    #endregion

    #region  IHelpCtrl
    public void setInstructElements()
    {

    }
    #endregion

    #region ICalculateCtrl
    public void calculateBtnClicked()
    {
        string result = string.Empty;

        var com = new FirstConcreteSupplyForTM();

        bool isInputLegal = true;

        // invertStrToDouble can clear isInputLegal on a bad string, and the flag stays false once
        // any of the seven conversions fails. The calculation still runs with whatever values came
        // back.
        com.d = StaticFunctions.invertStrToDouble(items[0].value, ref isInputLegal);
        com.HD = StaticFunctions.invertStrToDouble(items[1].value, ref isInputLegal);
        com.HE = StaticFunctions.invertStrToDouble(items[2].value, ref isInputLegal);
        com.A = StaticFunctions.invertStrToDouble(items[3].value, ref isInputLegal);
        com.Hw = StaticFunctions.invertStrToDouble(items[4].value, ref isInputLegal);
        com.density1 = StaticFunctions.invertStrToDouble(items[5].value, ref isInputLegal);
        com.density2 = StaticFunctions.invertStrToDouble(items[6].value, ref isInputLegal);

        if (!isInputLegal)
            new AlertContainer("有数据格式错误\n自动处理为正常值", true);

        computeClass = com;

        // calculation must run before simpleResultOutput, which reads the computed results.
        computeClass.calculation();
        result = StaticFunctions.invertListStrsToStr(computeClass.simpleResultOutput());

        // Clearing the label first lets the DOTween text tween type the new result in over one
        // second, instead of morphing from the old text.
        resultLb.text = string.Empty;
        resultLb.DOText(result, 1f);
    }
    #endregion

    #region IExtendCtrl
    public void extendBtnClicked()
    {
        var father = GameObject.Find("Canvas/MainContainer").transform;
        var input = father.Find("ScrollRect2/Content/Input").GetComponent<InputField>();
        var itemsSrcoll = father.Find("ScrollRect").gameObject;
        var input2 = father.Find("ScrollRect2").gameObject;
        var calculateBtn = father.Find("CalculateBtn").gameObject;
        var btnImg = father.Find("BottomContainer/Button/Image").GetComponent<Image>();

        // Toggles between the two modes, and both branches recalculate so the bottom label stays
        // current. The result branch calls calculateBtnClicked before resultOutput because that
        // call assigns computeClass.
        if (mode == SceneMode.InputData)
        {
            //change to result mode
            mode = SceneMode.BigResultOutput;
            //objs
            itemsSrcoll.SetActive(false);
            input2.SetActive(true);
            input.gameObject.SetActive(true);
            btnImg.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ShrinkBtnImage");
            //cal result
            calculateBtnClicked();
            input.text = StaticFunctions.invertListStrsToStr(computeClass.resultOutput());
        }
        else
        {
            //change to init mode
            mode = SceneMode.InputData;
            //objs
            itemsSrcoll.SetActive(true);
            input2.SetActive(false);
            input.gameObject.SetActive(false);
            btnImg.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ExtendBtnImage");
            //cal result
            calculateBtnClicked();
        }
    }
    #endregion

    #region ISetCtrl
    void settingsToggles1Changed(bool value)
    {
        SettingParas.isShowUnit = value;
        // Applies the toggle to every item at once and stores it in SettingParas, which Start
        // reads to initialise the toggle.
        foreach (var item in items)
        {
            item.setUnitLbActive(value);
        }

        new AlertContainer("参数设置成功", false);
    }

    void settingsInputEnded(string valueStr)
    {
        int value = 0;
        // Text that does not parse as an integer is ignored without a message. A parsed 12 falls
        // outside 0..10, so it shows a warning and puts the stored value back into the field,
        // while 3 is saved to SettingParas.Decimal.
        if (int.TryParse(valueStr, out value))
        {
            if (0 <= value && value <= 10)
            {
                SettingParas.Decimal = value;
                new AlertContainer("参数设置成功", false);
            }
            else
            {
                new AlertContainer("小数位限制在0~10", true);
                popItems[1].setElement(string.Empty + SettingParas.Decimal);
            }
        }
    }
    #endregion

    #region ISaveCtrl
    public void saveFile(string fileName)
    {
        //实例化一个XmlDocument类
        XmlDocument doc = new XmlDocument();

        //获取保存时间
        string time = System.DateTime.Now.ToFileTime().ToString();

        // The file name is currentName plus the FileTime tick count, e.g. 212.<ticks>.xml in
        // persistentDataPath, so saves made at different moments land in different files.
        Debug.Log(Application.persistentDataPath);
        //保存为在应用程序目录下
        string filePath = Application.persistentDataPath + "//" + currentName + "." + time + ".xml";

        //添加
        XmlElement xmlElement = doc.CreateElement("SaveFile");
        // Root attributes carry the user-facing name, the calculator id, the externally set
        // typeStr and spriteStr, and the same tick value as Date.
        xmlElement.SetAttribute("FileName", fileName);
        xmlElement.SetAttribute("Type", currentName);
        xmlElement.SetAttribute("TypeStr", typeStr);
        xmlElement.SetAttribute("SpriteStr", spriteStr);
        xmlElement.SetAttribute("Date", time);
        doc.AppendChild(xmlElement);

        // Items are appended in array order, which loadFile relies on when it maps child nodes
        // back by index.
        foreach (var item in items)
        {
            var item_xml = doc.CreateElement("Item");
            xmlElement.AppendChild(item.saveXmlElement(item_xml));
        }
        doc.Save(filePath);

        new AlertContainer("文件保存成功", false);
    }
    #endregion

    #region ILoadCtrl

    public void loadFile(string fileName)
    {
        // An empty name fills defaults. Otherwise the name is appended directly to
        // persistentDataPath, so it has to carry its own leading separator.
        if (fileName == string.Empty)
        {
            loadGameItemsInAlgorithm();
        }
        else
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading does not fetch external resources referenced from the XML.
            doc.XmlResolver = null;

            string path = Application.persistentDataPath + fileName;

            doc.Load(path);

            var nodes = doc.SelectSingleNode("SaveFile").ChildNodes;
            int len = nodes.Count;

            // Child i restores items[i], so the file is expected to hold no more children than
            // there are items, in saved order.
            for (int i = 0; i < len; i++)
            {
                items[i].loadXmlNode(nodes[i]);
            }

            new AlertContainer("文件已加载成功", false);
        }
    }

    private void loadGameItemsInAlgorithm()
    {
        // A fresh algorithm object's field values serve as the starting inputs, each turned into a
        // string for its item.
        var alo = new FirstConcreteSupplyForTM();

        items[0].value = alo.d +string.Empty;
        items[1].value = alo.HD+ string.Empty;
        items[2].value = alo.HE+ string.Empty;
        items[3].value = alo.A+string.Empty;
        items[4].value = alo.Hw+string.Empty;
        items[5].value = alo.density1+string.Empty;
        items[6].value = alo.density2+string.Empty;
    }
    #endregion
}
