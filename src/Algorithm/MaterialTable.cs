/*
 * Maps steel and concrete enum values to fixed design strengths, one switch per table. Any value
 * not listed falls to default and returns 0, which covers UserDefine in both enums as well as
 * ConcreteType.C10.
 */
namespace Algorithm
{
    /// <summary>
    /// 材料设计值表（GB 50010），单位N/mm²；自定义返回0，由调用者另行赋值
    /// </summary>
    public static class MaterialTable
    {
        /// <summary>
        /// 钢筋抗拉强度设计值fy
        /// </summary>
        public static double getFyOfSteelBar(SteelBarType type)
        {
            switch (type)
            {
                case SteelBarType.HPB300: return 270;
                case SteelBarType.HRB335: return 300;
                case SteelBarType.HRB400: return 360;
                case SteelBarType.HRB500: return 435;
                default: return 0;
            }
        }

        /// <summary>
        /// 混凝土轴心抗拉强度设计值ft
        /// </summary>
        public static double getFtOfConcrete(ConcreteType type)
        {
            switch (type)
            {
                // Values rise with grade, from 0.91 for C15 to 2.22 for C80.
                case ConcreteType.C15: return 0.91;
                case ConcreteType.C20: return 1.10;
                case ConcreteType.C25: return 1.27;
                case ConcreteType.C30: return 1.43;
                case ConcreteType.C35: return 1.57;
                case ConcreteType.C40: return 1.71;
                case ConcreteType.C45: return 1.80;
                case ConcreteType.C50: return 1.89;
                case ConcreteType.C55: return 1.96;
                case ConcreteType.C60: return 2.04;
                case ConcreteType.C65: return 2.09;
                case ConcreteType.C70: return 2.14;
                case ConcreteType.C75: return 2.18;
                case ConcreteType.C80: return 2.22;
                default: return 0;
            }
        }
    }
}
