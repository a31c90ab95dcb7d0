using System.Collections.Generic;

namespace Algorithm
{
    public class SystemForTWS : BasicClass
    {
        public enum CalculationType
        {
            WaterTower,
            WaterUser
        }

        public CalculationType type;
        /// <summary>
        /// Z1 水塔高度 或 Z户 = 5
        /// </summary>
        public double Z1 = 5;
        /// <summary>
        /// Z2 泵房高度 或 Z泵 = 3
        /// </summary>
        public double Z2 = 3;
        /// <summary>
        /// H1 死水位高度 或 H户 = 6
        /// </summary>
        public double H1 = 6;
        /// <summary>
        /// a 安全水柱 或污水池高度 = 2
        /// </summary>
        public double a = 2;
        /// <summary>
        /// ∑h‘ 水程损失总和 或 ∑h
        /// </summary>
        public double sumOfLoss = 12;
        /// <summary>
        /// h 吸
        /// </summary>
        public double h = 2;
        /// <summary>
        /// 扬程
        /// </summary>
        public double H;

        public SystemForTWS() : base()
        {

        }

        public override void calculation()
        {
            if (type == CalculationType.WaterUser)
            {
                // This overwrites the field, so a later WaterTower run on the same object uses a =
                // 0 unless a is set again.
                a = 0;
            }
            // The defaults give 5 − 3 + 6 + 2 + 12 + 2 = 24 m for WaterTower and 22 m for
            // WaterUser.
            H = Z1 - Z2 + H1 + a + sumOfLoss + h;
        }

        public override List<string> simpleResultOutput()
        {
            List<string> strs = new List<string>();
            if (type == CalculationType.WaterTower)
            {
                strs.Add("将水送至水塔时的扬程H");
                strs.Add("=(Z塔-Z泵)+H塔+a+∑h'+h吸)");
            }
            else
            {
                strs.Add("将水直接送至用户时的扬程H");
                strs.Add("=(Z户-Z泵)+H户+∑h+h吸)");
            }
            strs.Add("=" + MathTools.RoundStr(H, false) + "m");
            return strs;
        }
    }
}
