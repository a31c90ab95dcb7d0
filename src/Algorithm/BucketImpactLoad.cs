/*
 * Computes a force F from W, h and T, then formats it as two display lines.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class BucketImpactLoad : BasicClass
    {
        public double F;

        public double W = 24;
        public double h = 1.5;
        public double T = 5;

        public BucketImpactLoad() { }

        public override void calculation()
        {
            // With the defaults, √(19.6 × 1.5) ≈ 5.422, so F ≈ 24 × 5.422 / 49 ≈ 2.66. A T of zero
            // makes the double division yield infinity.
            F = W * Math.Sqrt(19.6 * h) / (T * 9.8);
        }

        public override List<string> simpleResultOutput()
        {
            List<string> result = new List<string>();
            result.Add("混凝土吊斗车卸料时的冲击力F=");
            result.Add("=" + MathTools.RoundStr(F, false) + "kN");
            return result;
        }
    }
}
