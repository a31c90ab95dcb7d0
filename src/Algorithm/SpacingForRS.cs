/*
 * Finds the largest bar spacing s2 after an equal-strength substitution by equating strength per
 * unit width: d1²·fy1·π/4/s1 for the original bars against the replacement bar's d2²·fy2·π/4
 * spread over s2. Both bar type setters refresh fy, which stays a public field; calculation must
 * run before either output.
 */
using System;
using System.Collections.Generic;

namespace Algorithm
{
    /// <summary>
    /// 钢筋间距校核
    /// 是否进行箍筋的校核
    /// </summary>
    public class SpacingForRS : BasicClass
    {
        /// <summary>
        /// 代换后的s2
        /// </summary>
        public double s2;

        /// <summary>
        /// 原钢筋直径
        /// </summary>
        public double d1 = 12;
        /// <summary>
        /// 原钢筋间距
        /// </summary>
        public double s1 = 220;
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
        public double d2 = 14;
        /// <summary>
        /// 钢筋fy
        /// </summary>
        public double fy2 = 270;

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
        /// 钢筋i类型
        /// </summary>
        private SteelBarType m_barType2;

        public override void calculation()
        {
            // An s1 of zero makes temp1 infinite and s2 zero rather than throwing.
            double temp1 = d1 * d1 * fy1 * Math.PI / (4 * s1);
            double temp2 = d2 * d2 * fy2 * Math.PI / 4;
            // Equivalent to s2 = d2²·fy2·s1 / (d1²·fy1); the defaults give 196 × 270 × 220 / (144
            // × 300) = 269.5.
            s2 = temp2 / temp1;
        }

        public override List<string> simpleResultOutput()
        {
            List<string> simple_result = new List<string>();
            // The cast truncates toward zero, so 269.5 is printed as 269 and the spacing is never
            // rounded up.
            simple_result.Add($"代换后的钢筋间距s≤{(int)s2}mm");
            return simple_result;
        }
        public override List<string> resultOutput()
        {
            List<string> result = new List<string>();
            result.Add("钢筋等强度代换，根据As1fy1/s1≤As2fy2/s2");
            result.Add($"经计算，代换后的钢筋间距s≤{(int)s2}mm");
            return result;
        }
    }
}
