/*
 * Computes the inner-edge length difference of a bent bar from diameter d, bend-radius ratio R and
 * angle a in degrees, printing it as a multiple of d and in millimetres; calculation must run
 * first.
 */
using System;
using System.Collections.Generic;

namespace Algorithm
{
    /// <summary>
    /// 钢筋内皮尺寸差值
    /// 末角大于90度时
    /// </summary>
    public class EndothelialSizeDiffenenceForRS : BasicClass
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
        public double a = 135;

        public EndothelialSizeDiffenenceForRS()
        {
        }
        public override void calculation()
        {
            // Local R and a shadow the fields: the field R is a ratio to d, so with the defaults
            // the local radius is 2.5 × 20 = 50.
            double R = this.R * d;
            double a;
            if (this.a > 90)
            {
                // Angles over 90° use only the excess: 135° gives 45°, about 0.785 rad, and the
                // result is 5.76 + 41.42 − 47.12 ≈ 0.0575, shown as 0.003d.
                a = (this.a - 90) / 180 * Math.PI;
                diffenence = 0.288 * d + 2 * R * Math.Tan(a / 2) - (R + d / 2) * (a);
            }
            else
            {
                a = this.a / 180 * Math.PI;
                diffenence = 2 * R * Math.Tan(a / 2) - (R + d / 2) * a;
            }
        }
        public override List<string> simpleResultOutput()
        {
            List<string> simple_result = new List<string>();
            double temp = MathTools.Round(diffenence / d, 3);
            simple_result.Add("钢筋内皮尺寸差值=" + temp + "d");
            // This line prints the unrounded double, unlike the d-multiple above it.
            simple_result.Add("=" + diffenence + "mm");
            return simple_result;
        }
    }
}
