/*
 * Checks an equal-area bar substitution: the total cross-section of n1 bars of diameter d1 is
 * compared with that of n2 bars of diameter d2, each as n·π·d²/4. calculation stores both areas
 * and the verdict isRight, which both output methods read, so it must run first. resultOutput
 * gives the same comparison as the simple output, with a leading rule line.
 */
using System;
using System.Collections.Generic;

namespace Algorithm
{
    /// <summary>
    /// 等面积代换
    /// 是否进行箍筋的校核
    /// </summary>
    public class EqaulAreaForRS : BasicClass
    {
        /// <summary>
        /// As1
        /// </summary>
        public double temp1;
        /// <summary>
        /// As2
        /// </summary>
        public double temp2;

        /// <summary>
        /// 原钢筋直径
        /// </summary>
        public double d1 = 16;
        /// <summary>
        /// 原钢筋根数
        /// </summary>
        public double n1 = 3;
        /// <summary>
        /// 钢筋直径
        /// </summary>
        public double d2 = 14;
        /// <summary>
        /// 钢筋根数
        /// </summary>
        public double n2 = 4;

        /// <summary>
        /// 计算结果
        /// </summary>
        public bool isRight;

        public override void calculation()
        {
            temp1 = n1 * d1 * d1 * Math.PI / 4;
            temp2 = n2 * d2 * d2 * Math.PI / 4;
            // Equal areas pass. Defaults: 3 × π × 16²/4 ≈ 603.19 against 4 × π × 14²/4 ≈ 615.75,
            // so isRight is true.
            if (temp1 <= temp2)
            {
                isRight = true;
            }
            else
            {
                isRight = false;
            }
        }

        public override List<string> simpleResultOutput()
        {
            List<string> simple_result = new List<string>();
            if (isRight)
            {
                // The simplified format rounds to MathTools.Decimal places and drops trailing
                // zeros, giving 603.186≤615.752 with the defaults.
                simple_result.Add(MathTools.RoundStr(temp1, true) + "≤" + MathTools.RoundStr(temp2, true));
                simple_result.Add($"∴代换后的钢筋满足要求");
            }
            else
            {
                simple_result.Add(MathTools.RoundStr(temp1, true) + "＞" + MathTools.RoundStr(temp2, true));
                simple_result.Add($"∴代换后的钢筋不满足要求");

            }
            return simple_result;
        }

        public override List<string> resultOutput()
        {
            List<string> result = new List<string>();
            // The rule line comes first; the comparison and verdict lines repeat the simple output
            // with different conclusion wording.
            result.Add("钢筋等面积代换，根据As1≤As2");
            if (isRight)
            {
                result.Add(MathTools.RoundStr(temp1, true) + "≤" + MathTools.RoundStr(temp2, true));
                result.Add($"经计算，代换后的钢筋满足要求");
            }
            else
            {
                result.Add(MathTools.RoundStr(temp1, true) + "＞" + MathTools.RoundStr(temp2, true));
                result.Add($"经计算，代换后的钢筋不满足要求");

            }

            return result;
        }
    }
}
