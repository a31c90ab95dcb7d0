/*
 * Controls the temporary-facilities calculation screen. Start builds the input items and settings
 * pop-ups from the "Xmls/111" description, then fills the items either from a saved XML file or
 * from TemporaryFacilities defaults. Calculating copies items 1–6 into a new TemporaryFacilities,
 * runs it and types the short result into resultLb. The extend button swaps between input mode and
 * a full-text output mode, recalculating each time. It shares state through the static
 * SettingParas, GameManagerHelper.node and MainManager.nodeID.
 */
using Algorithm;
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using InterfaceClass;

/// <summary>
/// 此脚本用于控制计算界面上的操作
/// </summary>
public class GameManager111 : MonoBehaviour, IReturnCtrl, IHelpCtrl, ISetCtrl, ISaveCtrl, ICalculateCtrl, IExtendCtrl, ISelectedCtrl
{
    /// <summary>
    /// 输入描述栏
    /// </summary>
    private GameItem[] items;

    /// <summary>
    /// Index 0 toggles unit labels; index 1 takes the number of decimal places.
    /// </summary>
    private PopContainerItem[] popItems;

    /// <summary>
    /// 结果输出栏
    /// </summary>
    private Text resultLb;
    /// <summary>
    /// 中心xmlNode
    /// </summary>
    private XmlNode node
    {
        // Backed by a static field, so every script on the screen sees the same node.
        get
        {
            return GameManagerHelper.node;
        }
        set
        {
            GameManagerHelper.node = value;
        }
    }
    private XmlAttributeCollection attributrs
    {
        get
        {
            // Throws if node has not been assigned.
            return node.Attributes;
        }
    }
    /// <summary>
    /// 节点通用名称
    /// </summary>
    private string currentName;

    private string m_typeStr;
    /// <summary>
    /// 类型名称 用于判断读取文件时是否相同类别
    /// </summary>
    public string typeStr
    {
        get
        {
            return m_typeStr;
        }
        set
        {
            m_typeStr = value;
        }
    }

    private string m_spriteStr;
    /// <summary>
    /// 缩略图路径，用于读取文件时重新加载
    /// </summary>
    public string spriteStr
    {
        get
        {
            return m_spriteStr;
        }
        set
        {
            m_spriteStr = value;
        }
    }
    /// <summary>
    /// 画面当前模式
    /// </summary>
    private SceneMode m_mode;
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
    /// <summary>
    /// Replaced by each calculateBtnClicked call; resultOutput is read from it straight after such
    /// a call.
    /// </summary>
    private BasicClass computeClass;

    /// <summary>
    /// 被选中的inputs
    /// </summary>
    private List<GameObject> m_gameInputs;

    public List<GameObject> selectedItems
    {
        get
        {
            return m_gameInputs;
        }

        set
        {
            m_gameInputs = value;
        }
    }

    private void Start()
    {
        // Reports an analytics event each time the screen starts.
        Umeng.Analytics.Event("大临面积计算");
        /*-------------------------初始化界面----------------------------*/
        currentName = "111";

        Transform parentTransform = GameObject.Find("Canvas/MainContainer").transform;
        resultLb = parentTransform.Find("BottomContainer/Label1").GetComponent<Text>();
        // Must come before loadFile, which writes into these items.
        items = GameSceneFactory.createGameScene("Xmls/" + currentName);
        loadFile(SettingParas.fileName);

        popItems = PopContainerFactory.createPopItems("Xmls/" + currentName);
        // The pop-up controls show the current settings before their listeners are attached.
        popItems[0].setElement(SettingParas.isShowUnit);
        popItems[0].addListiner(settingsToggles1Changed);
        popItems[1].setElement(SettingParas.Decimal + string.Empty);
        popItems[1].addListiner(settingsInputEnded);
    }

