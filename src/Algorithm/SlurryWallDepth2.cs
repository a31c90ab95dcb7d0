/*
 * Computes a factor Ks either from two angles or from two unit weights and the second angle,
 * depending on type. The output labels the case and states whether Ks exceeds 1.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class SlurryWallDepth2 : BasicClass
    {
        public enum CalculationType
        {
            WithoutSlurry,
            WithSlurry,
        }

        public double Ks;

        public CalculationType type = CalculationType.WithSlurry;
        public double density1 = 19.3;
        public double density2 = 11.3;
        public double angle1 = 90;
        public double angle2 = 28;

        public SlurryWallDepth2() { }

        public override void calculation()
        {
            double angle1 = MathTools.Deg2Rad(this.angle1);
            double angle2 = MathTools.Deg2Rad(this.angle2);
            switch (type)
            {
                case CalculationType.WithoutSlurry:
                    Ks = Math.Tan(angle2) / Math.Tan(angle1);
                    // An angle1 within 0.1 rad of 1.57, about 84° to 96°, forces Ks to 0, because
                    // tan(angle1) grows without bound near 90°. The default of 90° lands in this
                    // range.
                    if (Math.Abs(angle1 - 1.57) < 0.1)
                    {
                        Ks = 0;
                    }
                    break;
                case CalculationType.WithSlurry:
                    // With the defaults, 2 × √(19.3 × 11.3) / 8 ≈ 3.69, multiplied by tan 28° ≈
                    // 0.532, gives Ks ≈ 1.96.
                    Ks = 2 * Math.Sqrt(density1 * density2) / (density1 - density2) * Math.Tan(angle2);
                    break;
            }
        }

        public override List<string> simpleResultOutput()
        {
            List<string> result = new List<string>();
            switch (type)
            {
                case CalculationType.WithoutSlurry:
                    result.Add("在干砂土层中成槽时，");
                    break;
                case CalculationType.WithSlurry:
                    result.Add("当砂层中采用泥浆护壁时，");
                    break;
            }

            result.Add("槽壁稳定的安全系数Ks=" + MathTools.RoundStr(Ks, false));
            // A Ks of exactly 1 falls to the else branch.
            if (Ks > 1)
            {
                result.Add(">1，槽壁能保持稳定");
            }
            else
            {
                result.Add("≤1，槽壁不能保持稳定");
            }
            return result;
        }
    }
}
