using System;
using System.Collections.Generic;

namespace Algorithm
{
    public class ConeStorageBin : BasicClass
    {
        public enum ConeStorageBinType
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

        public ConeStorageBinType type = ConeStorageBinType.Mix;

        public double V;
        /// <summary>
        /// 料仓锥体大口直径
        /// </summary>
        public double D = 3;
        /// <summary>
        /// 料仓锥体小口直径
        /// </summary>
        public double d = 0.25;
        /// <summary>
        /// 倒锥体高
        /// </summary>
        public double H = 4;
        /// <summary>
        /// 1加上物料松散系数
        /// </summary>
        public double K = 0.83;

        /// <summary>
        /// 混料仓
        /// </summary>
        public double H1 = 4;
        /// <summary>
        /// 混料仓
        /// </summary>
        public double H2 = 2;

        public override void calculation()
        {
            if (type == ConeStorageBinType.General)
            {
                // Cone frustum volume πH/12 × (D² + d² + Dd). Defaults: π × 4/12 × (9 + 0.0625 +
                // 0.75) × 0.83 ≈ 8.53 m³.
                V = Math.PI * H / 12 * (D * D + d * d + D * d) * K;
            }
            else
            {
                // A frustum of height H2 plus a cylinder of diameter D and height H1. H is ignored
                // here.
                V = (Math.PI / 12 * (D * D + D * d + d * d) * H2 + Math.PI / 4 * D * D * H1) * K;
            }
        }
        public override List<string> simpleResultOutput()
        {
            List<string> simple_result = new List<string>();
            if (type == ConeStorageBinType.General)
            {
                simple_result.Add("料仓有效容积V=" + MathTools.RoundStr(V) + "m³");
            }
            else
            {
                simple_result.Add("混合料仓有效容积V=" + MathTools.RoundStr(V) + "m³");

            }
            return simple_result;
        }
    }
}
