/*
 * Drives the pile penetration scene. Start builds rows from "Xmls/223" and fills them from a save
 * or from PenetrationForPP defaults, then hooks up the pile-type dropdown and the settings panel.
 * calculateBtnClicked reads rows 0 to 7 into a new PenetrationForPP, taking two of them as
 * dropdown indexes, runs it and types the short result into the bottom label. extendBtnClicked
 * switches between the input and full-result views and recalculates on each switch, while
 * returnBtnClicked either returns to MainScene or switches back. Saves store the rows as ordered
 * Item elements that loadFile reads back by position.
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
/// 打桩贯入度GameManager
/// </summary>
public class GameManager223 : MonoBehaviour, IReturnCtrl, IHelpCtrl, ISetCtrl, ISaveCtrl, ICalculateCtrl, IExtendCtrl
{
    // GameItems对象引用数组
    GameItem[] items;

	// PopContainerItems对象引用数组
	PopContainerItem[] popItems; 

    // 结果_负责显示结果
    Text resultLb;

    // 当前游戏名称
    string currentName;

    // 用于类型识别自行初始化
    private XmlNode node
    {
        // Proxies the static GameManagerHelper.node, so the node is shared rather than owned by
        // this instance.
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
        get { return node.Attributes; }
    }

    string m_typeStr;
    string m_spriteStr;

    // 运行模式
    SceneMode m_mode;
	#region 属性访问器实现
	/// <summary>
	/// Only written out as the TypeStr attribute in saveFile; it is set from outside this class.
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
	/// extendBtnClicked toggles this between InputData and BigResultOutput, and returnBtnClicked
	/// branches on it.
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
	/// 给对应的字段赋值算法类名，1.求桩贯入度,2.求桩捶击数。
	/// </summary>
	BasicClass computeClass;

    void Start ()
	{
        // 友盟测试
        Umeng.Analytics.Event("打桩贯入度");

		
		// Reused as the definition path suffix, as the saved Type attribute and file-name prefix,
		// and as MainManager.nodeID on return.
		currentName = "223";

        // mainContainers引用
        GameObject mainContainer = GameObject.Find ("Canvas/MainContainer");

        // 获取"BottomContainer/Label1"文本的引用
        resultLb = mainContainer.transform.Find(
               "BottomContainer" + "/" + "Label1")
               .GetComponent<Text>();

        // Row indexes used throughout (dropdowns at 5 and 6, the optional n at 7) follow the order
        // of rows in this definition.
        items = GameSceneFactory.createGameScene("Xmls/" + currentName);

		// Runs before items[6] gets its listener, so loading calls dropdowns2Changed
		// itself.
		loadFile (SettingParas.fileName);

		items [6].addListiner (dropdowns2Changed);

		// 创建popContainerItems
		popItems = PopContainerFactory.createPopItems ("Xmls/" + this.currentName);
		// The toggle and decimal field start from the stored SettingParas values before their
		// listeners are attached.
		popItems [0].setElement (SettingParas.isShowUnit);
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
		// 弹出判定当前场景的模式
		if (mode == SceneMode.InputData) {
			// 向SceneMode.InputData类型存储当前的场景名称
			MainManager.nodeID = currentName;
			SceneManager.LoadScene ("MainScene");

		} else {
			// Outside input mode the back button first collapses the result view instead of
			// leaving the scene.
			extendBtnClicked ();
		}
	}
    #endregion

    #region 接口实现_IHelpCtrl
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

		// 1.获取items值   PenetrationForPP
		PenetrationForPP computeClass = new PenetrationForPP();
		// One flag is shared by every conversion, so several bad fields still produce a single
		// alert.
		bool doesntHasError = true;

		computeClass.Q = items[0].value.invertStrToDouble(ref doesntHasError);
		computeClass.H = items[1].value.invertStrToDouble(ref doesntHasError);
		computeClass.q = items[2].value.invertStrToDouble(ref doesntHasError);
		computeClass.A = items[3].value.invertStrToDouble(ref doesntHasError);
		computeClass.P = items[4].value.invertStrToDouble(ref doesntHasError);
		// Both dropdowns map index to enum value by a direct cast, so the option order must follow
		// the enum order.
		computeClass.structureType = (PenetrationForPP.StructureType)items[5].selectedIndex;
		computeClass.pileType = (PenetrationForPP.PileType)items[6].selectedIndex;
		// n is read only for the user-defined pile type; otherwise PenetrationForPP keeps its own
		// value.
		if (computeClass.pileType == PenetrationForPP.PileType.UserDefine) {
			computeClass.n = items[7].value.invertStrToDouble(ref doesntHasError);
		}

		if (!doesntHasError)
		{
			new AlertContainer ("有数据格式错误\n自动处理为正常值", true);
		}

		// Kept in the field so extendBtnClicked can read resultOutput from this same computation.
		this.computeClass = computeClass;

		// 3.实现计算
		this.computeClass.calculation();

		// 4.获取计算结果并保存至Label
		tempStr = this.computeClass.simpleResultOutput().invertListStrsToStr();
		// Emptying the label first makes the one-second DOText tween type the whole result from
		// the start.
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
			"Content" + "/" + "Input").GetComponent<InputField> ();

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


		// 根据当前的场景模式改变场景模式，为SceneMode枚举型
		if (mode == SceneMode.InputData)
		{
			// 从输入跳转到结果输出
			mode = SceneMode.BigResultOutput;

			// Result view: the text box and second scroll view are shown, the input list is hidden
			// and the icon becomes the shrink image.
			input.gameObject.SetActive (true);

			scrollRect.SetActive(false);
			scrollRect2.SetActive (true);

			image.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ShrinkBtnImage");

			// 此处，计算每次都会refresh一次
			this.calculateBtnClicked();
			// Reads the full output from the instance that the call above has just computed.
			input.text = this.computeClass.resultOutput().invertListStrsToStr();
		}
		else
		{
			// 从结果输出跳转到输入
			mode = SceneMode.InputData;

			// Input view again; the recalculation keeps the short result label in step with the
			// inputs.
			input.gameObject.SetActive (false);

			scrollRect.SetActive(true);
			scrollRect2.SetActive (false);


			image.sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ExtendBtnImage");

			// 此处，计算每次都会refresh一次
			this.calculateBtnClicked();
		}
	}
    #endregion

    #region GameScene面板控制函数实现
	/// <summary>
	/// Row 7 (n) is visible only for the user-defined pile type, the same condition under which
	/// calculateBtnClicked reads it.
	/// </summary>
	void dropdowns2Changed(int value){
        if (value == (int)PenetrationForPP.PileType.UserDefine)
        {
			items [7].setAvtive (true);
		} else {
			items [7].setAvtive (false);
		}
	}
	#endregion


	#region PopContainerItem面板控制函数实现
	void settingsToggles1Changed(bool value){
		SettingParas.isShowUnit = value;
		// Every row's unit label follows the toggle, and the choice is stored in SettingParas.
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
		// Only whole numbers from 0 to 10 are accepted; e.g. "-1" alerts and restores the old
		// value, while non-numeric text does nothing.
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
		// Files land in persistentDataPath as "223.<FileTime ticks>.xml", so each save gets its
		// own name and the given fileName survives only as an attribute.
		Debug.Log(Application.persistentDataPath);
		// 构造文件完整路径
		string savePath = Application.persistentDataPath + "//" + this.currentName + "." + createTimeStr + ".xml";

		// 为属性赋值为文件名称
		root.SetAttribute("FileName", fileName);
		// The root attributes carry the scene id, display name, date and the two outside-set
		// strings with the rows.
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
		// 如果文件名为空字符，直接加载PenetrationForPP算法类对应值
		if (fileName == string.Empty) {
			// With no file to open, every row is filled from a new PenetrationForPP's defaults.
			loadGameItemsInAlgorithm ();
		} else {
			XmlDocument xmlDoc = new XmlDocument ();
			// Clearing the resolver stops the loader from fetching external resources referenced
			// in the file.
			xmlDoc.XmlResolver = null;
			// 提取文件完整路径
			string savePath = Application.persistentDataPath + fileName;
			// 加载并提取文档根节点
			xmlDoc.Load (savePath);
			// fileName is joined to persistentDataPath with no separator added, and the root must
			// be named SaveFile.
			XmlNodeList rootNodeList = xmlDoc.SelectSingleNode ("SaveFile").ChildNodes;

			// 文档节点个数，应该为字段个数，items.Length.Count
			int rootNodeListCount = rootNodeList.Count;

			// 从根节点开始读入对应值
			for (int i = 0; i < rootNodeListCount; i++) {
				// Children are matched to rows purely by position, in the same order saveFile
				// wrote them.
				items [i].loadXmlNode(rootNodeList [i]);
			}
			// Applies row 7's visibility from the loaded pile type, since the dropdown listener is
			// attached only after this runs in Start.
			dropdowns2Changed (items [6].selectedIndex);

			// 弹出加载成功提示
			new AlertContainer ("文件已加载成功", false);
		} 
	}

	void loadGameItemsInAlgorithm(){

		// Defaults come from a fresh instance, so they track whatever PenetrationForPP
		// initialises.
		PenetrationForPP computeClass = new PenetrationForPP ();

		items [0].value = computeClass.Q + string.Empty;
		items [1].value = computeClass.H + string.Empty;
		items [2].value = computeClass.q + string.Empty;
		items [3].value = computeClass.A + string.Empty;
		items [4].value = computeClass.P + string.Empty;
		// Both dropdowns start at index 0, with the first option's text set by hand so that label
		// and index agree.
		items [5].selectedIndex = 0;
		items [5].value = "永久结构";
		items [6].selectedIndex = 0;
		items [6].value = "钢筋砼桩用麻垫";
		dropdowns2Changed (0);
		// n is filled after visibility is applied, so the field holds a default even while it is
		// hidden.
		items [7].value = computeClass.n + string.Empty;

	}
	#endregion
}
