/*
 * Abstract base for calculations. resultOutput falls back to simpleResultOutput, so a subclass
 * that overrides only the short output gets it for both. With neither overridden, both return a
 * new empty list.
 */
using System.Collections.Generic;

namespace Algorithm
{
    /// <summary>
    /// 所有算法类的基类：calculation计算，simpleResultOutput输出简要结果，resultOutput输出详细过程
    /// </summary>
    public abstract class BasicClass
    {
        public BasicClass() { }

        /// <summary>
        /// 计算
        /// </summary>
        public abstract void calculation();

        /// <summary>
        /// 简要结果，没有自己的输出时为空
        /// </summary>
        public virtual List<string> simpleResultOutput()
        {
            return new List<string>();
        }

        /// <summary>
        /// 详细结果，默认与简要结果相同
        /// </summary>
        public virtual List<string> resultOutput()
        {
            return simpleResultOutput();
        }
    }
}
