/*
 * Shows a message as a text object named Alert or Warning on the Canvas and schedules its
 * destruction after showTime seconds. Constructing an instance is the whole call; the object keeps
 * no state.
 */
using UnityEngine;
using UnityEngine.UI;

namespace InterfaceClass
{
    /// <summary>
    /// 提示框：在画布上显示一条消息，稍后自动消失；警告另作标记
    /// </summary>
    public class AlertContainer
    {
        /// <summary>
        /// 显示的秒数
        /// </summary>
        public const float showTime = 2;

        public AlertContainer(string message, bool isWarning = false)
        {
            Transform canvas = GameObject.Find("Canvas").transform;
            Text text = GameSceneFactory.createText(canvas, isWarning ? "Warning" : "Alert", message);
            Object.Destroy(text.gameObject, showTime);
        }
    }
}
