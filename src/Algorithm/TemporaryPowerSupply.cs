/*
 * Totals the power capacity needed from four load groups. Each group is weighted by its own K
 * factor, and the sum is scaled by K0.
 */
using System.Collections.Generic;

namespace Algorithm
{
    public class TemporaryPowerSupply : BasicClass
    {
        // 滑模混凝土一组所需总用电量
        public double P;
        public double K0 = 1.1;
        public double K1 = 0.5;
        public double K2 = 0.5;
        public double K3 = 0.8;
        public double K4 = 1;
        // 功率因数
        public double cos = 0.75;

        public double P1 = 180;
        public double P2 = 170;
        public double P3 = 30;
        public double P4 = 40;

        public TemporaryPowerSupply() : base()
        {

        }
        public override void calculation()
        {
            // Only the P1 term is divided by the power factor. With the defaults:
            // 1.1×(0.5×180/0.75 + 0.5×170 + 0.8×30 + 1×40) = 1.1×(120+85+24+40) = 295.9.
            P = K0 * (K1 * P1 / cos + K2 * P2 + K3 * P3 + K4 * P4);
        }

        public override List<string> simpleResultOutput()
        {
            List<string> strs = new List<string>();
            strs.Add("供电设备总需要容量P");
            strs.Add("=1.1(K1∑P1/cosΦ+K2∑P2+K3∑P3+K4∑P4)");
            strs.Add("=" + MathTools.RoundStr(P, false) + "kVA");
            return strs;
        }
    }
}
