/*
 * Computes h from l, q1 and b1 as the larger of two terms in the ratio q1/b1, one growing with its
 * square root and one with its cube root. calculation must run before h is read.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class BaseBoardForSCFW : BasicClass
    {
        public enum FormType
        {
            Wood,
            Steel
        }

        public FormType formType;
        public double q1;
        public double l;
        public double b1;
        public double h;

        public BaseBoardForSCFW() { }

        public override void calculation()
        {
            if (formType == FormType.Wood)
            {
                double u = l / 4.65 * Math.Sqrt(q1 / b1);
                double v = l / 7.8 * Math.Pow(q1 / b1, 1d / 3);
                // The square-root term wins once q1/b1 exceeds about 0.045. For example, l = 1 and
                // q1/b1 = 1 give u ≈ 0.215 and v ≈ 0.128, so h ≈ 0.215.
                h = u > v ? u : v;
            }
            else
            {
                double u = l / 4.65 * Math.Sqrt(q1 / b1);
                double v = l / 7.8 * Math.Pow(q1 / b1, 1d / 3);
                h = u > v ? u : v;
            }
        }

        public override List<string> simpleResultOutput()
        {
            return base.simpleResultOutput();
        }
    }
}
