/*
 * Runs the app's user interface from text commands, with no real screen. The static constructor
 * registers builder methods for the main and calculation scenes and collects every log message.
 * start loads the main scene. run resolves a path to an active object and turns the command into
 * pointer, input-field, dropdown, drag, key or pause actions. It then runs one frame through
 * PlayerLoop.RunFrame before rendering, except for wait, show, unknown verbs and failed lookups.
 * show walks the active scene into indented text and drains the collected logs, so each log line
 * appears on exactly one screen.
 */
using EventSet;
using InterfaceClass;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// 宿主：注册主界面与计算界面两个场景（只有代码按路径查找或用户点击的物体，带场景文件会挂的组件），
/// 跑帧循环，执行用户的命令，打印可见的画面
/// </summary>
public static class Host
{
    /// <summary>
    /// Returned for any unknown verb, and printed by Program after a command that throws a format,
    /// null or index error.
    /// </summary>
    public const string commandsHelp = "命令：tap 路径 | type 路径 文字 | pick 路径 序号 | drag 路径 位移 | key esc | wait 秒 | pause | show | quit";

    /// <summary>
    /// Holds the messages received since the last show; show appends them and then clears the list.
    /// </summary>
    private static readonly List<string> logs = new List<string>();

    static Host()
    {
        // Only the message text is kept; the stack trace and the log type are dropped.
        Application.logMessageReceived += (message, stackTrace, type) => logs.Add(message);
        // These scene names are the ones LoadScene is called with here and in
        // MainManager.openCalculator.
        SceneManager.RegisterScene("MainScene", createMainScene);
        SceneManager.RegisterScene("GameScene", createGameScene);
    }

    /// <summary>
    /// 载入主界面，返回画面
    /// </summary>
    public static string start()
    {
        SceneManager.LoadScene("MainScene");
        PlayerLoop.RunFrame();
        return show();
    }

    /// <summary>
    /// 执行一条命令，跑一帧，返回画面；路径可以只写结尾部分，如 Content/1/Input
    /// </summary>
    public static string run(string line)
    {
        // Splitting into at most three parts keeps the text after the path whole, spaces included.
        // For example, "type Content/1/Input 2.5 m" gives the argument "2.5 m", while "wait 1.5"
        // leaves the seconds in parts[1].
        string[] parts = line.Trim().Split(' ', 3);
        // The lookup runs for every verb, including wait, where parts[1] is a number and the
        // result is ignored.
        GameObject target = parts.Length > 1 ? find(parts[1]) : null;
        string argument = parts.Length > 2 ? parts[2] : string.Empty;
        // One event object is shared by all handlers of a command, so the drag delta set below
        // reaches the begin, drag and end handlers alike.
        PointerEventData eventData = new PointerEventData();
        // This first switch only rejects object-bound verbs whose path matched nothing, before any
        // event fires.
        switch (parts[0])
        {
            case "tap":
            case "type":
            case "pick":
            case "drag":
                if (target == null)
                {
                    return "没有找到：" + (parts.Length > 1 ? parts[1] : string.Empty);
                }
                break;
        }
        switch (parts[0])
        {
            case "tap":
                // A tap is pointer-up followed by click. ExecuteHierarchy sends each one to the
                // nearest object, walking up from the target, that handles it.
                ExecuteEvents.ExecuteHierarchy<IPointerUpHandler>(target, handler => handler.OnPointerUp(eventData));
                ExecuteEvents.ExecuteHierarchy<IPointerClickHandler>(target, handler => handler.OnPointerClick(eventData));
                break;
            case "type":
                InputField inputField = findComponent<InputField>(target);
                // Setting the text and then invoking onEndEdit mimics finishing an edit, which is
                // when listeners added through addListiner run.
                inputField.text = argument;
                inputField.onEndEdit.Invoke(argument);
                break;
            case "pick":
                Dropdown dropdown = findComponent<Dropdown>(target);
                // The argument is a zero-based option index, e.g. "pick Content/3 2" selects the
                // third option.
                dropdown.value = int.Parse(argument);
                dropdown.Hide();
                break;
            case "drag":
                // Only vertical movement is simulated: "drag ScrollRect -120" gives delta (0,
                // -120). The invariant culture keeps "." as the decimal separator whatever the
                // system locale.
                eventData.delta = new Vector2(0, float.Parse(argument, CultureInfo.InvariantCulture));
                ExecuteEvents.ExecuteHierarchy<IBeginDragHandler>(target, handler => handler.OnBeginDrag(eventData));
                ExecuteEvents.ExecuteHierarchy<IDragHandler>(target, handler => handler.OnDrag(eventData));
                ExecuteEvents.ExecuteHierarchy<IEndDragHandler>(target, handler => handler.OnEndDrag(eventData));
                break;
            case "key":
                // The key argument is not read, so every key command presses Escape.
                Input.PressKey(KeyCode.Escape);
                break;
            case "wait":
                // wait takes its seconds from parts[1] and returns without running the extra frame
                // below.
                PlayerLoop.Wait(float.Parse(parts[1], CultureInfo.InvariantCulture));
                return show();
            case "pause":
                // Pause is passed true, and one frame is still run afterwards.
                PlayerLoop.Pause(true);
                break;
            case "show":
                return show();
            default:
                return commandsHelp;
        }
        PlayerLoop.RunFrame();
        return show();
    }

