/*
 * Declares the contracts that screen controllers implement for shared UI actions: saving and
 * loading by file name, return, help, calculate, extend, clear, background autosave and item
 * selection. It also adds enums for scene modes and image styles. The interfaces carry only
 * signatures, so each implementer decides the behavior.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Xml.Serialization;
namespace InterfaceClass
{
    /// <summary>
    /// Saving and loading take the same file-name argument, and implementers must also expose two
    /// read-write string properties.
    /// </summary>
    public interface ISaveCtrl
    {
        string typeStr { get; set; }
        string spriteStr { get; set; }
        void saveFile(string fileName);
        void loadFile(string fileName);
    }

    /// <summary>
    /// 返回按钮与Esc键
    /// </summary>
    public interface IReturnCtrl
    {
        void returnBtnClicked();
    }

    /// <summary>
    /// 帮助界面
    /// </summary>
    public interface IHelpCtrl
    {
        void setInstructElements();
    }

    /// <summary>
    /// 设置弹窗（显示单位、小数位），由各界面自己的设置方法处理
    /// </summary>
    public interface ISetCtrl
    {
    }

    /// <summary>
    /// 计算按钮
    /// </summary>
    public interface ICalculateCtrl
    {
        void calculateBtnClicked();
    }

    /// <summary>
    /// 展开按钮：在输入界面与详细结果之间切换
    /// </summary>
    public interface IExtendCtrl
    {
        void extendBtnClicked();
    }

    /// <summary>
    /// 清除按钮
    /// </summary>
    public interface IClearCtrl
    {
        void clearBtnClicked();
    }

    /// <summary>
    /// 切到后台时自动保存
    /// </summary>
    public interface IAutoSaveCtrl
    {
        void autoSaveFile();
    }

    public interface ISelectedCtrl
    {
        /// <summary>
        /// The property has a setter, so implementers may replace the whole list rather than only
        /// edit it.
        /// </summary>
        List<GameObject> selectedItems { get; set; }
    }

    /// <summary>
    /// Defines one input state and two result-output states.
    /// </summary>
    public enum SceneMode
    {
        InputData,
        SmallResultOutput,
        BigResultOutput
    }

    public enum ImageStyle
    {
        GameImage1,
        GameImage2,
        GameImage3,
        HelpImage
    }
}
