/*
 * Drives the pile-driving impact stress scene. Start builds the input rows from the "Xmls/222"
 * definition and fills them from a saved file or from PeeningStressForPP defaults, then hooks up
 * the hammer-type dropdown and the two settings controls. calculateBtnClicked copies rows 0 to 12
 * into a new PeeningStressForPP, runs it, animates the short result into the bottom label and
 * keeps the instance in computeClass. extendBtnClicked flips mode between InputData and
 * BigResultOutput, swapping the two scroll views and recomputing on each flip. returnBtnClicked
 * either leaves for MainScene or undoes that flip, and saveFile and loadFile round-trip the rows
 * as ordered Item elements under a SaveFile root.
 */
using System;
using System.IO;
using System.Xml;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;
using DG.Tweening;

using Algorithm;
using InterfaceClass;

/// <summary>
/// 打桩冲击选应力(打桩计入跟打入度与桩身静载应力控制)GameManager
/// </summary>
public class GameManager222 : MonoBehaviour, IReturnCtrl, IHelpCtrl, ISetCtrl, ISaveCtrl, ICalculateCtrl, IExtendCtrl
{
    // GameItems对象引用数组
    GameItem[] items;

    // PopContainerItems对象引用数组
    PopContainerItem[] popItems; 

    // 结果_负责显示锤击应力
    Text resultLb;

    // 当前游戏名称
    string currentName ;

    // 用于类型识别自行初始化
    private XmlNode node
    {
        // Reads and writes the static GameManagerHelper.node, so this property shares one node
        // with anything else that uses that helper instead of holding per-instance state.
        get
        {
            return GameManagerHelper.node;
        }
        set
        {
            GameManagerHelper.node = value;
        }
    }
    /// <summary>
    /// Goes through node, so it depends on GameManagerHelper.node having been set first.
    /// </summary>
    private XmlAttributeCollection attributrs
    {
        get { return node.Attributes; }
    }

    string m_typeStr;
    string m_spriteStr;

    // 运行模式
    SceneMode m_mode;

    #region 属性访问器实现
    /// <summary>
    /// Written into the TypeStr attribute of every save; nothing in this class assigns it, so it
    /// holds whatever an outside caller set beforehand.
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

