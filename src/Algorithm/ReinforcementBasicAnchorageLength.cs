/*
 * Computes the basic anchorage length of a tensioned bar as α·fy/ft·d and reports it as a rounded
 * multiple of d and in millimetres. α, fy and ft are each refreshed by a setter for bar shape,
 * steel type or concrete type, but they remain public fields, so the last write wins. calculation
 * must run before output.
 */
using System;
using System.Collections.Generic;

namespace Algorithm
{
    /// <summary>
    /// 受拉钢筋的基本锚固长度
    /// 见混凝土结构学习指导
    /// </summary>
    public class ReinforcementBasicAnchorageLength : BasicClass
    {
        public enum SizeType
        {
            Smooth,//光面
            Ribbed,//带肋
            Screw,//螺旋肋
            ThreeSteelStrand,//三股钢绞线
            SevenSteelStrand,//七股钢绞线
        }
        /// <summary>
        /// 钢筋外形系数
        /// </summary>
        public double a = 0.14;
        /// <summary>
        /// 钢筋外形类型
        /// </summary>
        private SizeType m_sizeType = SizeType.Ribbed;


        /// <summary>
        ///钢筋直径
        /// </summary>
        public double d = 28;
        /// <summary>
        /// 受拉钢筋的基本锚固长度
        /// </summary>
        public double la;
        /// <summary>
        ///la是d的多倍数结果
        /// </summary>
        public double multiple;

        /// <summary>
        ///fy
        /// </summary>
        public double fy = 300;
        /// <summary>
        ///ft
        /// </summary>
        public double ft = 1.27;
        /// <summary>
        ///钢筋类型
        /// </summary>
        private SteelBarType m_barType = SteelBarType.HRB335;
        /// <summary>
        ///混凝土类型
        /// </summary>
        private ConcreteType m_concreteType = ConcreteType.C25;

        /// <summary>
        ///调用set会改变a
        /// </summary>
        public SizeType sizeType
        {
            get
            {
                return m_sizeType;
            }
            set
            {
                m_sizeType = value;
                // Smooth bars and three-wire strand share a coefficient; an unlisted value leaves
                // a unchanged.
                switch (m_sizeType)
                {
                    case SizeType.Smooth:
                    case SizeType.ThreeSteelStrand:
                        this.a = 0.16;
                        break;
                    case SizeType.Ribbed:
                        this.a = 0.14;
                        break;
                    case SizeType.Screw:
                        this.a = 0.13;
                        break;
                    case SizeType.SevenSteelStrand:
                        this.a = 0.17;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 调用set会改变fy
        /// </summary>
        public SteelBarType barType
        {
            get
            {
                return m_barType;
            }
            set
            {
                m_barType = value;
                // fy follows the bar type only when this setter runs; a later direct write to fy
                // replaces it.
                fy = MaterialTable.getFyOfSteelBar(m_barType);
            }
        }
        /// <summary>
        /// 调用set会改变ft
        /// </summary>
        public ConcreteType concreteType
        {
            get
            {
                return m_concreteType;
            }
            set
            {
                m_concreteType = value;
                ft = MaterialTable.getFtOfConcrete(m_concreteType);
            }
        }

        ///<summary>
        /// 计算过程
        ///</summary>
        public override void calculation()
        {
            // With the defaults, 0.14 × 300 / 1.27 × 28 ≈ 926.0 mm.
            la = a * fy / ft * d;
            // la/d is rounded to a whole multiple, with midpoints going away from zero; 33.07
            // becomes 33.
            multiple = Math.Round(la / d, 0, MidpointRounding.AwayFromZero);
        }


        public override List<string> simpleResultOutput()
        {
            List<string> simple_result = new List<string>();
            simple_result.Add("受拉钢筋的基本锚固长度lab");

            // The formula line is fixed text and does not echo the numeric inputs.
            simple_result.Add("=α×fy/ft×d");
            simple_result.Add($"={multiple}d");

            // The millimetre figure is rebuilt from the rounded multiple, not from la: 33 × 28 =
            // 924, while la itself stays near 926.
            simple_result.Add($"={MathTools.RoundStr(multiple * d, true)}mm");

            return simple_result;
        }


    }
}
