/*
 * Computes the effective volume V of a pyramid-frustum storage bin, optionally topped by a prism,
 * and reports it as one line; calculation must run before simpleResultOutput. type starts at
 * General, the enum's first member.
 */
using System.Collections.Generic;

namespace Algorithm
{
    /// <summary>
    /// 角锥形料仓
    /// </summary>
    public class PyramidStorageBin : BasicClass
    {
        /// <summary>
        /// 料仓形状类型
        /// </summary>
        public PyramidStorageBinType type;
        public enum PyramidStorageBinType
        {
            /// <summary>
            /// 一般料仓
            /// </summary>
            General,
            /// <summary>
            /// 混合料仓
            /// </summary>
            Mix,
        }

        /// <summary>
        /// 料仓有效容积
        /// </summary>
        public double V;
        /// <summary>
        /// 仓底内部长
        /// </summary>
        public double A = 0.45;
        /// <summary>
        /// 仓底内部宽
        /// </summary>
        public double B = 0.45;
        /// <summary>
        /// 角锥体高
        /// </summary>
        public double H = 3;
        /// <summary>
        /// 顶口尺寸-长
        /// </summary>
        public double Aa = 4;
        /// <summary>
        /// 顶口尺寸-宽
        /// </summary>
        public double Bb = 4;
        /// <summary>
        /// 1加上物料松散系数
        /// </summary>
        public double K = 0.85;

        /// <summary>
        /// 混料仓
        /// </summary>
        public double H1 = 2.5;
        /// <summary>
        /// 混料仓
        /// </summary>
        public double H2 = 0.5;



        public override void calculation()
        {
            if (type == PyramidStorageBinType.General)
            {
                // Prismoid formula H/6·(A·B + Aa·Bb + (A+Aa)(B+Bb)), scaled by K; the defaults
                // give 3/6 × 36.005 × 0.85 ≈ 15.302.
                V = H / 6 * (A * B + Aa * Bb + (A + Aa) * (B + Bb)) * K;
            }
            else
            {
                // Mix uses H2 for the frustum plus a prism Aa·Bb·H1 on top, and H is ignored; the
                // defaults give (0.5/6 × 36.005 + 16 × 2.5) × 0.85 ≈ 36.550.
                V = (H2 / 6 * (A * B + Aa * Bb + (A + Aa) * (B + Bb)) + Aa * Bb * H1) * K;
            }
        }
        public override List<string> simpleResultOutput()
        {
            List<string> simple_result = new List<string>();
            if (type == PyramidStorageBinType.General)
            {
                simple_result.Add("角锥形料仓有效容积V=" + MathTools.RoundStr(V) + "m³");
            }
            else
            {
                simple_result.Add("角锥形混合料仓有效容积V=" + MathTools.RoundStr(V) + "m³");

            }
            return simple_result;
        }
    }
}