    #region  按键方法
    /// <summary>
    /// 按下返回键方法
    /// </summary>
    public void returnBtnClicked()
    {
        if (mode == SceneMode.InputData)
        {
            // Tells the main scene which node to return to.
            MainManager.nodeID = currentName;
            SceneManager.LoadScene("MainScene");
        }
        else
        {
            // In the full-output mode, "return" collapses back to input mode instead of leaving.
            extendBtnClicked();
        }
    }
    /// <summary>
    /// 此方法无须实现
    /// </summary>
    public void setInstructElements()
    {
    }
    /// <summary>
    /// 按下计算按钮方法
    /// </summary>
    public void calculateBtnClicked()
    {
        string str = string.Empty;
        TemporaryFacilities temporary = new TemporaryFacilities();
        bool isCanCast = true;
        // items[0] is not read. isCanCast is shared by reference across all six conversions, so
        // any single failure triggers the alert once.
        temporary.basicWorkers = StaticFunctions.invertStrToDouble(items[1].value, ref isCanCast);
        temporary.helpingWorkers = StaticFunctions.invertStrToDouble(items[2].value, ref isCanCast);
        temporary.managers = StaticFunctions.invertStrToDouble(items[3].value, ref isCanCast);
        temporary.families = StaticFunctions.invertStrToDouble(items[4].value, ref isCanCast);
        temporary.others = StaticFunctions.invertStrToDouble(items[5].value, ref isCanCast);
        temporary.noLivingPeople = StaticFunctions.invertStrToDouble(items[6].value, ref isCanCast);
        if (!isCanCast)
        {
            new AlertContainer("有数据格式错误\n自动处理为正常值", true);
        }
        computeClass = temporary;
        computeClass.calculation();
        str = StaticFunctions.invertListStrsToStr(computeClass.simpleResultOutput());
        // Clearing first makes the one-second DOText tween type the result in from an empty label.
        resultLb.text = string.Empty;
        resultLb.DOText(str, 1);
    }
    public void extendBtnClicked()
    {
        Transform parentTransform = GameObject.Find("Canvas/MainContainer").transform;
        InputField inputField = parentTransform.Find("ScrollRect2/Content/Input").GetComponent<InputField>();
        GameObject eachItem = parentTransform.Find("ScrollRect").gameObject;
        GameObject bigItem = parentTransform.Find("ScrollRect2").gameObject;
        GameObject calculateBtn = parentTransform.Find("CalculateBtn").gameObject;
        Image bottomButton = parentTransform.Find("BottomContainer/Button/Image").GetComponent<Image>();

        if (mode == SceneMode.InputData)
        {
            mode = SceneMode.BigResultOutput;
            eachItem.SetActive(false);
            bigItem.SetActive(true);
            inputField.gameObject.SetActive(true); //显示输出
            bottomButton.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ShrinkBtnImage");
            // Recalculates from the current inputs so the full text below matches what is on
            // screen.
            calculateBtnClicked();
            inputField.text = StaticFunctions.invertListStrsToStr(computeClass.resultOutput());
        }
        else
        {
            mode = SceneMode.InputData;
            eachItem.SetActive(true);
            bigItem.SetActive(false);
            inputField.gameObject.SetActive(false);
            bottomButton.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ExtendBtnImage");
            calculateBtnClicked();
        }
    }
    #endregion
    #region 各种设置
    private void settingsToggles1Changed(bool value)
    {
        SettingParas.isShowUnit = value;
        foreach (var item in items)
        {
            item.setUnitLbActive(value);
        }
        new AlertContainer("参数设置成功");
    }
    private void settingsInputEnded(string valueStr)
    {
        // Text that is not an integer is ignored without an alert. Values outside 0–10 are
        // rejected and the field is reset to the stored setting.
        int value = 0;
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
    #endregion
    #region 文件保存方法
    /// <summary>
    /// 文件保存
    /// </summary>
    /// <param name="fileName">文件名</param>
    public void saveFile(string fileName)
    {
        XmlDocument xDoc = new XmlDocument();
        // The same timestamp names the file and fills the Date attribute, so each save produces a
        // new file.
        string dateToday = DateTime.Now.ToFileTime().ToString();
        Debug.Log(Application.persistentDataPath);
        // This yields a path such as persistentDataPath + "//111.<timestamp>.xml".
        string savePath = Application.persistentDataPath + "//" + currentName + "." + dateToday + ".xml";
        XmlElement root = xDoc.CreateElement("SaveFile");
        root.SetAttribute("FileName", fileName);
        root.SetAttribute("Type", currentName);
        root.SetAttribute("TypeStr", typeStr);
        root.SetAttribute("SpriteStr", spriteStr);
        root.SetAttribute("Date", dateToday);
        xDoc.AppendChild(root);
        // Items are written in array order; loadFile relies on that order, giving child i to
        // items[i].
        foreach (var item in items)
        {
            XmlElement itemElement = xDoc.CreateElement("Item");
            root.AppendChild(item.saveXmlElement(itemElement));
        }
        xDoc.Save(savePath);
        new AlertContainer("文件保存成功");
    }
    /// <summary>
    /// 文件加载
    /// </summary>
    /// <param name="fileName">文件名 可从这个名字中找出加载路径</param>
    public void loadFile(string fileName)
    {
        // An empty name means there is no file, and defaults are loaded instead.
        if (fileName == string.Empty)
        {
            loadGameItemsInAlgorithm();
        }
        else
        {
            XmlDocument xDoc = new XmlDocument();
            // With no resolver set, the document loads without fetching any external DTDs or
            // entities.
            xDoc.XmlResolver = null;
            // No separator is inserted, so fileName has to begin with its own path separator.
            string loadPath = Application.persistentDataPath + fileName;
            xDoc.Load(loadPath);
            XmlNode root = xDoc.SelectSingleNode("SaveFile");
            XmlNodeList list = root.ChildNodes;
            int len = list.Count;
            // The loop runs to the saved child count; a file with more children than items throws.
            for (int i = 0; i < len; i++)
            {
                items[i].loadXmlNode(list[i]);
            }
            new AlertContainer("文件已加载成功");
        }
    }
    #endregion
    /// <summary>
    /// 用于在第一次加载收，加载当前状态物品，使其能够计算出第一次值
    /// </summary>
    private void loadGameItemsInAlgorithm()
    {
        // Copies TemporaryFacilities' field defaults into items 1–6 so the first calculation has
        // values. computeClass is set here, but calculation() is not run.
        TemporaryFacilities tf = new TemporaryFacilities();
        items[1].value = tf.basicWorkers.ToString();
        items[2].value = tf.helpingWorkers.ToString();
        items[3].value = tf.managers.ToString();
        items[4].value = tf.families.ToString();
        items[5].value = tf.others.ToString();
        items[6].value = tf.noLivingPeople.ToString();
        computeClass = tf;
    }
}
