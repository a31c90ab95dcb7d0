/*
 * Routes button clicks on the calculation screen. Return, calculate, extend and clear look up the
 * GameManager object by name and call the matching control interface on it, so the component there
 * decides what they do. Set and save only flip their popup's active state. Confirming a save gives
 * the ISaveCtrl the catalogue entry's typeStr and spriteStr, then the typed file name. Start hides
 * the extend and clear buttons when GameManager has no component for their interface.
 */
using InterfaceClass;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;

namespace EventSet
{
    /// <summary>
    /// 计算界面的按钮：返回、设置、保存、计算、展开、清除
    /// 挂在Canvas上，通过各控制接口交给GameManager上的计算脚本
    /// </summary>
    public class SceneBtnEvents : MonoBehaviour
    {
        /// <summary>
        /// Looked up again on every call rather than cached, so it reflects whatever components
        /// GameManager has at that moment.
        /// </summary>
        private T getCtrl<T>() where T : class
        {
            return GameObject.Find("GameManager").GetComponent<T>();
        }

        /// <summary>
        /// 展开与清除按钮只在计算脚本实现了其控制接口时显示
        /// </summary>
        private void Start()
        {
            transform.Find("MainContainer/BottomContainer/Button").gameObject.SetActive(getCtrl<IExtendCtrl>() != null);
            transform.Find("TopContainer/ClearBtn").gameObject.SetActive(getCtrl<IClearCtrl>() != null);
        }

        public void returnBtnClicked()
        {
            getCtrl<IReturnCtrl>().returnBtnClicked();
        }

        public void calculateBtnClicked()
        {
            getCtrl<ICalculateCtrl>().calculateBtnClicked();
        }

        public void extendBtnClicked()
        {
            getCtrl<IExtendCtrl>().extendBtnClicked();
        }

        public void clearBtnClicked()
        {
            getCtrl<IClearCtrl>().clearBtnClicked();
        }

        /// <summary>
        /// 打开或关闭设置弹窗
        /// </summary>
        public void setBtnClicked()
        {
            switchActive("PopContainer");
        }

        /// <summary>
        /// 打开或关闭保存弹窗（文件名输入框与确定按钮）
        /// </summary>
        public void saveBtnClicked()
        {
            switchActive("SaveContainer");
        }

        /// <summary>
        /// 以输入的名称保存，类型与缩略图取自目录中的这一项（强度等级取其上一级）
        /// </summary>
        public void saveConfirmBtnClicked()
        {
            Transform saveContainer = transform.Find("SaveContainer");
            XmlNode entry = GameManagerHelper.node;
            // Grade nodes from the graded catalogue entries carry no typeStr, so their parent Item
            // supplies the type and sprite; other entries are used as they are.
            if (entry.Attributes["typeStr"] == null)
            {
                entry = entry.ParentNode;
            }
            ISaveCtrl saveCtrl = getCtrl<ISaveCtrl>();
            saveCtrl.typeStr = entry.Attributes["typeStr"].Value;
            saveCtrl.spriteStr = entry.Attributes["spriteStr"].Value;
            // The name comes from SaveContainer/Input, and the dialog closes only after saveFile
            // returns.
            saveCtrl.saveFile(saveContainer.Find("Input").GetComponent<InputField>().text);
            saveContainer.gameObject.SetActive(false);
        }

        private void switchActive(string name)
        {
            GameObject container = transform.Find(name).gameObject;
            // Flips activeSelf, so a second click on the same button closes the popup again.
            container.SetActive(!container.activeSelf);
        }
    }
}
