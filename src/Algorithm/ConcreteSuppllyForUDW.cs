/*
 * Computes the concrete supply (pouring) rate Q for a diaphragm wall panel as the product K·v1·L·B
 * and reports it as three display lines. The soil type setter is the only place K is derived.
 * calculation must run before simpleResultOutput, since the output reads the stored Q.
 */
using System.Collections.Generic;

namespace Algorithm
{
    /// <summary>
    ///地下连续墙混凝土供应能力
    /// </summary>
    public class ConcreteSuppllyForUDW : BasicClass
    {
        /// <summary>
        ///混凝土供应(浇筑)量
        /// </summary>
        public double Q;

        public enum SoilType 
        { 
            /// <summary>
            /// 粘土及粉质粘土
            /// </summary>
            Silt,

            /// <summary>
            /// 砂土
            /// </summary>
            Sand,
            /// <summary>
            /// 砾砂、砂卵石
            /// </summary>
            Gravel,
            /// <summary>
            /// 砾卵石
            /// </summary>
            GravelAndPebble,

            UserDefine,
        }


        /// <summary>
        /// Public field, so assigning it directly bypasses the setter below and leaves K unchanged;
        /// the initial Gravel value agrees with K's initial 1.15.
        /// </summary>
        public SoilType m_soilType = SoilType.Gravel;

        public SoilType soilType
        {
            get
            {
                return m_soilType;
            }
            set
            {
                // The new type is stored first, then K is overwritten from the table below; a
                // later direct write to K replaces this value, and UserDefine itself resets K to
                // 1.15.
                m_soilType = value;
                switch (m_soilType)
                {
                    case SoilType.Silt:
                        K = 1.05;
                        break;
                    case SoilType.Sand:
                        K = 1.10;
                        break;
                    case SoilType.Gravel:
                        K = 1.15;
                        break;
                    case SoilType.GravelAndPebble:
                        K = 1.20;
                        break;
                    case SoilType.UserDefine:
                        K = 1.15;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        ///供应(浇筑)能力开发系数
        /// </summary>
        public double K = 1.15;
        /// <summary>
        ///混凝土上升速度
        /// </summary>
        public double v1 = 3;
        /// <summary>
        ///待浇注槽段长度
        /// </summary>
        public double L = 5.43;
        /// <summary>
        ///地下连续墙厚度
        /// </summary>
        public double B = 0.8;

        ///<summary>
        /// 计算过程
        ///</summary>
        public override void calculation()
        {
            // With the defaults, Q = 1.15 × 3 × 5.43 × 0.8 = 14.9868, shown as 14.987 by RoundStr.
            Q = K * v1 * L * B;

        }

        public override List<string> simpleResultOutput()
        {
            List<string> simple_result = new List<string>();
            simple_result.Add("混凝土浇筑(供应)强度Q");
            simple_result.Add("=K×v1×L×B");
            // RoundStr writes exactly MathTools.Decimal places, so trailing zeros are kept.
            simple_result.Add("=" + MathTools.RoundStr(Q) + "m³/h");
            return simple_result;
        }


    }
}
