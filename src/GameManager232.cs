/*
 * Drives one calculator scene. Start builds the input items and the settings pop-up from the
 * scene's XML layout, fills the items from a saved file or from the defaults of SlurryWallDepth2,
 * and then wires the listeners. The calculate button copies the five item values into a new
 * SlurryWallDepth2, runs it, keeps it in computeClass and types its short result into the bottom
 * label. The extend button switches mode between the inputs and a large result view, recalculating
 * on each switch, and the return button either leaves for the main scene or collapses that view.
 * Saving writes one Item element per input item in array order, and loading reads them back by
 * position.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System.Xml;

using InterfaceClass;
using Algorithm;
using EventSet;

public class GameManager232 : MonoBehaviour,IReturnCtrl,IHelpCtrl, ISetCtrl, ISaveCtrl, ICalculateCtrl, IExtendCtrl
{
    /// <summary>
    /// Input rows built from the scene XML, so their order there fixes every index used here: 0 is
    /// the calculation-type dropdown, and 1 to 4 feed angle1, angle2, density1 and density2.
    /// </summary>
    GameItem[] items;
    PopContainerItem[] popItems;
    Text resultLb;
    /// <summary>
    /// Holds the last calculator run by calculateBtnClicked. It stays null until the first
    /// calculation, and extendBtnClicked reads its full output only after recalculating.
    /// </summary>
    BasicClass computeClass;


    //此场景的名字字符串
    String currentName;

    #region 属性
    //场景的类型
    private string m_typeStr;
    /// <summary>
    /// Only assigned from outside this class; saveFile copies it into the TypeStr attribute.
    /// </summary>
    public string typeStr { set { m_typeStr = value; } get { return m_typeStr; } }
    //用于场景链接的图片字符串
    private string m_spriteStr;
    /// <summary>
    /// Only assigned from outside this class; saveFile copies it into the SpriteStr attribute.
    /// </summary>
    public string spriteStr { set { m_spriteStr = value; } get { return m_spriteStr; } }

    /// <summary>
    /// Decides what the return and extend buttons do: InputData means the input list is shown, and
    /// any other value means the large result view is open.
    /// </summary>
    private SceneMode m_mode;
    public SceneMode mode { set { m_mode = value; } get { return m_mode; } }

    //链接是否是通过结点

    private XmlNode node { get { return GameManagerHelper.node; } set { GameManagerHelper.node = value; } }
    //结点的属性
    private XmlAttributeCollection attributrs { get { return node.Attributes; } }
    #endregion

    void Start()
    {
        Umeng.Analytics.Event("泥浆护壁临界深度");

        // This key builds the XML layout path, the saved file's name and Type attribute, and the
        // node ID handed back to the main scene.
        currentName = "232";
        Transform containerParent = GameObject.Find("Canvas/MainContainer").transform;
        resultLb = containerParent.Find("BottomContainer/Label1").GetComponent<Text>();

        items = GameSceneFactory.createGameScene("Xmls/" + currentName);

        // Gives item 4 a rich-text label whose size tag draws the trailing 1 at size 60.
        items[4].setElementsWhenSpecial("γ<size=60>1</size>");
        items[3].setElementSpecialSize();
        items[4].setElementSpecialSize();


        //有本地文件则加载本地文件
        loadFile(SettingParas.fileName);


        // The listener is attached only after loadFile has filled the items, so loading cannot
        // trigger it. Both loading paths therefore call dropdowns1Changed themselves.
        items[0].addListiner(dropdowns1Changed);

        // Pop-up entry 0 is the unit toggle and entry 1 is the decimal-places field. Each is
        // seeded from SettingParas before its listener is added, so seeding never reaches the
        // handlers or their success alerts.
        popItems = PopContainerFactory.createPopItems("Xmls/" + currentName);

        popItems[0].setElement(SettingParas.isShowUnit);
        popItems[0].addListiner(settingsToggles1Changed);
        popItems[1].setElement(SettingParas.Decimal+"");
        popItems[1].addListiner(settingsInputEnded);
    }


    #region 接口实现区—返回按钮
    public void returnBtnClicked()
    {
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

    #region 接口实现区-帮助按钮

    public void setInstructElements()
    {
    }


    #endregion

    #region 接口实现区—计算按钮
    /// <summary>
    /// A fresh calculator is built on each press, so no earlier inputs carry over; only the
    /// computeClass reference is replaced.
    /// </summary>
    public void calculateBtnClicked()
    {
        String outputStr = string.Empty;

        SlurryWallDepth2 depthClass = new SlurryWallDepth2();

        bool isntError = true;
        // The dropdown index is cast straight to the enum, so the option order in the layout must
        // match the order of CalculationType.
        depthClass.type =(SlurryWallDepth2.CalculationType) items[0].selectedIndex;
        // All four conversions share one flag by ref, and it is checked once afterwards, so
        // several bad fields still raise a single alert.
        depthClass.angle1 = items[1].value.invertStrToDouble(ref isntError);
        depthClass.angle2 = items[2].value.invertStrToDouble(ref isntError);
        depthClass.density1 = items[3].value.invertStrToDouble(ref isntError);
        depthClass.density2 = items[4].value.invertStrToDouble(ref isntError);
        if (!isntError) { new AlertContainer("有数据格式错误\n自动处理为正常值", true); }


        // Kept so that extendBtnClicked can ask this same run for its full output.
        computeClass = depthClass;
        computeClass.calculation();
        outputStr = computeClass.simpleResultOutput().invertListStrsToStr();


        // Clearing the label first makes the DOTween DOText tween type the result in from empty
        // over one second, rather than morphing it from the previous text.
        resultLb.text = string.Empty;
        resultLb.DOText(outputStr, 1f);
    }
    #endregion

    #region 接口实现区--扩展按钮
    /// <summary>
    /// UI objects are looked up by path on each call. The branch taken depends on mode, and mode is
    /// flipped before the views are swapped.
    /// </summary>
    public void extendBtnClicked()
    {
        Transform containerParent = GameObject.Find("Canvas/MainContainer").transform;
        InputField bigOutputText = containerParent.Find("ScrollRect2/Content/Input").GetComponent<InputField>();
        GameObject smallScrollRect = containerParent.Find("ScrollRect").gameObject;
        GameObject bigScrollRect = containerParent.Find("ScrollRect2").gameObject;

        GameObject calculateBtn = containerParent.Find("CalculateBtn").gameObject;
        Image extendBtnImage = containerParent.Find("BottomContainer/Button/Image").GetComponent<Image>();

        if (mode == SceneMode.InputData)
        {
            mode = SceneMode.BigResultOutput;

            smallScrollRect.SetActive(false);
            bigScrollRect.SetActive(true);
            bigOutputText.gameObject.SetActive(true);

            extendBtnImage.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ShrinkBtnImage");

            // This call must come first, because it replaces computeClass with a calculator run on
            // the current inputs that resultOutput then reads.
            calculateBtnClicked();
            bigOutputText.text = computeClass.resultOutput().invertListStrsToStr();
        }
        else
        {
            mode = SceneMode.InputData;


            smallScrollRect.SetActive(true);
            bigScrollRect.SetActive(false);
            bigOutputText.gameObject.SetActive(false);

            extendBtnImage.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ExtendBtnImage");

            // Recalculates so that the bottom label matches the current inputs after the large
            // view closes.
            calculateBtnClicked();
        }
    }

    #endregion


    /// <summary>
    /// Items 3 and 4 are shown only when the WithSlurry type is selected; any other index hides
    /// both. Loading also calls this directly.
    /// </summary>
    void dropdowns1Changed(int value)
    {
        if (value == (int)SlurryWallDepth2.CalculationType.WithSlurry)
        {
            items[3].setAvtive(true);
            items[4].setAvtive(true);
        }
        else
        {
            items[3].setAvtive(false);
            items[4].setAvtive(false);
        }
    }

    /// <summary>
    /// Stores the choice in the shared SettingParas, then shows or hides the unit label on each
    /// item in this scene.
    /// </summary>
    void settingsToggles1Changed(bool value)
    {
        SettingParas.isShowUnit = value;
        foreach (var item in items)
        {
            item.setUnitLbActive(value);
        }
        new AlertContainer("参数设置成功", false);
    }
    /// <summary>
    /// Text that fails TryParse is ignored silently. The accepted range is 0 to 10 inclusive: 12
    /// raises an alert and resets the field to the current SettingParas.Decimal, while 3 is stored.
    /// </summary>
    void settingsInputEnded(string valueStr)
    {
        int value = 0;
        if (int.TryParse(valueStr, out value))
        {
            if (value < 0 || value > 10)
            {
                new AlertContainer("小数位限制在0~10", true);
                popItems[1].setElement(string.Empty + SettingParas.Decimal);
            }
            else
            {
                SettingParas.Decimal = value;
                new AlertContainer("参数设置成功", false);
            }
        }
    }

    #region 保存读取




    public void saveFile(string fileName)
    {
        XmlDocument xmlSave = new XmlDocument();

        string timeData = DateTime.Now.ToFileTime().ToString();
        Debug.Log(Application.persistentDataPath);

        string xmlPath = Application.persistentDataPath + "//" + currentName + "." + timeData + ".xml";

        XmlElement root = xmlSave.CreateElement("SaveFile");
        root.SetAttribute("FileName", fileName);
        root.SetAttribute("Type", currentName);
        root.SetAttribute("TypeStr", m_typeStr);
        root.SetAttribute("SpriteStr", m_spriteStr);
        root.SetAttribute("Date", timeData);
        xmlSave.AppendChild(root);


        // Items are written in array order because loadFile restores them purely by position.
        foreach (var item in items)
        {
            XmlElement childNode = xmlSave.CreateElement("Item");

            root.AppendChild(item.saveXmlElement(childNode));
        }

        xmlSave.Save(xmlPath);
        new AlertContainer("文件保存成功", false);
    }

    /// <summary>
    /// An empty name loads the calculator defaults. Otherwise the name is appended to
    /// persistentDataPath with no separator added, so it must carry its own leading one.
    /// </summary>
    public void loadFile(string fileName)
    {
        if (fileName == string.Empty)
        {
            loadGameItemsInAlgorithm();
        }
        else
        {
            XmlDocument xmlLoad = new XmlDocument();
            // With a null resolver, the document resolves no external references while parsing.
            xmlLoad.XmlResolver = null;


            string loadPath = Application.persistentDataPath + fileName;

            xmlLoad.Load(loadPath);

            XmlNodeList xmlList = xmlLoad.SelectSingleNode("SaveFile").ChildNodes;

            // Child i restores items[i], so the file's Item elements must follow this scene's item
            // order, and the loop count comes from the file.
            for (int i = 0, count = xmlList.Count; i < count; i++)
            {
                items[i].loadXmlNode(xmlList[i]);
            }
            // Applies the loaded dropdown index to the visibility of items 3 and 4, because no
            // listener is attached yet when Start reaches this.
            dropdowns1Changed(items[0].selectedIndex);

            new AlertContainer("文件已加载成功", false);
        }
    }

    /// <summary>
    /// The defaults come from a freshly constructed SlurryWallDepth2. The local variable shadows
    /// the computeClass field, which stays untouched.
    /// </summary>
    void loadGameItemsInAlgorithm()
    {
        SlurryWallDepth2 computeClass = new SlurryWallDepth2();

        // The index and the shown text are set separately and must describe the same option.
        // Visibility is then applied directly, because no listener exists yet.
        items[0].selectedIndex = 1;
        items[0].value = "槽内充满泥浆";
        dropdowns1Changed(1);
        items[1].value = computeClass.angle1 + "";
        items[2].value = computeClass.angle2 + "";
        items[3].value = computeClass.density1 + "";
        items[4].value = computeClass.density2 + "";
    }

    #endregion



}
