/*
 * Computes a critical depth Hcr from Su, q, K0 and an angle, dividing by density1 alone or by
 * density1 − density2 depending on type. The output text follows the same type, so type must not
 * change between calculation and output.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class SlurryWallDepth1 : BasicClass
    {
        public enum CalculationType
        {
            WithoutSlurry,
            WithSlurry,
        }

        /// <summary>
        /// q has no initializer, so it is 0 unless set.
        /// </summary>
        public double q;
        public double Hcr;

        public CalculationType type = CalculationType.WithSlurry;
        public double Su = 98.5;
        public double density1 = 19.5;
        public double density2 = 11.2;
        public double K0 = 1.5;
        public double angle = 90;

        public SlurryWallDepth1() { }

        public override void calculation()
        {
            double angle = MathTools.Deg2Rad(this.angle);
            switch (type)
            {
                case CalculationType.WithoutSlurry:
                    Hcr = ((4 * Su - 2 * q) / (density1 * K0)) / Math.Tan(angle / 2);
                    break;
                case CalculationType.WithSlurry:
                    // With the defaults, 394 / (8.3 × 1.5) ≈ 31.6, divided by tan 45° ≈ 1.
                    // WithoutSlurry would give 394 / 29.25 ≈ 13.5. Equal unit weights divide by
                    // zero.
                    Hcr = ((4 * Su - 2 * q) / ((density1 - density2) * K0)) / Math.Tan(angle / 2);
                    break;
            }
        }

        public override List<string> simpleResultOutput()
        {
            List<string> result = new List<string>();
            switch (type)
            {
                case CalculationType.WithoutSlurry:
                    result.Add("当槽内无泥浆时，");
                    break;
                case CalculationType.WithSlurry:
                    result.Add("当槽内充满泥浆时，");
                    result.Add("槽壁将受到泥浆的支撑护壁作用");
                    break;
            }

            result.Add("槽壁稳定的临界槽深Hcr=" + MathTools.RoundStr(Hcr, false) + "m");

            return result;
        }
    }
}
