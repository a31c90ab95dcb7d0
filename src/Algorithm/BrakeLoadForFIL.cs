/*
 * Computes a force F as W times a and formats it as two display lines.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class BrakeLoadForFIL : BasicClass
    {
        public double F;

        public double W = 2.245;
        public double a = 1.3;

        public BrakeLoadForFIL() { }

        public override void calculation()
        {
            double temp = 0;
            temp = W * 1000;
            // Scaling by 1000 and back cancels, so F equals W × a; the defaults give 2.245 × 1.3 =
            // 2.9185.
            F = temp * a / 1000;
        }

        public override List<string> simpleResultOutput()
        {
            List<string> result = new List<string>();
            result.Add("机动翻斗车刹车时的水平力F=Ma");
            result.Add("=" + MathTools.RoundStr(F, false) + "kN");
            return result;
        }
    }
}
