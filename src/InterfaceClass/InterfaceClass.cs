using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System.Xml.Serialization;
namespace InterfaceClass
{
    /// <summary>
    /// Implementers keep a piece's type and sprite as strings so saveFile can write them to the
    /// named file and loadFile can restore them.
    /// </summary>
    public interface ISaveCtrl
    {
        string typeStr { get; set; }
        string spriteStr { get; set; }
        void saveFile(string fileName);
        void loadFile(string fileName);
    }

    public interface ISelectedCtrl
    {
        /// <summary>
        /// Holds the pieces currently selected in the scene.
        /// </summary>
        List<GameObject> selectedItems { get; set; }
    }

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
