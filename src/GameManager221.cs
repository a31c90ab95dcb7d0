/*
 * Runs the "221" calculator scene. Start creates four input items and a settings popup from that
 * XML layout, loads the items from a saved file or from a fresh MaxBucklingLoadForPP's defaults,
 * and wires the unit toggle and decimal field. Calculating copies E, I, l0 and i into the
 * algorithm object, runs it and types the brief result into the bottom label. The extend button
 * trades the item list for a full-result text box and back, recalculating both ways. Mode controls
 * whether return leaves the scene, and saves are timestamped XML files read back item by item.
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

public class GameManager221 : MonoBehaviour, IReturnCtrl, IHelpCtrl, ISetCtrl, ISaveCtrl, ICalculateCtrl, IExtendCtrl
{
    /// <summary>
    /// Item positions are fixed: 0 to 3 feed E, I, l0 and i in calculateBtnClicked and the defaults
    /// loader, and match the saved child order.
    /// </summary>
    GameItem[] items;
    PopContainerItem[] popItems;
    Text resultLb;
    string currentName;

    string m_typeStr;
    string m_spriteStr;
    SceneMode m_mode;
    /// <summary>
    /// Assigned by calculateBtnClicked and then read in extendBtnClicked for the detailed output.
    /// </summary>
    BasicClass computeClass;

    #region  Properties
    /// <summary>
    /// Backed by the static GameManagerHelper.node, so all users of that helper see the same value.
    /// </summary>
    XmlNode node { get { return GameManagerHelper.node; } set { GameManagerHelper.node = value; } }
    XmlAttributeCollection attributrs { get { return node.Attributes; } }
    public string typeStr { get { return m_typeStr; } set { m_typeStr = value; } }
    public string spriteStr { get { return m_spriteStr; } set { m_spriteStr = value; } }
    public SceneMode mode { get { return m_mode; } set { m_mode = value; } }
    #endregion

    void Start()
    {
        Umeng.Analytics.Event("打桩屈曲荷载");

        // Reused as the layout path suffix, the save file prefix and Type, and the main scene node
        // id on return.
        currentName = "221";

        var parent = GameObject.Find("Canvas/MainContainer").transform;
        resultLb = parent.Find("BottomContainer/Label1").GetComponent<Text>();

        //create items
        items = GameSceneFactory.createGameScene("Xmls/" + currentName);

        // Only item 1 gets the size change, and item 2 alone gets a rich-text label shrinking the
        // 0 to size 60.
        items[1].setElementSpecialSize();
        items[2].setElementsWhenSpecial("l<size=60>0</size>");

        // Items must already exist, since both paths write into them. An empty stored file name
        // means defaults.
        loadFile(SettingParas.fileName);

        //create popItems
        popItems = PopContainerFactory.createPopItems("Xmls/" + currentName);

        // Popup entry 0 is the unit toggle and entry 1 the decimal field. Each is initialised from
        // SettingParas before its listener is added.
        popItems[0].setElement(SettingParas.isShowUnit);
        popItems[0].addListiner(settingsToggles1Changed);

        popItems[1].setElement(SettingParas.Decimal + string.Empty);
        popItems[1].addListiner(settingsInputEnded);
    }

    #region  IReturnCtrl
    public void returnBtnClicked()
    {
        // Leaving is only allowed from input mode. In result mode the button collapses the view
        // instead.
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

        var com = new MaxBucklingLoadForPP();

        bool isInputLegal = true;

        // Any unparsable value clears isInputLegal for the rest of the method, which shows one
        // warning but still calculates with what was returned.
        com.E = StaticFunctions.invertStrToDouble(items[0].value, ref isInputLegal);
        com.I = StaticFunctions.invertStrToDouble(items[1].value, ref isInputLegal);
        com.l0 = StaticFunctions.invertStrToDouble(items[2].value, ref isInputLegal);
        com.i = StaticFunctions.invertStrToDouble(items[3].value, ref isInputLegal);

        if (!isInputLegal)
            new AlertContainer("有数据格式错误\n自动处理为正常值", true);

        computeClass = com;

        // The short output is read only after calculation has filled the results.
        computeClass.calculation();
        result = StaticFunctions.invertListStrsToStr(computeClass.simpleResultOutput());

        // Starting from an empty label lets the DOTween effect type the result in over one second.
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

        // The expanding branch recalculates before calling resultOutput, since that call reads the
        // computeClass just assigned. The collapsing branch recalculates only to refresh the
        // bottom label.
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
        // Shows or hides every unit label and keeps the choice in SettingParas.
        foreach (var item in items)
        {
            item.setUnitLbActive(value);
        }

        new AlertContainer("参数设置成功", false);
    }

    void settingsInputEnded(string valueStr)
    {
        int value = 0;
        // Unparsable text does nothing. Values 0 to 10 are stored with a confirmation, while e.g.
        // -1 warns and rewrites the field with the current Decimal.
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

        // Names look like 221.<ticks>.xml, using the FileTime tick count, so saves at different
        // moments do not overwrite one another.
        Debug.Log(Application.persistentDataPath);
        //保存为在应用程序目录下
        string filePath = Application.persistentDataPath + "//" + currentName + "." + time + ".xml";

        //添加
        XmlElement xmlElement = doc.CreateElement("SaveFile");
        // The root stores the user's save name, the calculator id, typeStr and spriteStr from
        // outside, and the tick count as Date.
        xmlElement.SetAttribute("FileName", fileName);
        xmlElement.SetAttribute("Type", currentName);
        xmlElement.SetAttribute("TypeStr", typeStr);
        xmlElement.SetAttribute("SpriteStr", spriteStr);
        xmlElement.SetAttribute("Date", time);
        doc.AppendChild(xmlElement);

        // Item elements follow array order, matching the index mapping in loadFile.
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
        // An empty name loads defaults. Otherwise the name is joined to persistentDataPath without
        // a separator, so it must start with one.
        if (fileName == string.Empty)
        {
            loadGameItemsInAlgorithm();
        }
        else
        {
            XmlDocument doc = new XmlDocument();
            // No resolver means external resources referenced from the XML are not fetched.
            doc.XmlResolver = null;

            string path = Application.persistentDataPath + fileName;

            doc.Load(path);

            var nodes = doc.SelectSingleNode("SaveFile").ChildNodes;
            int len = nodes.Count;

            // Each child node restores the item at the same index, so the saved file's item count
            // cannot exceed items.Length.
            for (int i = 0; i < len; i++)
            {
                items[i].loadXmlNode(nodes[i]);
            }

            new AlertContainer("文件已加载成功", false);
        }
    }

    private void loadGameItemsInAlgorithm()
    {
        // A new algorithm object's starting field values become the default item text.
        var alo = new MaxBucklingLoadForPP();

        items[0].value = alo.E + string.Empty;
        items[1].value = alo.I + string.Empty;
        items[2].value = alo.l0 + string.Empty;
        items[3].value =alo.i + string.Empty;
    }
    #endregion
}
