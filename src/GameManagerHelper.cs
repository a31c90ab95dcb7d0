/*
 * Holds static state shared by the calculation screens: the script name, the selected XML node and
 * two indices. In Awake it attaches the component named by ScriptName to this GameObject and keeps
 * references to it as the return and auto-save handlers. Esc and app pause are routed to those
 * handlers.
 */
using DG.Tweening;
using System;
using System.Xml;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// 此脚本用于管理整个计算界面的很多琐碎事物
/// 使用脚本挂载在计算界面上即可使用
/// </summary>
public class GameManagerHelper : MonoBehaviour
{
    /// <summary>
    /// 挂载的脚本名称
    /// </summary>
    public static string ScriptName = string.Empty;
    /// <summary>
    /// 静态xmlnode节点，用于保存本次选中的xml节点
    /// </summary>
    public static XmlNode node;
    /// <summary>
    /// 流程图的序列号,减少load中的方法步骤，静态共享
    /// </summary>
    public static int NodeIndex;
    /// <summary>
    /// 帮助界面专用的显示信息静态变量
    /// </summary>
    public static int helpSpIndex;

    /// <summary>
    /// 自动保存方法
    /// </summary>
    private InterfaceClass.IAutoSaveCtrl autoSaveCtrl;
    /// <summary>
    /// 回退方法
    /// </summary>
    private InterfaceClass.IReturnCtrl returnCtrl;
    private void Awake()
    {
        // ScriptName must be set before this object wakes. Type.GetType with a non-qualified name
        // searches only the calling assembly and the core library.
        Component script = gameObject.AddComponent(Type.GetType(ScriptName));
        autoSaveCtrl = script as InterfaceClass.IAutoSaveCtrl;
        // Either cast yields null when the script lacks that interface, which is why Update and
        // OnApplicationPause check for null.
        returnCtrl = script as InterfaceClass.IReturnCtrl;
    }


    /// <summary>
    /// 按下键盘Esc键时自动回退
    /// </summary>
    private void Update()
    {
        // Each Esc press triggers the screen's own return logic.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (returnCtrl != null)
            {
                returnCtrl.returnBtnClicked();
            }
        }
    }

    /// <summary>
    /// 在后台或退出时进行自动保存功能
    /// </summary>
    /// <param name="isPause"></param>
    private void OnApplicationPause(bool isPause)
    {
        // Saves only when the app is pausing and the user has auto-save turned on.
        if (isPause)
        {
            if (autoSaveCtrl != null)
            {
                if (InterfaceClass.SettingParas.isAutoSave)
                {
                    autoSaveCtrl.autoSaveFile();
                }
            }
        }
    }

} 
