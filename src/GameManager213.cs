/*
 * Runs the "213" calculator scene. Start builds four input items and the settings popup from that
 * XML layout, fills the items from a saved file or from a fresh ElevateHeightForTM's defaults, and
 * hooks up the unit toggle and decimal field. A calculation copies the four values into the
 * algorithm object, runs it and animates the short result into the bottom label. The extend button
 * swaps the input list for a full-result text box and back, recalculating each time. Mode decides
 * whether return exits the scene or closes that box. Saves go to a timestamped XML file whose
 * children loadFile maps back to items by index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using InterfaceClass;
using Algorithm;
using DG.Tweening;
using UnityEngine.Events;
using System.Xml;
using Umeng;

public class GameManager213:MonoBehaviour, IReturnCtrl, IHelpCtrl, ISetCtrl, ISaveCtrl, ICalculateCtrl,IExtendCtrl
{
    /// <summary>
    /// Index order here is the contract shared by Start's subscript labels, calculateBtnClicked,
    /// the defaults loader and the saved file layout.
    /// </summary>
    GameItem[] items;
    PopContainerItem[] popItems;
    Text resultLb;
    string currentName;

    string m_typeStr;
    string m_spriteStr;
    SceneMode m_mode;
    /// <summary>
    /// Set on every calculation and read by extendBtnClicked for the long result text.
    /// </summary>
    BasicClass computeClass;

    #region  Properties
    /// <summary>
    /// Reads and writes the static GameManagerHelper.node, so it is shared state rather than a
    /// per-scene field.
    /// </summary>
    XmlNode node { get { return GameManagerHelper.node; } set { GameManagerHelper.node = value; } }
    XmlAttributeCollection attributrs { get { return node.Attributes; } }
    public string typeStr { get { return m_typeStr; } set { m_typeStr = value; } }
    public string spriteStr { get { return m_spriteStr; } set { m_spriteStr = value; } }
    public SceneMode mode { get { return m_mode; } set { m_mode = value; } }
    #endregion

    void Start()
    {
        Umeng.Analytics.Event("导管漏斗需要提升的高度");

        // Names the XML layout, prefixes saved files, fills the Type attribute and is passed back
        // to the main scene on return.
        currentName = "213";

        var parent = GameObject.Find("Canvas/MainContainer").transform;
        resultLb = parent.Find("BottomContainer/Label1").GetComponent<Text>();

        //create items
        items = GameSceneFactory.createGameScene("Xmls/" + currentName);
        // Rich text shrinks the trailing letter to size 60 so it reads as a subscript. The indices
        // must follow the layout's item order.
        items[0].setElementsWhenSpecial("H<size=60>w</size>");
        items[2].setElementsWhenSpecial("γ<size=60>w</size>");
        items[2].setElementSpecialSize();
        items[3].setElementsWhenSpecial("γ<size=60>c</size>");
        items[3].setElementSpecialSize();

        // Called only after items are created, since both load paths write into them. An empty
        // SettingParas.fileName picks the defaults.
        loadFile(SettingParas.fileName);

        //create popItems
        popItems = PopContainerFactory.createPopItems("Xmls/" + currentName);

        // The first popup entry mirrors SettingParas.isShowUnit and the second
        // SettingParas.Decimal. Values are set before listeners are attached.
        popItems[0].setElement(SettingParas.isShowUnit);
        popItems[0].addListiner(settingsToggles1Changed);

        popItems[1].setElement(SettingParas.Decimal + string.Empty);
        popItems[1].addListiner(settingsInputEnded);
    }


    #region IReturnCtrl
    public void returnBtnClicked()
    {
        // Returning from the input view exits to the main scene. From the result view it first
        // collapses back to input mode.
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
    #region IHelpCtrl
    public void setInstructElements()
    {

    }
    #endregion
    #region ICalculateCtrl
    public void calculateBtnClicked()
    {
        string result = string.Empty;

        var com = new ElevateHeightForTM();

        bool isInputLegal = true;

        // Each conversion may clear isInputLegal, and one failure is enough to raise the warning.
        // The calculation then continues with the converted values anyway.
        com.Hw = StaticFunctions.invertStrToDouble(items[0].value, ref isInputLegal);
        com.p = StaticFunctions.invertStrToDouble(items[1].value, ref isInputLegal);
        com.density1 = StaticFunctions.invertStrToDouble(items[2].value, ref isInputLegal);
        com.density2 = StaticFunctions.invertStrToDouble(items[3].value, ref isInputLegal);

        if (!isInputLegal)
            new AlertContainer("有数据格式错误\n自动处理为正常值", true);

        computeClass = com;
        // Runs the algorithm before its short output is read.
        computeClass.calculation();
        result = StaticFunctions.invertListStrsToStr(computeClass.simpleResultOutput());

        // Emptying the label makes the one-second DOTween typing animation start from blank.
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

        // Entering result mode hides the item list, shows the text box and swaps the button
        // sprite. calculateBtnClicked runs before resultOutput because it is what assigns
        // computeClass. Leaving reverses this and recalculates so the bottom label is refreshed.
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
        // Every item's unit label follows the toggle, and the choice persists in SettingParas.
        foreach (var item in items)
        {
            item.setUnitLbActive(value);
        }

        new AlertContainer("参数设置成功", false);
    }

    void settingsInputEnded(string valueStr)
    {
        int value = 0;
        // Non-integer text is silently ignored. 12 is out of 0..10, so it triggers a warning and
        // the field is reset to the stored Decimal, while 4 is accepted and confirmed.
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

        // The timestamp is the FileTime tick count, giving names like 213.<ticks>.xml under
        // persistentDataPath, distinct for saves at different moments.
        Debug.Log(Application.persistentDataPath);
        //保存为在应用程序目录下
        string filePath = Application.persistentDataPath + "//" + currentName + "." + time + ".xml";

        //添加
        XmlElement xmlElement = doc.CreateElement("SaveFile");
        // Root attributes hold the user's name for the save, this id, typeStr and spriteStr as set
        // from outside, and the tick value as Date.
        xmlElement.SetAttribute("FileName", fileName);
        xmlElement.SetAttribute("Type", currentName);
        xmlElement.SetAttribute("TypeStr", typeStr);
        xmlElement.SetAttribute("SpriteStr", spriteStr);
        xmlElement.SetAttribute("Date", time);
        doc.AppendChild(xmlElement);

        // One Item child per entry in array order, the same order loadFile assumes.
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
        // An empty name selects defaults. A non-empty one is concatenated straight onto
        // persistentDataPath, so it needs its own leading separator.
        if (fileName == string.Empty)
        {
            loadGameItemsInAlgorithm();
        }
        else
        {
            XmlDocument doc = new XmlDocument();
            // Clearing the resolver stops the loader from fetching external resources the XML
            // might reference.
            doc.XmlResolver = null;

            string path = Application.persistentDataPath + fileName;

            doc.Load(path);

            var nodes = doc.SelectSingleNode("SaveFile").ChildNodes;
            int len = nodes.Count;

            // Child nodes map to items by position, so the file must not hold more children than
            // items.
            for (int i = 0; i < len; i++)
            {
                items[i].loadXmlNode(nodes[i]);
            }

            new AlertContainer("文件已加载成功", false);
        }
    }

    private void loadGameItemsInAlgorithm()
    {
        // Defaults come from a new algorithm object's initial field values, stringified into the
        // items.
        var alo = new ElevateHeightForTM();

        items[0].value = alo.Hw + string.Empty;
        items[1].value = alo.p +string.Empty;
        items[2].value = alo.density1+string.Empty;
        items[3].value = alo.density2+string.Empty;
    }
    #endregion
}
