using System.Collections.Generic;

namespace Algorithm
{
    /// <summary>
    /// 钻机钻速
    /// </summary>
    public class DiggingSpeed : BasicClass
    {
        /// <summary>
        ///余土机械化外运率的钻机钻速
        /// </summary>
        public double v;
        public double S = 1.9424;
        /// <summary>
        ///吸浆量
        /// </summary>
        public double Q = 108;
        /// <summary>
        ///排量利用率
        /// </summary>
        public double p = 0.7;
        /// <summary>
        ///混合泥液比重
        /// </summary>
        public double density1 = 1.25;
        /// <summary>
        ///废弃泥浆比重
        /// </summary>
        public double density2 = 1.45;
        /// <summary>
        ///土比重
        /// </summary>
        public double density3 = 1.85;

        ///<summary>
        /// 计算过程
        ///</summary>
        public override void calculation()
        {
            // With the defaults this is (1.45 - 1.25) / (0.85 × 1.9424) × 108 × 0.7 ≈ 9.157 m/h.
            // Densities equal to 1 for the soil or a zero S divide by zero.
            v = (density2 - density1) / ((density3 - 1) * S) * Q * p;
        }


        public override List<string> simpleResultOutput()
        {
            List<string> simple_result = new List<string>();
           
            simple_result.Add("多头钻成槽，应使挖槽速度与砂石泵排量相适应");

            // RoundStr always prints three decimals, so 9.157 stays "9.157" and 9.1 shows as
            // "9.100".
            simple_result.Add($"钻机钻速v={MathTools.RoundStr(v)}m/h");

            return simple_result;
        }


    }
}
