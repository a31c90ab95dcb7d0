/*
 * Computes the per-layer time t, the rate Q and the total time T in a chain where each value feeds
 * the next. The results are then formatted either briefly or with their formulas shown.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class ConcretePouring : BasicClass
    {
        public double t;
        public double Q;
        public double T;

        public double F = 600;
        public double h = 0.30;
        public double t1 = 3;
        public double t2 = 0.50;
        public double V = 2700;

        public ConcretePouring() { }

        public override void calculation()
        {
            // If t1 equals t2, t becomes 0, so Q becomes infinity and T becomes 0 under double
            // division.
            t = t1 - t2;
            Q = F * h / t;
            // With the defaults, t = 2.5, Q = 600 × 0.3 / 2.5 = 72 and T = 2700 / 72 = 37.5.
            T = V / Q;
        }

        public override List<string> simpleResultOutput()
        {
            List<string> result = new List<string>();
            result.Add("每层混凝土浇筑时间t=" + MathTools.RoundStr(t, true) + "h");
            result.Add("混凝土的最大浇筑强度Q=" + MathTools.RoundStr(Q, true) + "m³/h");
            result.Add("混凝土浇筑完毕需要时间T=" + MathTools.RoundStr(T, true) + "h");
            return result;
        }

        public override List<string> resultOutput()
        {
            List<string> result = new List<string>();
            result.Add("每层混凝土浇筑时间t");
            result.Add("=t1-t2");
            result.Add("=" + MathTools.RoundStr(t, true) + "h");
            // Empty strings separate the three results as blank lines.
            result.Add(string.Empty);
            result.Add("混凝土的最大浇筑强度Q");
            result.Add("=F×h/t");
            result.Add("=" + MathTools.RoundStr(Q, true) + "m³/h");
            result.Add(string.Empty);
            result.Add("混凝土浇筑完毕需要时间T");
            result.Add("=V/Q");
            result.Add("=" + MathTools.RoundStr(T, true) + "h");
            return result;
        }
    }
}
