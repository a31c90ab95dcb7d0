/*
 * Computes the added length lz of a bar-end hook. The bend diameter D is first set from the bar
 * type as a multiple of d, then a hook-type formula combines D, d and the straight length lp.
 */
namespace Algorithm
{
    /// <summary>
    /// 光面钢筋端部提钩长度
    /// </summary>
    public class HookIncreaseLengthForRB : BasicClass
    {
        /// <summary>
        /// 钢筋类型
        /// </summary>
        public SteelBarType barType;
        /// <summary>
        /// 钢筋弯曲内侧半径
        /// </summary>
        public double D;


        /// <summary>
        /// 平直段长度
        /// </summary>
        public double lp;
        /// <summary>
        /// 增量结果
        /// </summary>
        public double lz;
        public enum HookType
        {
            SemiCircle,//半圆弯钩
            Right,//直弯钩
            Inclined,//斜弯钩
        }

        public HookType hookType;

        public double d;

        public HookIncreaseLengthForRB()
        {
        }

        /// <summary>
        /// Only HPB300, HRB335 and HRB400 set D; any other bar type leaves D at its previous value,
        /// which is zero on a new object.
        /// </summary>
        public void setD()
        {
            switch (barType)
            {
                case SteelBarType.HPB300:
                    D = 2.5 * d;
                    break;
                case SteelBarType.HRB335:
                    D = 4 * d;
                    break;
                case SteelBarType.HRB400:
                    D = 5 * d;
                    break;
            }
        }
        public void setlp()
        {
        }
        public override void calculation()
        {
            setD();
            switch (hookType)
            {
                case HookType.SemiCircle:
                    // Example: HRB335 with d = 20 gives D = 80, so a semicircle hook adds 85.68 +
                    // 11.42 = 97.1 plus lp.
                    lz = 1.071 * D + 0.571 * d + lp;
                    break;
                case HookType.Inclined:
                    lz = 0.678 * D + 0.178 * d + lp;
                    break;
                case HookType.Right:
                    lz = 0.285 * D - 0.215 * d + lp;
                    break;
                default:
                    break;
            }
        }
    }
}
