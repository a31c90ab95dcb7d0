/*
 * Runs the DiameterForTWS calculator screen, built from the resource "Xmls/121". Row 0 holds Q,
 * and row 1 is a dropdown whose index is cast straight to DiameterForTWS.WaterType. Row 2 holds v,
 * which is shown and read only for UserDefine. Each calculation copies the rows into a fresh
 * DiameterForTWS and animates its short output into the bottom label. mode switches to
 * BigResultOutput to show the full output, and back again.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using DG.Tweening;
using InterfaceClass;
using Algorithm;
using System.Xml;

public class GameManager121 : MonoBehaviour, IReturnCtrl, IHelpCtrl, ISetCtrl, ISaveCtrl, ICalculateCtrl, IExtendCtrl
{
    private GameItem[] items;
    private PopContainerItem[] popItems;
    private Text resultLb;

    private string currentName;

    private string m_typeStr;
    private string m_spriteStr;
    private SceneMode m_mode;
    //定义计算算法类对象
    private BasicClass computeClass;

    private XmlNode node
    {
        get { return GameManagerHelper.node; }
        set { GameManagerHelper.node = value; }
    }

    private XmlAttributeCollection attributrs
    {
        get { return node.Attributes; }
    }

    public string typeStr
    {
        get { return m_typeStr; }
        set { m_typeStr = value; }
    }
    public string spriteStr
    {
        get { return m_spriteStr; }
        set { m_spriteStr = value; }
    }

    public SceneMode mode
    {
        get { return m_mode; }
        set { m_mode = value; }
    }
    private void Start()
    {
        Umeng.Analytics.Event("供水管径计算");
        // Set to "121" in Start; it forms the XML resource path, the save-file prefix and Type
        // attribute, and is handed to MainManager.nodeID on return.
        currentName = "121";

        Transform maincontainer = GameObject.Find("Canvas/MainContainer").transform;
        resultLb = maincontainer.Find("BottomContainer/Label1").GetComponent<Text>();

        // Rows must exist before loadFile, since both of its branches write into them.
        items = GameSceneFactory.createGameScene("Xmls/" + currentName);

        loadFile(SettingParas.fileName);

        //题外单位选项格外处理
        items[1].addListiner((value) => dropdowns1Changed(value));
        popItems = PopContainerFactory.createPopItems("Xmls/" + currentName);
        popItems[0].setElement(SettingParas.isShowUnit);
        popItems[0].addListiner((value) => settingsToggles1Changed(value));
        popItems[1].setElement(SettingParas.Decimal + string.Empty);
        popItems[1].addListiner((value) => settingsInputEnded(value));
    }
    public void returnBtnClicked()
    {
        if (mode == SceneMode.InputData)
        {
            MainManager.nodeID = currentName;
            SceneManager.LoadScene("MainScene");
        }
        else
        {
            // 收缩窗口
            extendBtnClicked();
        }
    }
    public void setInstructElements()
    {
    }
    /// <summary>
    /// A new DiameterForTWS is made per click; isDone can only be cleared by Q or, for UserDefine,
    /// by v, and it triggers the alert without stopping the calculation.
    /// </summary>
    public void calculateBtnClicked()
    {
        string resultStr = string.Empty;
        DiameterForTWS diameterForTWS = new DiameterForTWS();
        bool isDone = true;//如果出现过一次错误值isDone将持续为false

        diameterForTWS.Q = StaticFunctions.invertStrToDouble(items[0].value, ref isDone);
        // The cast relies on the dropdown options being in the same order as the WaterType values.
        diameterForTWS.waterType = (DiameterForTWS.WaterType)items[1].selectedIndex;
        // Testing the name picks the same case as the integer test in dropdowns1Changed, so v is
        // read exactly when its row is shown.
        if (diameterForTWS.waterType.ToString() == "UserDefine")
        {
            diameterForTWS.v = StaticFunctions.invertStrToDouble(items[2].value, ref isDone);
        }
        if (!isDone)
        {
            AlertContainer alertObj = new AlertContainer("有数据格式错误\n自动处理为正常值", true);
        }

        computeClass = diameterForTWS;
        computeClass.calculation();//计算结果
        resultStr = StaticFunctions.invertListStrsToStr(computeClass.simpleResultOutput());
        resultLb.text = string.Empty;
        resultLb.DOText(resultStr, 1);
    }

    public void extendBtnClicked()
    {
        Transform maincontainer = GameObject.Find("Canvas/MainContainer").transform;
        InputField inputField = maincontainer.Find("ScrollRect2/Content/Input").GetComponent<InputField>();

        GameObject inputContainer = maincontainer.Find("ScrollRect").gameObject;
        GameObject display = maincontainer.Find("ScrollRect2").gameObject;
        GameObject calculateBtn = maincontainer.Find("CalculateBtn").gameObject;
        Image image = maincontainer.Find("BottomContainer/Button/Image").GetComponent<Image>();
        // 伸缩
        if (mode == SceneMode.InputData)
        {
            // calculateBtnClicked must run before computeClass is read below, so the full output
            // matches the current inputs.
            mode = SceneMode.BigResultOutput;
            inputContainer.SetActive(false);
            display.SetActive(true);
            inputField.gameObject.SetActive(true);
            image.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ShrinkBtnImage");
            // 计算值
            calculateBtnClicked();
            inputField.text = StaticFunctions.invertListStrsToStr(computeClass.resultOutput());
        }
        else
        {
            mode = SceneMode.InputData;
            inputContainer.SetActive(true);
            display.SetActive(false);
            inputField.gameObject.SetActive(false);
            image.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ExtendBtnImage");
            calculateBtnClicked();
        }
    }
    private void dropdowns1Changed(int value)
    {
        // Only UserDefine shows the v row; every other water type hides it.
        if (value == (int)DiameterForTWS.WaterType.UserDefine)
        {
            items[2].setAvtive(true);
        }
        else
        {
            items[2].setAvtive(false);
        }
    }
    private void settingsToggles1Changed(bool value)
    {
        SettingParas.isShowUnit = value;
        foreach (var item in items)
        {
            item.setUnitLbActive(value);
        }
        AlertContainer alertObj = new AlertContainer("参数设置成功");
    }
    private void settingsInputEnded(string valueStr)
    {
        int temp = 0;
        if (int.TryParse(valueStr, out temp))
        {
            // Only whole numbers 0 through 10 are stored: "3" sets Decimal to 3, while "11" shows
            // the range alert and resets the field.
            if (temp >= 0 && temp <= 10)
            {
                SettingParas.Decimal = temp;
                AlertContainer alertObj = new AlertContainer("参数设置成功");
            }
            else
            {
                AlertContainer alertObj = new AlertContainer("小数位限制在0~10", true);
                popItems[1].setElement(string.Empty + SettingParas.Decimal);
            }
        }
    }
    public void saveFile(string fileName)
    {
        XmlDocument doc = new XmlDocument();
        string timeStr = System.DateTime.Now.ToFileTime().ToString();
        Debug.Log(Application.persistentDataPath);
        // The fileName argument is stored only as an attribute; the path itself comes from
        // currentName and the current tick count.
        string filePath = Application.persistentDataPath + "//" + currentName + "." + timeStr + ".xml";
        XmlElement xmlElement = doc.CreateElement("SaveFile");
        xmlElement.SetAttribute("FileName", fileName);
        xmlElement.SetAttribute("Type", currentName);
        xmlElement.SetAttribute("TypeStr", this.m_typeStr);
        xmlElement.SetAttribute("SpriteStr", this.m_spriteStr);
        xmlElement.SetAttribute("Date", timeStr);
        doc.AppendChild(xmlElement);
        foreach (var item in items)
        {
            XmlElement itemxml = doc.CreateElement("Item");
            xmlElement.AppendChild(item.saveXmlElement(itemxml));
        }
        doc.Save(filePath);
        AlertContainer alertObj = new AlertContainer("文件保存成功");
    }
    public void loadFile(string fileName)
    {
        if(fileName == string.Empty)
        {
            //为空表示算法要求新建初始根文件
            loadGameItemsInAlgorithm();
        }
        else
        {
            XmlDocument doc = new XmlDocument();
            string filePath = Application.persistentDataPath + fileName;
            doc.Load(filePath);
            // Child nodes are matched to rows by position, so the file must not hold more children
            // than there are rows.
            XmlNodeList xmlNodeList = doc.SelectSingleNode("SaveFile").ChildNodes;
            int itemsLevel = xmlNodeList.Count;
            for (int i = 0; i < itemsLevel; i++)
            {
                items[i].loadXmlNode(xmlNodeList[i]);
            }
            // Reapplies the v row's visibility from the loaded water type.
            dropdowns1Changed(items[1].selectedIndex);
            AlertContainer alertObj = new AlertContainer("文件已加载成功");
        }
    }
    private void loadGameItemsInAlgorithm()
    {
        // Only Q and v take defaults here; the dropdown index is left as built, and
        // dropdowns1Changed(0) hides the v row unless UserDefine has value 0.
        DiameterForTWS diameterForTWS = new DiameterForTWS();
        items[0].value = diameterForTWS.Q.ToString();
        items[2].value = diameterForTWS.v.ToString();
        dropdowns1Changed(0);
    }
}
