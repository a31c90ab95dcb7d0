/*
 * Checks an equal-strength bar substitution: the sum of n·π·d²/4·fy over the original bars is
 * compared with the same sum over one or two replacement groups. Each bar type setter refreshes
 * its fy from MaterialTable, while the fy fields stay public and the last write wins. calculation
 * stores both sums and isRight, which the two output methods read, so it must run first.
 */
using System;
using System.Collections.Generic;

namespace Algorithm
{
    /// <summary>
    /// 等强度代换
    /// 是否进行箍筋的校核
    /// </summary>
    public class EqaulStrengthForRS : BasicClass
    {
        /// <summary>
        /// ∑As1fy1
        /// </summary>
        public double temp1;
        /// <summary>
        /// ∑As2fy2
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
        /// 原钢筋类型
        /// </summary>
        private SteelBarType m_barType1 = SteelBarType.HRB335;
        /// <summary>
        /// 原钢筋fy
        /// </summary>
        public double fy1 = 300;
        /// <summary>
        /// 钢筋直径
        /// </summary>
        public double d2 = 18;
        /// <summary>
        /// 钢筋根数
        /// </summary>
        public double n2 = 2;
        /// <summary>
        /// 钢筋fy
        /// </summary>
        public double fy2 = 270;
        /// <summary>
        /// 是否是两种型号的钢筋
        /// </summary>
        public bool isTwoType = true;
        /// <summary>
        /// 钢筋直径
        /// </summary>
        public double d3 = 16;
        /// <summary>
        /// 钢筋根数
        /// </summary>
        public double n3 = 1;
        /// <summary>
        /// 钢筋fy
        /// </summary>
        public double fy3 = 270;

        /// <summary>
        /// 计算结果
        /// </summary>
        public bool isRight;

        /// <summary>
        /// 调用set会改变fy
        /// </summary>
        public SteelBarType barType1
        {
            get
            {
                return m_barType1;
            }
            set
            {
                m_barType1 = value;
                // fy1 follows the chosen type only at the moment of setting; a later direct write
                // to fy1 overrides it, and fy2 and fy3 keep their initial 270 until barType2 or
                // barType3 is assigned.
                fy1 = MaterialTable.getFyOfSteelBar(m_barType1);
            }
        }
        /// <summary>
        /// 调用set会改变fy
        /// </summary>
        public SteelBarType barType2
        {
            get
            {
                return m_barType2;
            }
            set
            {
                m_barType2 = value;
                fy2 = MaterialTable.getFyOfSteelBar(m_barType2);
            }
        }
        /// <summary>
        /// 调用set会改变fy
        /// </summary>
        public SteelBarType barType3
        {
            get
            {
                return m_barType3;
            }
            set
            {
                m_barType3 = value;
                fy3 = MaterialTable.getFyOfSteelBar(m_barType3);
            }
        }


        /// <summary>
        /// 钢筋i类型
        /// </summary>
        private SteelBarType m_barType2;
        /// <summary>
        /// 钢筋i类型
        /// </summary>
        private SteelBarType m_barType3;

        public override void calculation()
        {
            // With the defaults, temp1 = 3 × π × 16²/4 × 300 ≈ 180,956.
            temp1 = n1 * d1 * d1 * fy1 * Math.PI / 4;
            temp2 = n2 * d2 * d2 * fy2 * Math.PI / 4;
            // When isTwoType is false the third group (d3, n3, fy3) is ignored entirely. The
            // defaults give 2 × π × 18²/4 × 270 ≈ 137,413 plus 1 × π × 16²/4 × 270 ≈ 54,287, about
            // 191,700.
            if (isTwoType)
            {
                temp2 += n3 * d3 * d3 * fy3 * Math.PI / 4;
            }
            // Equal sums pass; with the defaults 180,956 ≤ 191,700, so isRight is true.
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
                // Both sums are rounded to MathTools.Decimal places with trailing zeros dropped
                // before printing.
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
            // resultOutput repeats the simple comparison after this rule line and words the
            // conclusion differently.
            result.Add("钢筋等强度代换，根据∑As1fy1≤∑As2fy2");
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
