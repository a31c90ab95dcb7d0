/*
 * Computes a stress p from the areas, moduli and unit weights of three parts, plus a height H and
 * the factors a and e. The peeningType setter presets a and e. calculation scales the moduli by
 * 1000 locally, combines two ratio terms and a square-root term, and then stores p for display.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class PeeningStressForPP : BasicClass
    {
        public enum PeeningType
        {
            FreeFall,
            DieselEngine,
            UserDefine
        }

        public double p;

        public double AH = 0.1296;
        public double AC = 0.16;
        public double A = 0.1225;
        public double EH = 210000;
        public double EC = 10000;
        public double E = 21000;
        public double densityH = 25;
        public double densityC = 1;
        public double densityP = 36.75;
        public double H = 0.5;
        private PeeningType m_peeningType = PeeningType.DieselEngine;
        public double a = 1.4;
        public double e = 0.8;
        public PeeningStressForPP() { }

        public PeeningType peeningType
        {
            get
            {
                return m_peeningType;
            }
            set
            {
                m_peeningType = value;

                // Only FreeFall gets 1.0 and 0.6. DieselEngine and UserDefine both reset a and e
                // to 1.4 and 0.8, so custom values must be assigned after this property.
                if (m_peeningType == PeeningType.FreeFall)
                {
                    a = 1.0;    //提高a会增大p，提高e会增大p
                    e = 0.6;
                }
                else
                {
                    a = 1.4;
                    e = 0.8;
                }
            }
        }

        public override void calculation()
        {
            // These locals shadow the fields with values scaled by 1000 and leave the fields
            // unchanged, so repeated calls do not keep scaling them.
            double EH = this.EH * 1000;
            double EC = this.EC * 1000;
            double E = this.E * 1000;

            double temp1 = 1 + (AC / AH) * Math.Sqrt(EC * densityC / (EH * densityH));
            double temp2 = 1 + (A / AC) * Math.Sqrt(E * densityP / (EC * densityC));
            double temp3 = Math.Sqrt(2 * e * E * densityP * H);
            // With the defaults, temp1 ≈ 1.054, temp2 ≈ 7.726 and temp3 ≈ 24848, so p ≈ 1.4 ×
            // 24848 / 8.142 ≈ 4272.
            p = a * temp3 / (temp1 * temp2);
        }

        public override List<string> simpleResultOutput()
        {
            List<string> result = new List<string>();
            result.Add("采用冲击波动方程式的方法，");
            result.Add("桩的锤击压应力σp=" + MathTools.RoundStr(p, false) + "kPa");
            return result;
        }
    }
}
