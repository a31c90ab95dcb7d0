/*
 * Computes the tied lap length ll by running a ReinforementAnchorageLength with the same inputs,
 * then scaling its whole-d anchorage multiple by a lap factor interpolated from the lapped area
 * percentage. calculation must run before simpleResultOutput, which reads coef, multiple and ll.
 */
using System;
using System.Collections.Generic;

namespace Algorithm
{
    /// <summary>
    /// 钢筋绑扎搭接长度
    /// </summary>
    public class ReinforementJointLapLength : BasicClass
    {
        /// <summary>
        ///是否是环氧涂层钢筋
        /// </summary>
        public bool isEpoxyResin;
        /// <summary>
        ///是否弯折钢筋
        /// </summary>
        public bool isDeflected;
        /// <summary>
        ///保护层厚度是否小于5
        /// </summary>
        public bool isCSmall;
        /// <summary>
        ///受拉钢筋的绑扎长度
        /// </summary>
        public double ll;
        /// <summary>
        ///倍数
        /// </summary>
        public double multiple;
        /// <summary>
        ///纵向受拉钢筋搭接长度修正系数
        /// </summary>
        public double coef;
        /// <summary>
        ///钢筋直径
        /// </summary>
        public double d = 24;
        /// <summary>
        ///同一搭接区段钢筋面积占总面积的百分率
        /// </summary>
        public double percentageArea = 50;
        /// <summary>
        ///抗震等级
        /// </summary>
        public EarthquakeType earthquakeType = EarthquakeType.None;
        /// <summary>
        ///钢筋类型
        /// </summary>
        private SteelBarType m_barType = SteelBarType.HRB335;
        /// <summary>
        ///fy
        /// </summary>
        public double fy = 300;
        /// <summary>
        ///混凝土类型
        /// </summary>
        private ConcreteType m_concreteType = ConcreteType.C30;
        /// <summary>
        ///ft
        /// </summary>
        public double ft = 1.43;
        /// <summary>
        ///混凝土保护层厚度
        /// </summary>
        public double c = 5;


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

        public override void calculation()
        {
            // A fresh helper is built on each call, so no state carries over between calculations.
            ReinforementAnchorageLength anchorageLength = new ReinforementAnchorageLength();
            anchorageLength.d = d;
            anchorageLength.earthquakeType = earthquakeType;
            // barType is set before fy and concreteType before ft: each setter overwrites the
            // strength from MaterialTable, and the following assignment restores this object's own
            // value, so swapping the order would change the result.
            anchorageLength.barType = barType;
            anchorageLength.fy = fy;
            anchorageLength.concreteType = concreteType;
            anchorageLength.ft = ft;
            anchorageLength.isEpoxyResin = isEpoxyResin;
            anchorageLength.isDeflected = isDeflected;
            anchorageLength.isCSmall = isCSmall;
            anchorageLength.c = c;
            // Lap factor table: 25% or less gives 1.2, 50% gives 1.4, and 100% or more gives 1.6,
            // with linear values between; for example, 75% gives 1.5.
            InterpolationTools tool = new InterpolationTools(3);
            tool.setParas(25, 50, 100);
            tool.setValues(1.2, 1.4, 1.6);
            coef = tool.getValue(percentageArea);
            anchorageLength.calculation();
            // Uses the helper's rounded multiple rather than its la. Defaults: 0.14 × 300 / 1.43 ≈
            // 29.37 snaps to 29, and d = 24 needs no 1.1 factor, so ll = 1.4 × 29 × 24 = 974.4 mm.
            ll = coef * anchorageLength.multiple * d;
            // 974.4 / 24 = 40.6 rounds to 41, printed as 41 × 24 = 984 mm.
            multiple = Math.Round(ll / d, 0, MidpointRounding.AwayFromZero);
        }

        public override List<string> simpleResultOutput()
        {
            List<string> simple_result = new List<string>();
            switch (earthquakeType)
            {
                case EarthquakeType.None:
                    simple_result.Add("受拉钢筋的绑扎搭接长度ll=ζl×la");
                    simple_result.Add("=" + MathTools.SimplifyRoundStr(coef) + "la");
                    break;
                // Here grade Four takes the seismic wording together with grades One to Three.
                case EarthquakeType.One:
                case EarthquakeType.Two:
                case EarthquakeType.Three:
                case EarthquakeType.Four:
                    simple_result.Add("受拉钢筋的抗震绑扎搭接长度llE=ζllaE");
                    simple_result.Add("=" + MathTools.SimplifyRoundStr(coef) + "laE");
                    break;
                default:
                    break;
            }
            simple_result.Add("=" + multiple + "d");
            // As in the anchorage output, the 300 mm test reads ll while the printed figure is
            // multiple × d.
            if (ll < 300)
            {
                simple_result.Add("=" + MathTools.RoundStr(multiple * d, true) + "mm＜300mm");
            }
            else
            {
                simple_result.Add("=" + MathTools.RoundStr(multiple * d, true) + "mm≥300mm");
            }
            return simple_result;
        }
    }
}
