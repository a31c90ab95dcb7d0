/*
 * Computes the outer-edge length difference of a bent bar from diameter d, bend-radius ratio R and
 * angle a in degrees, printing it as a rounded multiple of d and as the unrounded millimetre
 * value; calculation must run first.
 */
using System;
using System.Collections.Generic;

namespace Algorithm
{
    /// <summary>
    /// 钢筋外皮尺寸差值
    /// 末角大于90度时
    /// </summary>
    public class SkinSizeDiffenenceForRS : BasicClass
    {
        /// <summary>
        /// 差值
        /// </summary>
        public double diffenence;
        /// <summary>
        /// 钢筋直径
        /// </summary>
        public double d = 20;
        /// <summary>
        /// 弯曲半径
        /// </summary>
        public double R = 2.5;//弯曲直径/钢筋直径
        /// <summary>
        /// 弯曲角度小于180度特殊情况
        /// </summary>
        public double a = 30;

        public SkinSizeDiffenenceForRS()
        {
        }

        public override void calculation()
        {
            double R = this.R * d;
            double a;
            if (this.a > 90)
            {
                // Above 90° the full angle enters the arc term, while the tangent uses half the
                // excess over 90°.
                a = this.a / 180 * Math.PI;
                diffenence = 2 * (R + d) + 2 * (R + d) * Math.Tan((a - Math.PI / 2) / 2) - (R + d / 2) * (a);
            }
            else
            {
                a = this.a / 180 * Math.PI;
                // Defaults: R = 50 and 30° ≈ 0.5236 rad, so 140 × tan 15° ≈ 37.51 minus 60 ×
                // 0.5236 ≈ 31.42 gives about 6.10, shown as 0.305d.
                diffenence = 2 * (R + d) * Math.Tan(a / 2) - (R + d / 2) * a;
            }
        }
        public override List<string> simpleResultOutput()
        {
            List<string> simple_result = new List<string>();
            double temp = MathTools.Round(diffenence / d, 3);
            simple_result.Add("钢筋外皮尺寸差值=" + temp + "d");
            simple_result.Add("=" + diffenence + "mm");
            return simple_result;
        }
    }
}
