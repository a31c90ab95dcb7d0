/*
 * Small helpers shared by the screens: a number parse that records failure, a line join and a
 * sprite loader.
 */
using System.Collections.Generic;
using UnityEngine;

namespace InterfaceClass
{
    /// <summary>
    /// 各界面共用的小方法
    /// </summary>
    public static class StaticFunctions
    {
        /// <summary>
        /// 文字转数字，不能转换时isCanCast置为false并返回0
        /// </summary>
        public static double invertStrToDouble(this string str, ref bool isCanCast)
        {
            double num;
            // isCanCast is only ever set to false, never back to true, so one flag can cover a
            // batch of fields: parsing "3.5", "abc" and "2" in turn leaves it false.
            if (double.TryParse(str, out num))
            {
                return num;
            }
            isCanCast = false;
            return 0;
        }

        /// <summary>
        /// 多行结果合为一段文字
        /// </summary>
        public static string invertListStrsToStr(this List<string> strs)
        {
            // An empty list gives an empty string.
            return string.Join("\n", strs);
        }

        /// <summary>
        /// 读取Resources中的图片
        /// </summary>
        public static Sprite getSpriteInResources(string path)
        {
            return Resources.Load<Sprite>(path);
        }
    }
}
