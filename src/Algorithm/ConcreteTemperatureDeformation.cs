/*
 * Computes a length change deltaL as L × deltat × a, where the type property chooses the
 * coefficient a. The result is reported multiplied by 1000 under a millimetre label.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class ConcreteTemperatureDeformation : BasicClass
    {
        public enum CalculationType
        {
            Concrete,
            Steel,
            UserDefine
        }

        /// <summary>
        /// This defaults to Concrete, the first enum member, which agrees with the initial a =
        /// 0.00001.
        /// </summary>
        private CalculationType m_type;
        public double deltaL;

        public double deltat = 25;
        public double L = 30;
        public double a = 0.00001;

        public ConcreteTemperatureDeformation() { }

        public CalculationType type
        {
            get
            {
                return m_type;
            }
            set
            {
                m_type = value;
                // UserDefine has no case, so a keeps a value assigned by the caller. Set type
                // first and the custom a after it, or the setter will replace it.
                switch (m_type)
                {
                    case CalculationType.Concrete:
                        a = 0.00001;
                        break;
                    case CalculationType.Steel:
                        a = 0.000012;
                        break;
                }
            }
        }

        public override void calculation()
        {
            // With the defaults, 30 × 25 × 0.00001 = 0.0075, which is shown as 7.5 mm. Steel gives
            // 9.0 mm.
            deltaL = L * deltat * a;
        }

        public override List<string> simpleResultOutput()
        {
            List<string> result = new List<string>();
            // Because of the ×1000 before the mm label, deltaL and L are expected in metres.
            result.Add("混凝土温度变形值ΔL=" + MathTools.RoundStr(deltaL * 1000, true) + "mm");
            return result;
        }

        public override List<string> resultOutput()
        {
            List<string> result = new List<string>();
            result.Add("混凝土温度变形值ΔL");
            result.Add("=L×Δt×α");
            result.Add("=" + MathTools.RoundStr(deltaL * 1000, true) + "mm");
            return result;
        }
    }
}