    /// <summary>
    /// 可见的画面：每个显示中的物体一行（文字、输入框的值、下拉框选中项、开关、按钮、滚动位置），再列出本次的日志
    /// </summary>
    public static string show()
    {
        // The header is the active scene name in brackets, e.g. "[GameScene]".
        StringBuilder screen = new StringBuilder("[" + SceneManager.GetActiveScene().name + "]\n");
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            print(screen, root.transform, 0);
        }
        foreach (string log in logs)
        {
            screen.Append("log: ").Append(log).Append('\n');
        }
        // Clearing here means each log line is printed once, on the first screen after it arrived.
        logs.Clear();
        return screen.ToString();
    }

    /// <summary>
    /// Renders one object and its subtree. An inactive object is skipped together with all its
    /// children, because activeSelf is checked before descending.
    /// </summary>
    private static void print(StringBuilder screen, Transform transform, int depth)
    {
        GameObject gameObject = transform.gameObject;
        if (!gameObject.activeSelf)
        {
            return;
        }
        string indent = new string(' ', depth * 2);
        Text text = gameObject.GetComponent<Text>();
        // Size tags are stripped so that rich-text titles such as f<size=60>ck</size> print as
        // "fck".
        string content = text == null ? string.Empty : Regex.Replace(text.text, "</?size[^>]*>", string.Empty);
        // Only the first matching component kind sets the suffix, checked in this order: button,
        // input, dropdown, toggle, scroll list, image with a sprite, plain text.
        if (gameObject.GetComponent<Button>() != null)
        {
            content = " [" + content + "]";
        }
        else if (gameObject.GetComponent<InputField>() != null)
        {
            content = " = " + gameObject.GetComponent<InputField>().text;
        }
        else if (gameObject.GetComponent<Dropdown>() != null)
        {
            content = " ▼ " + gameObject.GetComponent<Dropdown>().captionText.text;
        }
        else if (gameObject.GetComponent<Toggle>() != null)
        {
            content = gameObject.GetComponent<Toggle>().isOn ? " [x]" : " [ ]";
        }
        else if (gameObject.GetComponent<ScrollRect>() != null)
        {
            content = " (滚动 " + gameObject.GetComponent<ScrollRect>().content.anchoredPosition.y + ")";
        }
        else if (gameObject.GetComponent<Image>() != null && gameObject.GetComponent<Image>().sprite != null)
        {
            content = " <" + gameObject.GetComponent<Image>().sprite.name + ">";
        }
        else if (content != string.Empty)
        {
            content = ": " + content;
        }
        else if (transform.childCount == 0)
        {
            return;
        }
        // Multi-line content continues on the following lines, indented four spaces past the
        // object's own indent.
        screen.Append(indent).Append(gameObject.name).Append(content.Replace("\n", "\n" + indent + "    ")).Append('\n');
        // Under a dropdown, only a child named "Dropdown List" is descended into, because the
        // caption is already on the dropdown's own line.
        bool isDropdown = gameObject.GetComponent<Dropdown>() != null;
        for (int i = 0; i < transform.childCount; i++)
        {
            if (!isDropdown || transform.GetChild(i).name == "Dropdown List")
            {
                print(screen, transform.GetChild(i), depth + 1);
            }
        }
    }

    /// <summary>
    /// 按完整路径，或按路径的结尾找显示中的物体
    /// </summary>
    private static GameObject find(string path)
    {
        // GameObject.Find tries the exact path first. Each root is then searched by path ending
        // only while nothing has been found, because ?? skips findByEnd once found is set, so the
        // earliest root in scene order wins.
        GameObject found = GameObject.Find(path);
        foreach (GameObject root in SceneManager.GetActiveScene().GetRootGameObjects())
        {
            found = found ?? findByEnd(root.transform, root.name, path);
        }
        return found;
    }

    /// <summary>
    /// Depth-first search that carries the full path from the root. For example, "Content/1/Input"
    /// matches "Canvas/MainContainer/ScrollRect/Content/1/Input". The "/" prefix forces whole-name
    /// matches, so "1/Input" does not match "11/Input". Inactive objects and their subtrees never
    /// match.
    /// </summary>
    private static GameObject findByEnd(Transform transform, string fullPath, string path)
    {
        if (!transform.gameObject.activeSelf)
        {
            return null;
        }
        if (fullPath.EndsWith("/" + path))
        {
            return transform.gameObject;
        }
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            GameObject found = findByEnd(child, fullPath + "/" + child.name, path);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// 物体自身或其显示中的子物体上的组件，如一栏中的输入框
    /// </summary>
    private static T findComponent<T>(GameObject target) where T : Component
    {
        // Checks the object itself first, then its active children depth-first in order, and stops
        // at the first hit. Returns null when no active descendant has the component.
        T component = target.GetComponent<T>();
        for (int i = 0; component == null && i < target.transform.childCount; i++)
        {
            if (target.transform.GetChild(i).gameObject.activeSelf)
            {
                component = findComponent<T>(target.transform.GetChild(i).gameObject);
            }
        }
        return component;
    }

    /// <summary>
    /// Builds only Canvas/MainContainer/ScrollRect/Content, the path MainManager.Start looks up,
    /// plus the MainManager object that fills it.
    /// </summary>
    private static void createMainScene()
    {
        Transform canvas = new GameObject("Canvas").transform;
        createScrollRect(child(canvas, "MainContainer").transform);
        new GameObject("MainManager", typeof(MainManager));
    }

    private static void createGameScene()
    {
        // SceneBtnEvents sits on the Canvas, so its relative paths such as
        // "MainContainer/BottomContainer/Button" and "SaveContainer" resolve from here.
        GameObject canvas = new GameObject("Canvas", typeof(SceneBtnEvents));
        SceneBtnEvents events = canvas.GetComponent<SceneBtnEvents>();
        Transform mainContainer = child(canvas.transform, "MainContainer").transform;
        createScrollRect(mainContainer);
        GameObject scrollRect2 = child(mainContainer, "ScrollRect2");
        // The second scroll list and its input start inactive, so neither show nor find sees them.
        child(child(scrollRect2.transform, "Content").transform, "Input", typeof(InputField)).SetActive(false);
        scrollRect2.SetActive(false);
        Transform bottomContainer = child(mainContainer, "BottomContainer").transform;
        child(bottomContainer, "Label1", typeof(Text), typeof(LabelCtrl));
        GameObject extendBtn = child(bottomContainer, "Button", typeof(Button));
        extendBtn.GetComponent<Button>().onClick.AddListener(events.extendBtnClicked);
        child(extendBtn.transform, "Image", typeof(Image)).GetComponent<Image>().sprite = StaticFunctions.getSpriteInResources("Pics/UIPics/ExtendBtnImage");
        button(mainContainer, "CalculateBtn", "计算", events.calculateBtnClicked);

        Transform topContainer = child(canvas.transform, "TopContainer").transform;
        button(topContainer, "ReturnBtn", "返回", events.returnBtnClicked);
        button(topContainer, "SetBtn", "设置", events.setBtnClicked);
        button(topContainer, "SaveBtn", "保存", events.saveBtnClicked);
        button(topContainer, "ClearBtn", "清除", events.clearBtnClicked);

        // The settings popup and the save dialog start inactive. setBtnClicked and saveBtnClicked
        // toggle them, and PopContainerFactory fills PopContainer/Content.
        GameObject popContainer = child(canvas.transform, "PopContainer");
        child(popContainer.transform, "Content");
        popContainer.SetActive(false);
        GameObject saveContainer = child(canvas.transform, "SaveContainer");
        child(saveContainer.transform, "Input", typeof(InputField));
        button(saveContainer.transform, "ConfirmBtn", "确定", events.saveConfirmBtnClicked);
        saveContainer.SetActive(false);

        // Named GameManager because SceneBtnEvents finds its control interfaces with
        // GameObject.Find("GameManager").
        new GameObject("GameManager", typeof(GameManagerHelper), typeof(PurchaseManager));
    }

    private static void createScrollRect(Transform parent)
    {
        // The ScrollRect's content is its Content child, which GameSceneFactory later fills with
        // one row per layout item.
        ScrollRect scrollRect = child(parent, "ScrollRect", typeof(ScrollRect)).GetComponent<ScrollRect>();
        scrollRect.content = child(scrollRect.transform, "Content").transform;
    }

    private static void button(Transform parent, string name, string text, UnityAction action)
    {
        GameSceneFactory.createButton(parent, name, text).onClick.AddListener(action);
    }

    /// <summary>
    /// The component types are added at construction, so child(parent, "Input", typeof(InputField))
    /// returns an object that already has its InputField.
    /// </summary>
    private static GameObject child(Transform parent, string name, params Type[] components)
    {
        GameObject child = new GameObject(name, components);
        child.transform.SetParent(parent);
        return child;
    }
}
