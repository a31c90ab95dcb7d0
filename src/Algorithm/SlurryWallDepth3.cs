/*
 * Computes a factor Ks from two unit weights, each reduced by 10, and an angle, then reports
 * whether Ks exceeds 1. resultOutput adds two explanatory lines before the same verdict that
 * simpleResultOutput gives.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class SlurryWallDepth3 : BasicClass
    {
        public double Ks;

        public double density1 = 19.3;
        public double density2 = 11.3;
        public double angle = 28;

        public SlurryWallDepth3() { }

        /// <summary>
        /// Subtracting 10 from each unit weight gives submerged (buoyant) weights for a high
        /// groundwater table.
        /// </summary>
        public override void calculation()
        {
            double angle = MathTools.Deg2Rad(this.angle);
            // The reduction keeps the difference density1 − density2 the same but shrinks the
            // product. With the defaults, 2 × √(9.3 × 1.3) / 8 × tan 28° ≈ 0.46, so the
            // else-branch message is shown.
            double density1 = this.density1 - 10;
            // A density2 below 10 makes the product negative and Ks NaN, and NaN fails the Ks > 1
            // test.
            double density2 = this.density2 - 10;
            Ks = 2 * Math.Sqrt(density1 * density2) / (density1 - density2) * Math.Tan(angle);
        }

        public override List<string> simpleResultOutput()
        {
            List<string> result = new List<string>();
            result.Add("槽壁稳定的安全系数Ks=" + MathTools.RoundStr(Ks, false));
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

        public override List<string> resultOutput()
        {
            List<string> result = new List<string>();
            result.Add("成槽施工过程中，如果遇到地下水位较高时，");
            result.Add("泥浆对槽壁的作用力必须平衡土的侧压力和地下水压之和");
            result.Add("槽壁稳定的安全系数Ks=" + MathTools.RoundStr(Ks, false));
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
