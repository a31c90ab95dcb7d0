/*
 * Computes a slenderness lamda and an Euler load Pcr, and sets isRight only when lamda exceeds
 * 100. The output shows Pcr only when isRight is true.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class MaxBucklingLoadForPP : BasicClass
    {
        public double E = 21000;
        public double I = 0.00125;
        public double l0 = 10.5;
        public double i = 10.115;
        public double lamda;
        public bool isRight;
        public double Pcr;

        public MaxBucklingLoadForPP() { }

        public override void calculation()
        {
            // l0 is scaled by 100 before dividing by i. The defaults give 1050 / 10.115 ≈ 103.8,
            // so isRight becomes true.
            lamda = l0 * 100 / i;
            isRight = false;
            if (lamda > 100)
            {
                isRight = true;
            }

            // Pcr is computed whether or not isRight holds, with E scaled by 1000. The defaults
            // give π² × 26250 / 110.25 ≈ 2350.
            Pcr = (Math.PI * Math.PI) * E * 1000 * I / (l0 * l0);
        }

        public override List<string> simpleResultOutput()
        {
            List<string> result = new List<string>();
            result.Add("桩的长细比λ=lo/i=" + MathTools.RoundStr(lamda, true));
            if (isRight)
            {
                result.Add(">100，可以采用欧拉公式计算");
                result.Add("桩的最大允许屈曲荷载Pcr=π²EI/lo²");
                result.Add("=" + MathTools.RoundStr(Pcr, false) + "kN");
            }
            else
            {
                result.Add("<100，无法采用欧拉公式计算");
            }

            return result;
        }
    }
}
