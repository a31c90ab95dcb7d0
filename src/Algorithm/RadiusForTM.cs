using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class RadiusForTM : BasicClass
    {
        public double r;

        public double K = 1.45;
        public double J = 0.45;
        public double I = 15;
        public bool isRight = true;

        public RadiusForTM() { }

        public override void calculation()
        {
            r = 0.85 * K * J / (I / 100);
            isRight = true;
            // The defaults give 0.85 × 1.45 × 0.45 / 0.15 ≈ 3.70, inside the range. I = 0 gives
            // infinity, which fails the upper bound.
            if (r < 2.5 || r > 4)
            {
                isRight = false;
            }
        }

        public override List<string> simpleResultOutput()
        {
            List<string> result = new List<string>();
            result.Add("导管的作用半径r");
            result.Add("=0.85KJ/I");
            result.Add("=" + MathTools.RoundStr(r, false) + "m");
            if (!isRight)
            {
                result.Add("导管的作用半径一般在2.5~4m，请核查！");
            }

            return result;
        }
    }
}
