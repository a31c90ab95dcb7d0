/*
 * Computes a value s from Q, H, q, A and P and two factors, where m follows structureType and n
 * follows pileType. The backing fields are public, so assigning them directly skips the setters
 * and leaves m and n unchanged. The output method only formats s.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Algorithm
{
    public class PenetrationForPP : BasicClass
    {
        public enum StructureType
        {
            PermanentStructure,
            TemporaryStructure
        }

        public enum PileType
        {
            ConcreteWithTwine,
            ConcreteWithOak,
            WoodWithMat,
            WoodWithoutMat,
            UserDefine
        }

        /// <summary>
        /// The enum defaults, PermanentStructure and ConcreteWithTwine, agree with the initial m =
        /// 2 and n = 1.
        /// </summary>
        public StructureType m_structureType;
        public PileType m_pileType;
        public double s;
        public double Q = 18000;
        public double H = 1000;
        public double q = 30200;
        public double A = 122500;
        public double P = 145000;
        public double m = 2;
        public double n = 1;

        public PenetrationForPP() { }

        public StructureType structureType
        {
            get
            {
                return m_structureType;
            }
            set
            {
                m_structureType = value;
                if (m_structureType == StructureType.PermanentStructure)
                {
                    m = 2;
                }
                else
                {
                    m = 1.5;
                }
            }
        }
        public PileType pileType
        {
            get
            {
                return m_pileType;
            }
            set
            {
                m_pileType = value;
                // UserDefine has no case, so n keeps a value supplied by the caller.
                switch (m_pileType)
                {
                    case PileType.ConcreteWithTwine:
                    case PileType.WoodWithoutMat:
                        n = 1;
                        break;
                    case PileType.ConcreteWithOak:
                        n = 1.5;
                        break;
                    case PileType.WoodWithMat:
                        n = 0.8;
                        break;
                }
            }
        }

        public override void calculation()
        {
            // With the defaults, the numerator is 122500 × 18000 × 1000 × 24040 ≈ 5.30e16 and the
            // denominator is 290000 × 412500 × 48200 ≈ 5.77e15, so s ≈ 9.19.
            s = (n * A * Q * H * (Q + 0.2 * q)) / (m * P * (m * P + n * A) * (Q + q));
        }

        public override List<string> simpleResultOutput()
        {
            List<string> result = new List<string>();
            result.Add("当无试验资料或设计无规定时，");
            result.Add("可以用动力公式计算控制贯入度s");
            result.Add("=" + MathTools.RoundStr(s, false) + "mm");
            return result;
        }
    }
}
