/*
 * Computes a force Ftmax from Q, density, b, D and h. A is derived from D on every read, so
 * changing D updates it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class PumpImpactLoad : BasicClass
    {
        public double Ftmax;

        public double Q = 55;
        public double density = 24;
        public double b = 2;
        public double D = 0.125;
        public double h = 1.5;
        public double A
        {
            get
            {
                return (D * D * Math.PI) / 4;
            }
        }

        public PumpImpactLoad() { }

        public override void calculation()
        {
            // Converts m³/h to m³/s.
            double Q = this.Q / 3600;
            // With the defaults, Q ≈ 0.01528, A ≈ 0.01227, 2Q/A ≈ 2.49 and √29.4 ≈ 5.42, so Ftmax
            // ≈ 2.449 × 2 × 0.01528 × 7.91 ≈ 0.59.
            Ftmax = (density / 9.8) * b * Q * (2 * Q / A + Math.Sqrt(19.6 * h));
        }

        public override List<string> simpleResultOutput()
        {
            List<string> result = new List<string>();
            result.Add("泵送混凝土出料口对水平模板的冲击力");
            result.Add("Ftmax=" + MathTools.RoundStr(Ftmax, false) + "kN");
            return result;
        }
    }
}
