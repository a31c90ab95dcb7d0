/*
 * Converts an earth volume among three states V1, V2 and V3 using K1 (from V1 to V2) and K2 (from
 * V1 to V3). calculation writes only the fields that the chosen type produces, and it routes
 * conversions between V2 and V3 through V1. simpleResultOutput prints the formula and value for
 * that same type, so type must not change between the two calls.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class EarthworkQuantity : BasicClass
    {
        public enum CalculationType
        {
            V1ToV2,
            V1ToV3,
            V2ToV1,
            V3ToV1,
            V2ToV3,
            V3ToV2,
        }

        /// <summary>
        /// If left unset, this is V1ToV2, the first enum member.
        /// </summary>
        public CalculationType type;
        public double K1 = 1.16;
        public double K2 = 1.03;
        public double V1 = 1;
        public double V2 = 1;
        public double V3 = 1;

        public EarthworkQuantity() { }

        public override void calculation()
        {
            switch (type)
            {
                // Fields not written by the chosen case keep their old values, which may come from
                // an earlier run.
                case CalculationType.V1ToV2:
                    V2 = V1 * K1;
                    break;
                case CalculationType.V1ToV3:
                    V3 = V1 * K2;
                    break;
                case CalculationType.V2ToV1:
                    // A K1 of zero makes the double division yield infinity, or NaN when V2 is
                    // also zero.
                    V1 = V2 / K1;
                    break;
                case CalculationType.V3ToV1:
                    V1 = V3 / K2;
                    break;
                case CalculationType.V2ToV3:
                    // V2 and V3 share no direct factor, so the source is first turned back into
                    // V1, which overwrites V1 as a side effect. For example, V2 = 1.16 gives V1 =
                    // 1, and then V3 = 1.03.
                    V1 = V2 / K1;
                    V3 = V1 * K2;
                    break;
                case CalculationType.V3ToV2:
                    V1 = V3 / K2;
                    V2 = V1 * K1;
                    break;
            }
        }

        public override List<string> simpleResultOutput()
        {
            List<string> result = new List<string>();
            // Each case prints the same steps that calculation performed, including the
            // intermediate V1 for the two-step conversions.
            switch (type)
            {
                case CalculationType.V1ToV2:
                    result.Add("V2 = V1 × K1");
                    result.Add("=" + MathTools.RoundStr(V2, false) + "m³");
                    break;
                case CalculationType.V1ToV3:
                    result.Add("V3 = V1 × K2");
                    result.Add("=" + MathTools.RoundStr(V3, false) + "m³");
                    break;
                case CalculationType.V2ToV1:
                    result.Add("V1 = V2 / K1");
                    result.Add("=" + MathTools.RoundStr(V1, false) + "m³");
                    break;
                case CalculationType.V3ToV1:
                    result.Add("V1 = V3 / K2");
                    result.Add("=" + MathTools.RoundStr(V1, false) + "m³");
                    break;
                case CalculationType.V2ToV3:
                    result.Add("V1 = V2 / K1");
                    result.Add("=" + MathTools.RoundStr(V1, false) + "m³");
                    result.Add("V3 = V1 × K2");
                    result.Add("=" + MathTools.RoundStr(V3, false) + "m³");
                    break;
                case CalculationType.V3ToV2:
                    result.Add("V1 = V3 / K2");
                    result.Add("=" + MathTools.RoundStr(V1, false) + "m³");
                    result.Add("V2 = V1 × K1");
                    result.Add("=" + MathTools.RoundStr(V2, false) + "m³");
                    break;
            }
            return result;
        }
    }
}
