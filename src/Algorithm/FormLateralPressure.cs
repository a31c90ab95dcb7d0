/*
 * Computes a pressure F as the smaller of an expression in t0, b and √V and the product densityc ×
 * H, then derives h = F / densityc. Two properties feed the inputs: slumpType sets b, and timeType
 * decides whether t0 is derived from T. Set them before assigning any custom b or t0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class FormLateralPressure : BasicClass
    {
        public enum SlumpType
        {
            From50to90,
            From90to130,
            From130to180,
            UserDefine
        }

        public enum TimeType
        {
            WithData,
            WithoutData
        }

        /// <summary>
        /// This defaults to From50to90, which matches b = 0.85, because initializers do not run the
        /// setter.
        /// </summary>
        private SlumpType m_slumpType;
        public double F;
        public double h;

        public double densityc = 25;
        private TimeType m_timeType = TimeType.WithoutData;
        public double t0 = 5;
        public double T = 20;
        public double V = 2.5;
        public double H = 4.5;

        public double b = 0.85;

        public FormLateralPressure() { }

        public TimeType timeType
        {
            get
            {
                return m_timeType;
            }
            set
            {
                m_timeType = value;
                if (m_timeType == TimeType.WithoutData)
                {
                    // calculation recomputes t0 again, so a T changed after this setter still
                    // takes effect.
                    t0 = 200 / (T + 15);
                }
            }
        }

        public SlumpType slumpType
        {
            get
            {
                return m_slumpType;
            }
            set
            {
                m_slumpType = value;
                // UserDefine has no case, so b keeps whatever value was assigned to it.
                switch (slumpType)
                {
                    case SlumpType.From50to90:
                        b = 0.85;
                        break;
                    case SlumpType.From90to130:
                        b = 0.90;
                        break;
                    case SlumpType.From130to180:
                        b = 1.00;
                        break;
                }
            }
        }

        public override void calculation()
        {
            // Under WithoutData, a t0 entered by hand is overwritten. The defaults give 200 / 35 ≈
            // 5.71, and T = −15 would divide by zero.
            if (m_timeType == TimeType.WithoutData)
            {
                t0 = 200 / (T + 15);
            }

            double temp1 = 0.28 * densityc * t0 * b * Math.Sqrt(V);
            double temp2 = densityc * H;
            // With the defaults, 0.28 × 25 × 5.71 × 0.85 × √2.5 ≈ 53.8 is compared with 25 × 4.5 =
            // 112.5, so F ≈ 53.8 and h ≈ 2.15.
            F = temp1 < temp2 ? temp1 : temp2;
            h = F / densityc;
        }

        public override List<string> simpleResultOutput()
        {
            List<string> result = new List<string>();
            result.Add("混凝土作用于模板的最大侧压力标准值F");
            result.Add("=min{0.28γct0β√V,γcH}");
            result.Add("=" + MathTools.RoundStr(F, false) + "kN/㎡");
            result.Add("有效压头高度h=F/γc");
            result.Add("=" + MathTools.RoundStr(h, false) + "m");
            return result;
        }
    }
}