    /// <summary>
    /// 通过对象识别的文件名
    /// </summary>
    public string spriteStr
    {
        // Saved as the SpriteStr attribute next to typeStr.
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
    /// Decides which branch returnBtnClicked and extendBtnClicked take; extendBtnClicked is the
    /// only code here that changes it.
    /// </summary>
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
    #endregion

    /// <summary>
    /// 给对应的字段赋值算法类名，1.查看计算结果，2.跟桩身静载应力对比，决定打桩是否安全，
    /// 3.当超过应力时，为防止桩身被破坏，应当调整b类型为用户自定义，进行其值输出计算。		
    /// </summary>
    BasicClass computeClass;


    void Start()
	{
        // 友盟测试
        Umeng.Analytics.Event("打桩冲击应力");

        // Also names the layout definition "Xmls/222", fills the Type attribute of saves, and is
        // handed to MainManager.nodeID when returning.
        currentName = "222";
		
		GameObject mainContainer = GameObject.Find ("Canvas/MainContainer");

        // 获取"BottomContainer/Label1"文本的引用
        resultLb = mainContainer.transform.Find(
               "BottomContainer" + "/" + "Label1")
               .GetComponent<Text>();

       
        // Rows are addressed by fixed index from here on, so the row order in the definition must
        // match the indexes used in calculateBtnClicked, loadGameItemsInAlgorithm and
        // dropdowns1Changed.
        items = GameSceneFactory.createGameScene ("Xmls/" + currentName);
		// Rich-text size tags draw the subscript letter smaller, e.g. "A<size=60>H</size>" shows A
		// followed by a small H.
		items [0].setElementsWhenSpecial ("A<size=60>H</size>");
		items [1].setElementsWhenSpecial ("A<size=60>C</size>");
		items [2].setElementsWhenSpecial ("A<size=60>P</size>");
		items [3].setElementsWhenSpecial ("E<size=60>H</size>");
		items [4].setElementsWhenSpecial ("E<size=60>C</size>");
		items [5].setElementsWhenSpecial ("E<size=60>P</size>");
		items [6].setElementsWhenSpecial ("γ<size=60>H</size>");
		items [7].setElementsWhenSpecial ("γ<size=60>C</size>");
		items [8].setElementsWhenSpecial ("γ<size=60>P</size>");
		items [6].setElementSpecialSize ();
		items [7].setElementSpecialSize ();
		items [8].setElementSpecialSize ();
		// Loads before items[10] gets its listener, so loading calls dropdowns1Changed by
		// hand to set visibility.
		loadFile (SettingParas.fileName);
		items[10].addListiner (dropdowns1Changed);

		// 创建popContainerItems
		popItems = PopContainerFactory.createPopItems ("Xmls/" + currentName);
		// 放入popItems属性，需要区别于popContainerItems，不然会导致editor的面板不同步
		popItems [0].setElement (SettingParas.isShowUnit);
		// Index 0 is the unit-label toggle and index 1 the decimal-places field; each is first set
		// from SettingParas so the panel opens showing the current settings.
		popItems [0].addListiner (settingsToggles1Changed);
		popItems [1].setElement (SettingParas.Decimal + string.Empty);
		popItems [1].addListiner (settingsInputEnded);



	}

    #region 接口实现_IReturnCtrl
    /// <summary>
    /// 返回按钮触发的事件，实现IReturnCtrl接口
    /// </summary>
    public void returnBtnClicked()
    {
        // In input mode the back button leaves the scene; in result mode it only collapses the
        // result view.
        if (mode == SceneMode.InputData)
        {
            // 向SceneMode.InputData类型存储当前的场景名称
            MainManager.nodeID = currentName;
            SceneManager.LoadScene("MainScene");
        }
        else
        {
            extendBtnClicked();
        }
    }
    #endregion

    #region 接口实现_IHelpCtrl
    /// <summary>
    /// 设置GameManager实例帮助类字段引用
    /// </summary>
    public void setInstructElements()
    {

	}
	#endregion

	#region 接口实现_ICalculateCtrl
	/// <summary>
	/// 计算按钮是否触发的事件，实现ICalculateCtrl接口
	/// </summary>
	public void calculateBtnClicked()
    {
        string tempStr = string.Empty;    // 临时变量

		// 1.获取items值
		PeeningStressForPP computeClass = new PeeningStressForPP();


		// Passed by ref to every conversion, so a single alert after all rows are read covers any
		// malformed field.
		bool doesntHasError = true;


		 // 为computeClass对象注入参数值
		computeClass.AH = items[0].value.invertStrToDouble(ref doesntHasError);
		computeClass.AC = items[1].value.invertStrToDouble(ref doesntHasError);
        computeClass.A = items[2].value.invertStrToDouble(ref doesntHasError);
        computeClass.EH = items[3].value.invertStrToDouble(ref doesntHasError);
        computeClass.EC = items[4].value.invertStrToDouble(ref doesntHasError);
        computeClass.E = items[5].value.invertStrToDouble(ref doesntHasError);
        computeClass.densityH = items[6].value.invertStrToDouble(ref doesntHasError);
        computeClass.densityC = items[7].value.invertStrToDouble(ref doesntHasError);
        computeClass.densityP = items[8].value.invertStrToDouble(ref doesntHasError);
        computeClass.H = items[9].value.invertStrToDouble(ref doesntHasError);
        // The dropdown index is cast straight to the enum, so the dropdown options must be listed
        // in the enum's order.
        computeClass.peeningType =(PeeningStressForPP.PeeningType)items[10].selectedIndex;
		// a and e are read only for the user-defined hammer type; for other types the instance
		// keeps its own defaults.
		if (computeClass.peeningType == PeeningStressForPP.PeeningType.UserDefine){
		computeClass.a = items[11].value.invertStrToDouble(ref doesntHasError);
		computeClass.e = items[12].value.invertStrToDouble(ref doesntHasError);		
		}

		// The calculation still runs after the alert, using whatever values the conversions
		// produced.
		if (!doesntHasError)
		{
			new AlertContainer ("有数据格式错误\n自动处理为正常值", true);
		}

		// Stored in the field so extendBtnClicked can ask the same instance for the full
		// resultOutput right after calling this method.
		this.computeClass = computeClass;

		// 3.实现计算
		this.computeClass.calculation();

		// 4.获取计算结果并保存至Label
		tempStr = this.computeClass.simpleResultOutput().invertListStrsToStr();
        // Cleared first so the one-second DOText tween types the new result in from empty rather
        // than morphing from the old text.
        resultLb.text = string.Empty;   // 设为空
        resultLb.DOText(tempStr, 1);
    } 
    #endregion

    #region 接口实现_IExtendCtrl
    /// <summary>
    /// 扩展按钮触发的事件，实现IExtendCtrl接口
    /// </summary>
    public void extendBtnClicked()
    {
        // 场景主容器引用
        Transform MainContainer = GameObject.Find("Canvas/MainContainer").transform;

		// 得到"ScrollRect2/Content/Input"文本输入框的引用
		InputField input = MainContainer.Find ("ScrollRect2" + "/" + 
			"Content" + "/" + "Input").
			GetComponent<InputField> ();

        // 得到"ScrollRect"对象引用
        GameObject scrollRect = MainContainer.Find("ScrollRect").gameObject;

		// 得到"ScrollRect2"对象引用
		GameObject scrollRect2 = MainContainer.Find ("ScrollRect2").gameObject;

        // 得到"CalculateBtn"按钮对象的引用
		GameObject calculateBtn = MainContainer.Find ("CalculateBtn").gameObject;
     
		// 得到"BottomContainer/Button/Image"图像的引用
		Image image = MainContainer.Find("BottomContainer" + "/" + 
			"Button" + "/" + "Image").
			GetComponent<Image>();
        

        // 跳转
        if (mode == SceneMode.InputData)
        {
			// 从输入跳转到结果输出
            mode = SceneMode.BigResultOutput;

            // Entering the result view hides the input list, shows the second scroll view with its
            // text box, and switches the button icon to the shrink image.
            scrollRect.SetActive(false);
			scrollRect2.SetActive (true);

			input.gameObject.SetActive (true);
            image.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ShrinkBtnImage");

            // Recomputes from the current inputs so the full output below matches them;
            // computeClass is set here only because this call comes first.
            this.calculateBtnClicked();
			input.text = this.computeClass.resultOutput().invertListStrsToStr();

		}
        else
        {
			// 从结果输出跳转到输入
			mode = SceneMode.InputData;

            // Back to the input view; recalculating also refreshes the short result label.
            scrollRect.SetActive(true);
			scrollRect2.SetActive (false);

			input.gameObject.SetActive (false);
			image.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ExtendBtnImage");

            this.calculateBtnClicked();
        }

    }
    #endregion

    #region GameScene面板控制函数实现
	/// <summary>
	/// 桩锤类型下拉框修改函数。选中项为2时，显示items[11]与items[12]对应的参数，其余隐藏。
	/// </summary>
	/// <param name="value">Value.</param>
	void dropdowns1Changed(int value){
		// Rows 11 and 12 (a and e) appear only for the user-defined hammer type, the same
		// condition under which calculateBtnClicked reads them.
		if (value == (int)PeeningStressForPP.PeeningType.UserDefine) {
			items [11].setAvtive (true);
			items [12].setAvtive (true);
		} else {
			items [11].setAvtive (false);
			items [12].setAvtive (false);
		}
	}
	#endregion



	#region PopContainerItem面板控制函数实现
	void settingsToggles1Changed(bool value){
		SettingParas.isShowUnit = value;
		// Applies the toggle to every row at once and stores it in the static SettingParas.
		foreach (GameItem item in items) {
			item.setUnitLbActive (value);
		}
		// 弹出消息框提示设置修改成功
		new AlertContainer ("参数设置成功", false);
	}

	/// <summary>
	/// 单位输入类型面板输入完成时修改小数位数类型
	/// </summary>
	/// <param name="valueStr">Value string.</param>
	void settingsInputEnded(string valueStr){
		int result=0;
		// Non-numeric text fails TryParse and is ignored silently; a number outside 0 to 10, e.g.
		// 12, raises an alert and resets the field to the stored SettingParas.Decimal.
		if (int.TryParse (valueStr, out result)) {
			if (result >= 0 && result <= 10) {
				SettingParas.Decimal = result;
				// 弹出消息框提示设置修改成功
				new AlertContainer ("参数设置成功", false);
			} else {
				new AlertContainer ("小数位限制在0~10", true);
				popItems [1].setElement (string.Empty + SettingParas.Decimal);
			}
		}
	}
	#endregion



	#region 接口实现_ISaveCtrl
	/// <summary>
	/// 保存文件时触发的函数，实现ISaveCtrl接口
	/// </summary>
	public void saveFile(string fileName)
	{
		// 创建一个XML的文档
		XmlDocument xmlDoc = new XmlDocument();
		//创建一个根节点(一级)
		XmlElement root = xmlDoc.CreateElement("SaveFile");
		// 创建时间
		string createTimeStr = ((DateTime.Now)
			.ToFileTime()).ToString();
		// The disk name is built from the scene id and the current time as a FileTime tick count,
		// e.g. "222.<ticks>.xml" under persistentDataPath, so successive saves get distinct names;
		// the user-chosen fileName is kept only as an attribute.
		Debug.Log(Application.persistentDataPath);
		// 构造文件完整路径
		string savePath = Application.persistentDataPath + "//" + this.currentName + "." + createTimeStr + ".xml";

		// 为属性赋值为文件名称
		root.SetAttribute("FileName", fileName);
		// Type records the scene id next to the display name, the date and the two strings set
		// from outside.
		root.SetAttribute ("Type", currentName);
		root.SetAttribute ("TypeStr",typeStr);
		root.SetAttribute ("SpriteStr",spriteStr);
		root.SetAttribute ("Date", createTimeStr);

		// 为文档添加根节点
		xmlDoc.AppendChild(root);

		// 创建二级节点
		foreach (var item in items)
		{
			// 创建节点
			XmlElement node = xmlDoc.CreateElement("Item");
			// 为当前文档赋值属性
			root.AppendChild(item.saveXmlElement(node));
		}


		// 保存至本机
		xmlDoc.Save(savePath);

		// 保存成功创建提示
		new AlertContainer ("文件保存成功", false);
	}
	#endregion

	#region 接口实现_ILoadCtrl
	/// <summary>
	/// 根据文件名加载文件到面板，实现ILoadCtrl接口
	/// </summary>
	/// <param name="fileName">File name.</param>
	public void loadFile(string fileName)
	{
		// 如果文件名为空字符，直接加载PeeningStressForPP算法类对应值
		if (fileName == string.Empty) {
			// An empty name means a fresh start, so the rows get PeeningStressForPP's default
			// values instead of a file's contents.
			loadGameItemsInAlgorithm ();
		} else {
			// fileName is appended directly to persistentDataPath, so it has to carry its own
			// leading separator.
			XmlDocument xmlDoc = new XmlDocument ();
			// With no resolver, loading does not fetch DTDs or other external resources that the
			// file refers to.
			xmlDoc.XmlResolver = null;
			// 提取文件完整路径
			string savePath = Application.persistentDataPath + fileName;
			// 加载并提取文档根节点
			xmlDoc.Load (savePath);
			// Expects a SaveFile root; its children are read by position, not by name.
			XmlNodeList rootNodeList = xmlDoc.SelectSingleNode ("SaveFile").ChildNodes;

			// 文档节点个数，应该为字段个数，items.Length.Count
			int rootNodeListCount = rootNodeList.Count;

			// 从根节点开始读入对应值
			for (int i = 0; i < rootNodeListCount; i++) {
				// The i-th Item goes into items[i], matching the array order saveFile writes, so
				// the file must come from this same scene layout.
				items [i].loadXmlNode(rootNodeList [i]);
			}
			// Sets the visibility of rows 11 and 12 from the loaded hammer type, because loading
			// the dropdown value does not do it on its own.
			dropdowns1Changed (items [10].selectedIndex);

			// 弹出加载成功提示
			new AlertContainer ("文件已加载成功", false);
		} 
	}

	void loadGameItemsInAlgorithm(){
	
		// A fresh instance supplies the defaults, so changing the algorithm's initial values
		// changes what a new scene shows.
		PeeningStressForPP computeClass = new PeeningStressForPP ();

		items [0].value = computeClass.AH + string.Empty;
		items [1].value = computeClass.AC + string.Empty;
		items [2].value = computeClass.A + string.Empty;
		items [3].value = computeClass.EH + string.Empty;
		items [4].value = computeClass.EC + string.Empty;
		items [5].value = computeClass.E + string.Empty;
		items [6].value = computeClass.densityH + string.Empty;
		items [7].value = computeClass.densityC + string.Empty;
		items [8].value = computeClass.densityP + string.Empty;
		items [9].value = computeClass.H + string.Empty;
		// Index and display text are set together so the shown label agrees with the selected
		// index.
		items [10].selectedIndex = 0;
		items [10].value = "自由落锤";
		dropdowns1Changed (0);

		// a and e are filled even if dropdowns1Changed(0) has just hidden them, so picking the
		// user-defined type later shows defaults rather than blanks.
		items [11].value = computeClass.a + string.Empty;
		items [12].value = computeClass.e + string.Empty;
	
	
	
	}

	#endregion
}
