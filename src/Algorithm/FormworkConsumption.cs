/*
 * Computes U, an area per unit volume, using the formula that matches type. Only the UserDefine
 * case uses A and V; the other cases use shape dimensions.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class FormworkConsumption : BasicClass
    {
        public enum CalculationType
        {
            CircleColumn,
            RectangleColumn,
            RectangleBeam,
            Slab,
            Wall,
            UserDefine
        }

        public double U;

        public CalculationType type = CalculationType.RectangleBeam;
        public double A = 100;
        public double V = 20;
        public double a = 0.6;
        public double b = 0.3;
        public double h = 0.6;
        public double d = 0.1;
        public double d1 = 0.3;

        public FormworkConsumption() { }

        public override void calculation()
        {
            switch (type)
            {
                case CalculationType.CircleColumn:
                    // Only d matters here; d = 0.1 gives U = 40.
                    U = 4 / d;
                    break;
                case CalculationType.RectangleColumn:
                    U = 2 * (a + b) / (a * b);
                    break;
                case CalculationType.RectangleBeam:
                    // With the defaults, (1.2 + 0.3) / 0.18 ≈ 8.33.
                    U = (2 * h + b) / (b * h);
                    break;
                case CalculationType.Slab:
                    // d1 = 0.3 gives 3.33 here, and the Wall case below gives twice that, 6.67.
                    U = 1 / d1;
                    break;
                case CalculationType.Wall:
                    U = 2 / d1;
                    break;
                case CalculationType.UserDefine:
                    U = A / V;
                    break;
            }
        }

        public override List<string> simpleResultOutput()
        {
            List<string> result = new List<string>();
            result.Add("每1m³混凝土结构的模板用量U");
            // This formula line is fixed text; the value under it comes from whichever case ran.
            result.Add("=A/V");
            result.Add("=" + MathTools.RoundStr(U, false) + "㎡/m³");
            return result;
        }

    }
}
