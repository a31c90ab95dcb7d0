/*
 * Runs one calculator screen: three GameItem fields feed a RadiusForTM computation whose short
 * result appears in a bottom label and whose full result fills a large text field. Start builds
 * the items from the scene XML, loads a saved file or RadiusForTM defaults into them, then wires
 * the two settings pop-up controls. calculateBtnClicked creates a new computeClass on each call,
 * and extendBtnClicked calls it before reading the full output. The mode field decides whether the
 * back button leaves the scene or collapses the large view.
 */
using InterfaceClass;
using UnityEngine;
using UnityEngine.UI;
using Algorithm;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Xml;
using UnityEngine.Events;

public class GameManager211 : MonoBehaviour, IReturnCtrl, IHelpCtrl, ISetCtrl, ISaveCtrl,
ICalculateCtrl, IExtendCtrl {

    // 参数数组
    private GameItem[] items;
    private PopContainerItem[] popItems;

    // 结果显示Lb
    private Text resultLb;

    // 当前节点的名称
    private string currentName;

    // 当前脚本Mode
    private SceneMode m_mode; // 输入式浏览(InputData) , 大结果显示式浏览(BigResultOutput)
    // 计算模块
    private BasicClass computeClass;

    // 保存文件的属性
    private string m_typeStr;
    private string m_spriteStr;
    // 节点信息
    private XmlNode node {
        // Backed by GameManagerHelper's static node, so this value is shared rather than held per
        // instance.
        get { return GameManagerHelper.node; }
        set { GameManagerHelper.node = value; }
    }
    private XmlAttributeCollection attributrs {
        get { return node.Attributes; }
    }
    public string typeStr {
        get { return m_typeStr; }
        set { m_typeStr = value; }
    }
    public string spriteStr {
        get { return m_spriteStr; }
        set { m_spriteStr = value; }
    }
    public SceneMode mode {
        get { return m_mode; }
        set { m_mode = value; }
    }

    #region 生命周期
    private void Start() {
        // 统计事件
        Umeng.Analytics.Event("导管的作用半径");

        // 结果输出Lb
        Transform mainContainerTs = GameObject.Find("Canvas/MainContainer").transform;
        resultLb = mainContainerTs.Find("BottomContainer/Label1").GetComponent<Text>();

        // 工具
        // 先加载UI结构：获取GameScene , 创建GameItem数组
        currentName = "211";
        // Must come before loadFile, which writes into items by index.
        items = GameSceneFactory.createGameScene("Xmls/" + currentName);
        // 统一读取预存数据来更新 渲染UI 与 Algorithm数据
        loadFile(SettingParas.fileName);

        popItems = PopContainerFactory.createPopItems("Xmls/" + currentName);
        // 显示单位
        popItems[0].setElement(SettingParas.isShowUnit);
        popItems[0].addListiner(settingsToggles1Changed); // 添加监听函数
        // 小数位
        popItems[1].setElement(SettingParas.Decimal + string.Empty);
        popItems[1].addListiner(settingsInputEnded); // 添加监听函数
    }
    #endregion

    public void returnBtnClicked() {
        // Only input mode returns to MainScene, storing this screen's id in MainManager.nodeID.
        // Otherwise the button collapses the large view.
        if (mode == SceneMode.InputData) {
            MainManager.nodeID = currentName;
            SceneManager.LoadScene("MainScene");
        } else {
            extendBtnClicked();
        }
    }

    public void setInstructElements() { }

    public void calculateBtnClicked() {
        string resultStr = string.Empty;
        RadiusForTM temp = new RadiusForTM();
        // 对Algorithm赋值
        bool flag = true;
        // items 0, 1 and 2 map to K, J and I, in that order.
        temp.K = items[0].value.invertStrToDouble(ref flag);
        temp.J = items[1].value.invertStrToDouble(ref flag);
        temp.I = items[2].value.invertStrToDouble(ref flag);
        if (!flag) {
            new AlertContainer("有数据格式错误\n自动处理为正常值", true);
        }
        // Kept so extendBtnClicked can read this computation's full output.
        computeClass = temp;
        // 进行简单结果输出
        computeClass.calculation();
        resultStr = computeClass.simpleResultOutput().invertListStrsToStr();
        // 显示到Lb
        resultLb.text = string.Empty;
        resultLb.DOText(resultStr, 1f);
    }

    public void extendBtnClicked() {
        Transform mainContainerTs = GameObject.Find("Canvas/MainContainer").transform;
        InputField resInputField = mainContainerTs.Find("ScrollRect2/Content/Input").GetComponent<InputField>();
        GameObject scrollRect1 = mainContainerTs.Find("ScrollRect").gameObject;
        GameObject scrollRect2 = mainContainerTs.Find("ScrollRect2").gameObject;
        GameObject btnObj = mainContainerTs.Find("CalculateBtn").gameObject;
        Image extendBtnImage = mainContainerTs.Find("BottomContainer/Button/Image").GetComponent<Image>();
        // 输入式浏览
        if (mode == SceneMode.InputData) {
            // resultOutput is read only after calculateBtnClicked, since computeClass is assigned
            // there and is null until the first calculation.
            mode = SceneMode.BigResultOutput;
            scrollRect1.SetActive(false);
            scrollRect2.SetActive(true);
            resInputField.gameObject.SetActive(true);
            extendBtnImage.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ShrinkBtnImage");
            calculateBtnClicked();
            resInputField.text = computeClass.resultOutput().invertListStrsToStr();
        }
        // 大结果显示式浏览
        else {
            mode = SceneMode.InputData;
            scrollRect1.SetActive(true);
            scrollRect2.SetActive(false);
            resInputField.gameObject.SetActive(false);
            extendBtnImage.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ExtendBtnImage");
            calculateBtnClicked();
        }
    }

    #region 监听函数
    private void settingsToggles1Changed(bool value) {
        // Stored globally and applied to every item's unit label.
        SettingParas.isShowUnit = value;
        foreach (var item in items) {
            item.setUnitLbActive(value);
        }
        new AlertContainer("参数设置成功");
    }
    private void settingsInputEnded(string valueStr) {
        int value = 0;
        // Non-integer text is ignored without an alert. An integer outside 0 to 10, like -1, is
        // refused, and the field shows SettingParas.Decimal again.
        if (int.TryParse(valueStr, out value)) {
            if (value >= 0 && value <= 10) {
                SettingParas.Decimal = value;
                new AlertContainer("参数设置成功");
            } 
            else {
                new AlertContainer("小数位限制在0~10", true);
                popItems[1].setElement(SettingParas.Decimal + string.Empty);
            }
        }
    }
    #endregion

    #region 保存和加载数据

    public void saveFile(string fileName) {
        //创建xml对象 
        XmlDocument xml = new XmlDocument();
        // ToFileTime returns 100-nanosecond ticks as a long, giving saves at different moments
        // distinct file names and Date attributes.
        string date = System.DateTime.Now.ToFileTime() + "";
        print(Application.persistentDataPath);
        // Gives persistentDataPath + "//211.<ticks>.xml", the form that loadFile expects.
        string savePath = Application.persistentDataPath 
            + "//" + currentName + "." + date + ".xml";

        //根节点 
        XmlElement rootParam = xml.CreateElement("SaveFile");
        rootParam.SetAttribute("FileName", fileName);
        rootParam.SetAttribute("Type", currentName);
        rootParam.SetAttribute("TypeStr", m_typeStr);
        rootParam.SetAttribute("SpriteStr", m_spriteStr);
        rootParam.SetAttribute("Date", date);
        xml.AppendChild(rootParam);

        // 节点
        foreach(var item in items) {
            XmlElement node = xml.CreateElement("Item");
            rootParam.AppendChild(item.saveXmlElement(node));
        }

        //保存 
        xml.Save(savePath);
        new AlertContainer("文件保存成功");
    }

    /// <summary>
    /// 传入的filename为"//131.110xxx.xml"这类文件名。
    /// </summary>
    public void loadFile(string fileName) {
        // With no saved file, the fields get RadiusForTM defaults.
        if (fileName == string.Empty) {
            loadGameItemsInAlgorithm();
        }
        else {
            // 加载 XmlDocument
            XmlDocument xml = new XmlDocument();
            xml.XmlResolver = null;
            string loadPath = Application.persistentDataPath + fileName;
            xml.Load(loadPath);
            XmlNodeList nodes = xml.SelectSingleNode("SaveFile").ChildNodes;
            int length = nodes.Count;
            // Child i loads into items[i], so the file's item order must match this screen's.
            for (int i = 0; i < length; i++) {
                items[i].loadXmlNode(nodes[i]);
            }
            new AlertContainer("文件已加载成功");
        }
    }
    private void loadGameItemsInAlgorithm() {
        // Reverses the calculateBtnClicked mapping: each default double becomes field text.
        RadiusForTM temp = new RadiusForTM();
        items[0].value = temp.K + "";
        items[1].value = temp.J + "";
        items[2].value = temp.I + "";
    }
    #endregion
}
