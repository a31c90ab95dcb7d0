/*
 * Computes the tensioned anchorage length la from the basic length α·fy/ft·d, then applies
 * correction factors chosen by bar diameter, seismic grade, epoxy coating, bending and small
 * cover. calculation rebuilds coefs with each factor it applies. Both output methods read multiple
 * and la, and resultOutput also reads coefs, so calculation must run first or resultOutput fails
 * on a null list.
 */
using System;
using System.Collections.Generic;

namespace Algorithm
{
    /// <summary>
    /// 钢筋锚固长度
    /// </summary>
    public class ReinforementAnchorageLength : BasicClass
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
        ///受拉钢筋的锚固长度
        /// </summary>
        public double la;
        /// <summary>
        ///la是d的多倍数结果
        /// </summary>
        public double multiple;

        /// <summary>
        ///系数相乘的结果
        /// </summary>
        public List<double> coefs;
        /// <summary>
        ///钢筋直径
        /// </summary>
        public double d = 28;

        /// <summary>
        ///抗震等级
        /// </summary>
        public EarthquakeType earthquakeType = EarthquakeType.None;

        /// <summary>
        ///钢筋类型
        /// </summary>
        private SteelBarType m_barType = SteelBarType.HRB500;
        /// <summary>
        ///fy
        /// </summary>
        public double fy = 435;
        /// <summary>
        ///混凝土类型
        /// </summary>
        private ConcreteType m_concreteType = ConcreteType.C40;
        /// <summary>
        ///ft
        /// </summary>
        public double ft = 1.71;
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

        ///<summary>
        /// 计算过程
        ///</summary>
        public override void calculation()
        {
            // α here comes from the bar type: 0.16 for HPB300 and 0.14 otherwise.
            double a = 0.14;
            if (barType == SteelBarType.HPB300)
            {
                a = 0.16;
            }
            la = a * fy / ft * d;
            // The basic length is snapped to a whole multiple of d before any factor; the defaults
            // give 0.14 × 435 / 1.71 ≈ 35.61, so 36d = 1008 mm.
            multiple = Math.Round(la / d, 0, MidpointRounding.AwayFromZero);
            la = multiple * d;
            coefs = new List<double>();
            // For d over 25 the factor 1.1 is applied and the result snapped again: 1008 × 1.1 =
            // 1108.8, 39.6 rounds to 40, and la = 1120.
            if (d > 25)
            {
                la = la * 1.1;
                coefs.Add(1.1);
                multiple = Math.Round(la / d, 0, MidpointRounding.AwayFromZero);
                la = multiple * d;
            }
            // Grades Four and None multiply by 1 and add nothing to coefs, so the printed chain
            // shows only factors that change la.
            switch (earthquakeType)
            {
                case EarthquakeType.Four:
                case EarthquakeType.None:
                    la *= 1;
                    break;
                case EarthquakeType.One:
                case EarthquakeType.Two:
                    la *= 1.15;
                    coefs.Add(1.15);
                    break;
                case EarthquakeType.Three:
                    la *= 1.05;
                    coefs.Add(1.05);
                    break;
                default:
                    break;
            }
            // The remaining factors multiply la directly, with no snapping in between; only the
            // final multiple is rounded.
            if (isEpoxyResin)
            {
                coefs.Add(1.25);
                la = la * 1.25;
            }
            if (isDeflected)
            {
                coefs.Add(1.1);
                la = la * 1.1;
            }
            // The cover factor applies only when isCSmall is set and c lies in [3, 5]; otherwise
            // neither la nor coefs change.
            if (isCSmall)
            {
                if (c >= 3 && c <= 5)
                {
                    double k = 0;
                    // Linear in c: 3 gives 0.8, 4 gives 0.75, 5 gives 0.7; coefs stores it rounded
                    // to two places.
                    k = 0.8 - 0.05 * (c - 3);
                    la = la * k;
                    coefs.Add(Math.Round(k, 2, MidpointRounding.AwayFromZero));
                }
            }
            // la is left unsnapped here, so la and multiple × d can differ; with the defaults both
            // end at 40d = 1120 mm.
            multiple = Math.Round(la / d, 0, MidpointRounding.AwayFromZero);
        }


        public override List<string> simpleResultOutput()
        {
            List<string> simple_result = new List<string>();

            // The diameter line restates the same 25 mm boundary that calculation uses for the 1.1
            // factor.
            if (d <= 25)
            {
                simple_result.Add("钢筋直径d≤25时，");
            }
            else
            {
                simple_result.Add("钢筋直径d＞25时，");
            }
            switch (earthquakeType)
            {
                case EarthquakeType.None:
                    simple_result.Add("受拉钢筋的锚固长度la");
                    break;
                case EarthquakeType.One:
                case EarthquakeType.Two:
                case EarthquakeType.Three:
                    simple_result.Add("受拉钢筋的抗震锚固长度laE=");
                    break;
                case EarthquakeType.Four:
                    simple_result.Add("受拉钢筋的抗震锚固长度laE=la");
                    break;
                default:
                    break;
            }
            simple_result.Add($"={multiple}d");
            // The threshold test reads la, while the printed length is multiple × d.
            if (la < 200)
            {
                simple_result.Add($"={MathTools.RoundStr(multiple * d, true)}mm＜200mm");
            }
            else
            {
                simple_result.Add($"={MathTools.RoundStr(multiple * d, true)}mm≥200mm");
            }
            return simple_result;
        }

        public override List<string> resultOutput()
        {
            List<string> result = new List<string>();
            if (d <= 25)
            {
                result.Add("钢筋直径d≤25时，");
            }
            else
            {
                result.Add("钢筋直径d＞25时，");
            }
            switch (earthquakeType)
            {
                case EarthquakeType.None:
                    result.Add("受拉钢筋的锚固长度la=ζa×lab");
                    break;
                case EarthquakeType.One:
                case EarthquakeType.Two:
                case EarthquakeType.Three:
                    result.Add("受拉钢筋的抗震锚固长度laE=ζaE×la");
                    break;
                case EarthquakeType.Four:
                    result.Add("受拉钢筋的抗震锚固长度laE=la");
                    break;
                default:
                    break;
            }
            string coefResult = string.Empty;
            // Each factor is followed by ×, so with the defaults the line reads =1.1×lab; an empty
            // list gives =lab.
            foreach (var item in coefs)
            {
                coefResult += item + "×";
            }
            result.Add("=" + coefResult + "lab");
            result.Add($"={multiple}d");
            if (la < 200)
            {
                result.Add($"={MathTools.RoundStr(multiple * d, true)}mm＜200mm");
            }
            else
            {
                result.Add($"={MathTools.RoundStr(multiple * d, true)}mm≥200mm");
            }
            return result;
        }
    }
}
