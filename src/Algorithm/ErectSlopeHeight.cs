/*
 * Computes a maximum height h from c, density, angle, K and q, converting the half-angle term to
 * radians before the tangent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class ErectSlopeHeight : BasicClass
    {
        public double h;

        public double K = 1.25;
        public double density = 18.2;
        public double angle = 20;
        public double c = 14.5;
        public double q = 4.5;

        public ErectSlopeHeight() { }

        public override void calculation()
        {
            double temp = 45 - angle / 2;
            temp = MathTools.Deg2Rad(temp);
            // With the defaults, tan 35° ≈ 0.700, so h ≈ 29 / 15.93 − 4.5 / 18.2 ≈ 1.82 − 0.25 ≈
            // 1.57. A large q can make h negative.
            h = 2 * c / (K * density * Math.Tan(temp)) - q / density;
        }

        public override List<string> simpleResultOutput()
        {
            List<string> result = new List<string>();
            result.Add("土方直立壁的最大开挖高度h");
            result.Add("=" + MathTools.RoundStr(h, false) + "m");
            return result;
        }
    }
}
