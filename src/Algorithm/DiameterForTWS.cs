/*
 * Sizes a temporary supply pipe from a flow Q and a velocity v using d = √(4Q/(π·v·1000)).
 * Choosing a WaterType through the property presets v. calculation() must run before
 * simpleResultOutput reads d.
 */
using System;
using System.Collections.Generic;

namespace Algorithm
{
    public class DiameterForTWS : BasicClass
    {
        public double Q = 15;
        public double v = 1.5;
        public double d;
        /// <summary>
        /// 物质类型
        /// </summary>
        public enum WaterType
        {
            LifeAndConstruction,
            FireProtection,
            UserDefine
        }

        /// <summary>
        /// Being a public field, this can be assigned directly, which skips the velocity preset in
        /// the waterType setter.
        /// </summary>
        public WaterType m_waterType;

        public DiameterForTWS() : base()
        { }

        public WaterType waterType
        {
            get
            {
                return m_waterType;
            }

            set
            {
                m_waterType = value;
                // UserDefine has no case, so v keeps whatever value it had, including a
                // hand-entered one.
                switch (m_waterType)
                {
                    case WaterType.LifeAndConstruction:
                        v = 1.5;
                        break;
                    case WaterType.FireProtection:
                        v = 2.5;
                        break;
                }
            }
        }

        public override void calculation()
        {
            // With the defaults Q = 15 and v = 1.5: 60/(π×1500) ≈ 0.01273, and its square root
            // gives d ≈ 0.113.
            d = Math.Sqrt((4.0 * Q) / (Math.PI * v * 1000));
        }

        public override List<string> simpleResultOutput()
        {
            List<string> list = new List<string>();
            list.Add("现场临时供水网路需要管径d=" + MathTools.RoundStr(d, false) + "m");
            return list;
        }
    }
}
