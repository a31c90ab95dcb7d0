/*
 * Computes a height h from c, density and two angles given in degrees, which are converted to
 * radians in locals that shadow the fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class SideSlopeHeight : BasicClass
    {
        public double h;

        public double density = 18;
        public double angle1 = 60;
        public double c = 10;
        public double angle2 = 20;

        public SideSlopeHeight() { }

        public override void calculation()
        {
            double angle1 = MathTools.Deg2Rad(this.angle1);
            double angle2 = MathTools.Deg2Rad(this.angle2);

            double temp = (angle1 - angle2) / 2;
            // With the defaults, 20 × sin 60° × cos 20° ≈ 16.28 divided by 18 × sin² 20° ≈ 2.106
            // gives h ≈ 7.73. Equal angles make the divisor zero.
            h = (2 * c * Math.Sin(angle1) * Math.Cos(angle2)) / (density * Math.Sin(temp) * Math.Sin(temp));
        }

        public override List<string> simpleResultOutput()
        {
            List<string> result = new List<string>();
            result.Add("假设土体处于极限平衡状态，");
            result.Add("挖方边坡的最大允许高度h");
            result.Add("=" + MathTools.RoundStr(h, false) + "m");
            return result;
        }
    }
}
