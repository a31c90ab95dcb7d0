/*
 * Runs a three-input calculator scene around SlurryWallDepth3. Start builds the items and the
 * settings pop-up from the "Xmls/233" layout, fills the items from a saved file or from the
 * calculator's defaults, then wires the settings listeners. Calculating copies angle, density1 and
 * density2 from items 0 to 2 into a fresh calculator, keeps it in computeClass and types its short
 * result into the bottom label. The extend button switches mode between the inputs and a large
 * result view, recalculating on each switch, and return either goes to the main scene or first
 * collapses that view. Saved files hold one Item per input in array order, read back by position.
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

public class GameManager233 : MonoBehaviour, IReturnCtrl, IHelpCtrl, ISetCtrl, ISaveCtrl, ICalculateCtrl, IExtendCtrl
{
    /// <summary>
    /// Input rows in the layout's order: item 0 is the angle, and items 1 and 2 are the two
    /// densities.
    /// </summary>
    GameItem[] items;
    PopContainerItem[] popItems;
    Text resultLb;
    /// <summary>
    /// Stays null until calculateBtnClicked first runs; extendBtnClicked relies on it being
    /// refreshed just before it reads the full output.
    /// </summary>
    BasicClass computeClass;


    //此场景的名字字符串
    String currentName;

    #region 属性
    //场景的类型
    private string m_typeStr;
    public string typeStr { set { m_typeStr = value; } get { return m_typeStr; } }
    //用于场景链接的图片字符串
    private string m_spriteStr;
    public string spriteStr { set { m_spriteStr = value; } get { return m_spriteStr; } }

    private SceneMode m_mode;
    /// <summary>
    /// InputData means the inputs are shown; any other value tells return and extend to collapse
    /// the large result view.
    /// </summary>
    public SceneMode mode { set { m_mode = value; } get { return m_mode; } }

    //链接是否是通过结点

    private XmlNode node { get { return GameManagerHelper.node; } set { GameManagerHelper.node = value; } }
    //结点的属性
    private XmlAttributeCollection attributrs { get { return node.Attributes; } }
    #endregion

    void Start()
    {
        Umeng.Analytics.Event("泥浆护壁临界深度");

        // Used for the layout path, the save file name and Type attribute, and the node ID passed
        // back to the main scene.
        currentName = "233";
        Transform containerParent = GameObject.Find("Canvas/MainContainer").transform;
        resultLb = containerParent.Find("BottomContainer/Label1").GetComponent<Text>();

        items = GameSceneFactory.createGameScene("Xmls/" + currentName);

        // Item 2 gets a rich-text label with a size tag on its trailing 1, and items 1 and 2 get
        // the special element size.
        items[2].setElementsWhenSpecial("γ'<size=60>1</size>");
        items[1].setElementSpecialSize();
        items[2].setElementSpecialSize();


        //有本地文件则加载本地文件
        loadFile(SettingParas.fileName);


        // Entry 0 toggles unit labels and entry 1 sets decimal places. Both are seeded before
        // their listeners are added, so seeding raises no success alert.
        popItems = PopContainerFactory.createPopItems("Xmls/" + currentName);

        popItems[0].setElement(SettingParas.isShowUnit);
        popItems[0].addListiner(settingsToggles1Changed);
        popItems[1].setElement(SettingParas.Decimal + "");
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
    /// Builds a new calculator on each press from the current item texts, so earlier runs leave
    /// nothing behind except the replaced computeClass.
    /// </summary>
    public void calculateBtnClicked()
    {
        String outputStr = string.Empty;

        SlurryWallDepth3 depthClass = new SlurryWallDepth3();

        bool isntError = true;
        // The three conversions share one flag by ref, and it is checked once, so any number of
        // malformed fields produce one alert.
        depthClass.angle = items[0].value.invertStrToDouble(ref isntError);
        depthClass.density1 = items[1].value.invertStrToDouble(ref isntError);
        depthClass.density2 = items[2].value.invertStrToDouble(ref isntError);
        if (!isntError) { new AlertContainer("有数据格式错误\n自动处理为正常值", true); }


        // Stored so that the extend view can read resultOutput from this exact run.
        computeClass = depthClass;
        computeClass.calculation();
        outputStr = computeClass.simpleResultOutput().invertListStrsToStr();


        // Emptying the label first lets the one-second DOText tween type the new result from
        // scratch.
        resultLb.text = string.Empty;
        resultLb.DOText(outputStr, 1f);
    }
    #endregion

    #region 接口实现区--扩展按钮
    /// <summary>
    /// Flips mode first, then swaps the small and large scroll views and the button sprite to
    /// match.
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

            // Must run before resultOutput is read, since it refreshes computeClass from the
            // current inputs.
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

            // Refreshes the bottom label for the current inputs once the large view is hidden.
            calculateBtnClicked();
        }
    }

    #endregion



    /// <summary>
    /// Writes the shared unit setting, then applies it to each item in this scene.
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
    /// Non-integer text is ignored without an alert. Values outside 0 to 10, such as -1, raise an
    /// alert and restore the field to the stored value, while 0 to 10 is saved.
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

        // The file time feeds both the file name and the Date attribute, so each save lands in its
        // own file; fileName is kept only as an attribute.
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


        // Items are saved in array order, which loadFile depends on to restore them by index.
        foreach (var item in items)
        {
            XmlElement childNode = xmlSave.CreateElement("Item");

            root.AppendChild(item.saveXmlElement(childNode));
        }

        xmlSave.Save(xmlPath);
        new AlertContainer("文件保存成功", false);
    }

    /// <summary>
    /// An empty name falls back to the calculator defaults. Any other name is appended directly to
    /// persistentDataPath, so it must supply its own leading separator.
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
            // Clearing the resolver means parsing fetches no external references.
            xmlLoad.XmlResolver = null;


            string loadPath = Application.persistentDataPath + fileName;

            xmlLoad.Load(loadPath);

            XmlNodeList xmlList = xmlLoad.SelectSingleNode("SaveFile").ChildNodes;

            // The file's i-th child restores items[i], so saved element order must match this
            // scene's items.
            for (int i = 0, count = xmlList.Count; i < count; i++)
            {
                items[i].loadXmlNode(xmlList[i]);
            }

            new AlertContainer("文件已加载成功", false);
        }
    }

    /// <summary>
    /// The defaults live in SlurryWallDepth3's constructor state. The local variable shadows the
    /// computeClass field, leaving it unchanged.
    /// </summary>
    void loadGameItemsInAlgorithm()
    {
        SlurryWallDepth3 computeClass = new SlurryWallDepth3();

        items[0].value = computeClass.angle.ToString();
        items[1].value = computeClass.density1.ToString();
        items[2].value = computeClass.density2.ToString();
    }

    #endregion



}
