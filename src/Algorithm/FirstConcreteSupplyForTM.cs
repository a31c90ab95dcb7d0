/*
 * Computes a volume V as h1 over a circular section of diameter d plus Hc over area A. calculation
 * derives Hc and h1 first, and both output methods then report all three values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class FirstConcreteSupplyForTM : BasicClass
    {
        public double V;
        public double Hc;
        public double h1;

        public double Hw = 28.6;
        public double density1 = 12;
        public double density2 = 24;
        public double d = 0.3;
        /// <summary>
        /// A is an independent input and is not derived from d.
        /// </summary>
        public double A = 3.3912;
        public double HD = 1;
        public double HE = 0.4;

        public FirstConcreteSupplyForTM() { }

        public override void calculation()
        {
            Hc = HD + HE;
            // With the defaults, Hc = 1 + 0.4 = 1.4 and h1 = 28.6 × 12 / 24 = 14.3.
            h1 = Hw * density1 / density2;
            // With the defaults, 14.3 × π × 0.09 / 4 ≈ 1.011 plus 1.4 × 3.3912 ≈ 4.748 gives V ≈
            // 5.76.
            V = h1 * Math.PI * d * d / 4 + Hc * A;
        }

        public override List<string> simpleResultOutput()
        {
            List<string> result = new List<string>();
            result.Add("开导管首批混凝土用量V");
            result.Add("=h1×πd²/4+Hc×A");
            result.Add("=" + MathTools.RoundStr(V, false) + "m³");
            result.Add("其中，Hc=" + MathTools.RoundStr(Hc, true) + "m");
            result.Add("h1=" + MathTools.RoundStr(h1, true) + "m");

            return result;
        }

        public override List<string> resultOutput()
        {
            List<string> result = new List<string>();
            result.Add("开导管首批混凝土用量V");
            result.Add("=h1×πd²/4+Hc×A");
            result.Add("=" + MathTools.RoundStr(V, false) + "m³");
            result.Add("其中，");
            result.Add("首批混凝土要求浇灌深度Hc=" + MathTools.RoundStr(Hc, true) + "m");
            result.Add("槽孔内混凝土达到Hc时，导管内混凝土柱与导管外水压平衡所需高度h1=" + MathTools.RoundStr(h1, true) + "m");
            return result;
        }
    }
}
