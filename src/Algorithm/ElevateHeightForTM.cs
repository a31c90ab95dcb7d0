/*
 * Computes hc from p, Hw and two unit weights, then flags any result under 3 so that the text
 * output appends a warning line.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class ElevateHeightForTM : BasicClass
    {
        public double hc;

        public double Hw = 0.5;
        public double density1 = 12;
        public double density2 = 24;
        public double p = 80;
        public bool isRight = true;

        public ElevateHeightForTM() { }

        public override void calculation()
        {
            hc = (p + Hw * density1) / density2;
            // The flag is reset on every call so that an earlier false does not persist. The
            // defaults give (80 + 0.5 × 12) / 24 ≈ 3.58, so the flag stays true.
            isRight = true;
            if (hc < 3)
            {
                isRight = false;
            }
        }

        public override List<string> simpleResultOutput()
        {
            List<string> result = new List<string>();
            result.Add("导管漏斗需要提升的高度hc");
            result.Add("=(p+Hw×γw)/γc");
            result.Add("=" + MathTools.RoundStr(hc, false) + "m");
            if (!isRight)
            {
                result.Add("一般混凝土柱的高度应比水面至少高出3m，请核查！");
            }

            return result;
        }
    }
}
