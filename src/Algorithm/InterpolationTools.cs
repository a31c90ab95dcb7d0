/*
 * Piecewise-linear lookup over a table of ascending parameters and matching values, clamped to the
 * end values outside the table range.
 */
namespace Algorithm
{
    public class InterpolationTools
    {
        /// <summary>
        /// 参数数组
        /// 必须是升序的数
        /// </summary>
        public double[] paras;
        /// <summary>
        /// 参数对应的值
        /// </summary>
        public double[] values;
        /// <summary>
        /// 长度
        /// </summary>
        public int length { get { return paras.Length; } }

        public InterpolationTools()
        {
        }

        public InterpolationTools(int n)
        {
            paras = new double[n];
            values = new double[n];
        }

        /// <summary>
        /// The given array replaces the one made by the constructor, so paras and values must be
        /// set to equal lengths; if values is shorter, a lookup can throw.
        /// </summary>
        public void setParas(params double[] paras)
        {
            this.paras = paras;
        }

        public void setValues(params double[] values)
        {
            this.values = values;
        }

        /// <summary>
        /// 传入参数，返回值
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public double getValue(double para)
        {
            //对超出插值范围的数的处理
            if(para<=paras[0])
            {
                return values[0];
            }
            else if(para>=paras[length-1])
            {
                return values[length - 1];
            }

            //找到使插值有意义的参数的区间下标
            for (int i=0;i<length-1;i++)
            {
                // Each interval is open on the left and closed on the right. For the table 25, 50,
                // 100 → 1.2, 1.4, 1.6, the input 75 falls in i = 1 and yields 1.4 + 0.2 × 25/50 =
                // 1.5.
                if(para>paras[i]&&para<=paras[i+1])
                {
                    return values[i] + (values[i + 1] - values[i]) * (para - paras[i]) / (paras[i + 1] - paras[i]);
                }
            }
            // Reached only when no interval matches, such as a NaN input.
            return 0;
        }
    }
}
