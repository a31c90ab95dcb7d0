/*
 * Computes a stress from a combined temperature difference built from hydration heat, shrinkage
 * strain and an age-dependent modulus. Setting concreteType or constraintType writes Ec or R, so
 * set those properties before assigning any custom Ec or R. calculation fills T1, et, T2, Et,
 * deltaT and stress in that order, and each step reads the earlier ones. Both output methods only
 * format those fields, so calculation must run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class ConcreteCrackControl : BasicClass
    {
        public enum ExternalConstraintType
        {
            RockFoundation,
            SlidingCushion,
            SimpleFoundation,
            UserDefine
        }

        /// <summary>
        /// Multipliers applied to the shrinkage strain. Zero entries are skipped, and the array
        /// must be non-null because calculation iterates it directly.
        /// </summary>
        public double[] Ms;
        public double mc = 275;
        public double Q = 335;
        public double c = 0.96;
        public double m = 0.30;
        public double t = 15;
        public double density = 2400;
        public double T1;

        public double e = 0.000324;
        public double et;

        /// <summary>
        /// This default matches the C30 entry in the concreteType setter, because field
        /// initializers do not run that setter.
        /// </summary>
        public double Ec = 30000;
        //混凝土强度等级
        private ConcreteType m_concreteType = ConcreteType.C30;
        public ConcreteType concreteType
        {
            get
            {
                return m_concreteType;
            }
            set
            {
                m_concreteType = value;
                // A grade with no case here leaves Ec at its previous value.
                switch (m_concreteType)
                {
                    case ConcreteType.C75:
                        Ec = 14500;
                        break;
                    case ConcreteType.C10:
                        Ec = 17500;
                        break;
                    case ConcreteType.C15:
                        Ec = 22000;
                        break;
                    case ConcreteType.C20:
                        Ec = 25500;
                        break;
                    case ConcreteType.C25:
                        Ec = 28000;
                        break;
                    case ConcreteType.C30:
                        Ec = 30000;
                        break;
                    case ConcreteType.C35:
                        Ec = 31500;
                        break;
                    case ConcreteType.C40:
                        Ec = 32500;
                        break;
                    case ConcreteType.C45:
                        Ec = 33500;
                        break;
                    case ConcreteType.C50:
                        Ec = 34500;
                        break;
                    case ConcreteType.C55:
                        Ec = 35500;
                        break;
                    case ConcreteType.C60:
                        Ec = 36000;
                        break;
                }
            }
        }

        public ExternalConstraintType constraintType
        {
            get
            {
                return m_constraintType;
            }
            set
            {
                m_constraintType = value;
                // UserDefine has no case, so R keeps whatever value was assigned to it directly.
                switch (m_constraintType)
                {
                    case ExternalConstraintType.RockFoundation:
                        R = 1d;
                        break;
                    case ExternalConstraintType.SlidingCushion:
                        R = 0.32d;
                        break;
                    case ExternalConstraintType.SimpleFoundation:
                        R = 0.30d;
                        break;
                }
            }
        }
        public double T0 = 14;
        public double Th = 3;

        public double Et;

        public double a = 0.00001;

        public double T2;

        public double deltaT;
        public double St = 0.3;
        public double R = 0.32;
        /// <summary>
        /// The initial SlidingCushion agrees with the initial R = 0.32, because the initializer
        /// bypasses the setter.
        /// </summary>
        private ExternalConstraintType m_constraintType = ExternalConstraintType.SlidingCushion;
        public double v = 0.15;
        public double stress;

        public ConcreteCrackControl() { }

        public override void calculation()
        {
            // With the defaults, 1 − e^(−4.5) ≈ 0.9889, so T1 ≈ 275 × 335 × 0.9889 / 2304 ≈ 39.5.
            T1 = mc * Q * (1 - Math.Pow(Math.E, -m * t)) / (c * density);
            // et is reassigned here before the Ms loop, so repeated calls do not compound the
            // multipliers. The defaults give about 4.51e−5 before any multiplier.
            et = e * (1 - Math.Pow(Math.E, -0.01 * t));
            foreach (var item in Ms)
            {
                // A zero entry would otherwise reduce et, T2 and the shrinkage share of deltaT to
                // zero.
                if (item == 0)
                {
                    continue;
                }

                et *= item;
            }
            // With no non-zero multipliers, the defaults give T2 ≈ 4.51e−5 / 1e−5 ≈ 4.51.
            T2 = et / a;
            // The defaults give Et ≈ 30000 × (1 − e^(−1.35)) ≈ 22224.
            Et = Ec * (1 - Math.Pow(Math.E, -0.09 * t));
            // 2d/3 is floating division; an integer 2/3 would be 0 and would drop T1. The defaults
            // give 14 + 26.36 + 4.51 − 3 ≈ 41.9.
            deltaT = T0 + 2d / 3 * T1 + T2 - Th;
            // A positive deltaT yields a negative stress. The defaults give −0.22224 × 41.9 / 0.85
            // × 0.3 × 0.32 ≈ −1.05.
            stress = -Et * a * deltaT / (1 - v) * St * R;
        }

        public override List<string> simpleResultOutput()
        {
            List<string> result = new List<string>();
            result.Add("温度应力σ=" + MathTools.RoundStr(stress, false) + "N/mm²");
            result.Add("混凝土的最大综合温差ΔT=" + MathTools.RoundStr(deltaT, false) + "℃");
            return result;
        }

        public override List<string> resultOutput()
        {
            List<string> result = new List<string>();
            // t is concatenated with default double formatting, not rounded like the other values.
            result.Add("混凝土" + t + "d水化热绝热温度T=" + MathTools.RoundStr(T1, false) + "℃");
            result.Add("混凝土的收缩变形值ε=" + MathTools.RoundStr(et, false) + "，转换成当量温差为" + MathTools.RoundStr(T2, false) + "℃");
            result.Add("各龄期混凝土的弹性模量Et=" + MathTools.RoundStr(Et, false) + "N/mm²");
            result.Add("温度应力σ=" + MathTools.RoundStr(stress, false) + "N/mm²");
            result.Add("混凝土的最大综合温差ΔT=" + MathTools.RoundStr(deltaT, false) + "℃");
            return result;
        }
    }
}
