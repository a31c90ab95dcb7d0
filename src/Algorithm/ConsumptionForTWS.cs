/*
 * Computes the temporary water demand for a construction site. It builds four partial flows q1–q4
 * from the entry lists and the scalar coefficients, and compares their sum with the
 * caller-supplied q5 to choose one of three formulas for the total Q. calculation() also sets
 * is1To4Small. Both output methods branch on is1To4Small and isSmall, so calculation() must run
 * first or the text reflects stale or default state.
 */
using System.Collections.Generic;

namespace Algorithm
{
    /// <summary>
    /// 施工现场临时用水量
    /// </summary>
    public class ConsumptionForTWS : BasicClass
    {
        /// <summary>
        /// 是否是5万平方以下
        /// </summary>
        public bool isSmall;

        public double q1;
        public double q2;
        public double q3;
        public double q4;
        public double q5;
        public double Q;
        /// <summary>
        /// 是否1到4都小于5
        /// </summary>
        public bool is1To4Small;

        /// <summary>
        /// Divisor shared by q1 and q3 only; q4 does not use it.
        /// </summary>
        public double t = 1.5;
        /// <summary>
        /// Each entry's nums must hold at least three values; for nums2 entries only the first two
        /// are read.
        /// </summary>
        public List<MultiNumber> nums1 = new List<MultiNumber>();
        public List<MultiNumber> nums2 = new List<MultiNumber>();
        public double P1 = 300;
        public double N3 = 30;
        public double P2 = 200;
        public double N4 = 110;
        public double K1 = 1.1;
        public double K2 = 1.5;
        public double K3 = 2;
        public double K4 = 1.3;
        public double K5 = 2;
        public double K6 = 1.1;

        public ConsumptionForTWS() : base()
        {

        }

        public override void calculation()
        {
            double sum = 0;
            foreach (var item in nums1)
            {
                double[] numsOfItem = item.nums;
                // A zero in nums[2] divides by zero and yields an infinite or NaN sum, because the
                // arithmetic is double and does not throw.
                sum += numsOfItem[0] * numsOfItem[1] / numsOfItem[2] / t;
            }
            // With both lists empty, q1 and q2 are 0. With the defaults, q3 = 300×30×1.3/1.5/28800
            // ≈ 0.271 and q4 = 200×110×2/86400 ≈ 0.509, so the sum is ≈ 0.78.
            q1 = K1 * sum * K2 / 28800;

            sum = 0;
            foreach (var item in nums2)
            {
                double[] numsOfItem = item.nums;
                sum += numsOfItem[0] * numsOfItem[1];
            }
            q2 = K1 * sum * K3 / 28800;
            q3 = P1 * N3 * K4 / t / 28800;
            q4 = P2 * N4 * K5 / 86400;

            sum = q1 + q2 + q3 + q4;
            // q5 is never computed here and must be set by the caller. With a sum of 0.78 and q5 =
            // 10, isSmall gives Q = 10×1.1 = 11, otherwise (10 + 0.39)×1.1 ≈ 11.43. If q5 were
            // 0.5, the else branch gives 0.78×1.1 ≈ 0.86.
            if (sum <= q5)
            {
                is1To4Small = true;
                if (isSmall)
                {
                    Q = q5 * K6;
                }
                else
                {
                    Q = (q5 + 0.5 * sum) * K6;
                }
            }
            else
            {
                is1To4Small = false;
                Q = sum * K6;
            }
        }

        /// <summary>
        /// Returns only the condition and the total; unlike the other branches, the isSmall branch
        /// prints no formula line.
        /// </summary>
        public override List<string> simpleResultOutput()
        {
            List<string> list = new List<string>();
            if (is1To4Small)
            {
                if (isSmall)
                {
                    list.Add("当(q1+q2+q3+q4)≤q5且现场面积小于5公顷时，");
                    list.Add("现场总用水量Q=" + MathTools.RoundStr(Q, false) + "L/s");
                }
                else
                {
                    list.Add("当(q1+q2+q3+q4)≤q5时，");
                    list.Add("Q=[q5+0.5(q1+q2+q3+q4)]×K6");
                    list.Add("=" + MathTools.RoundStr(Q, false) + "L/s");
                }
            }
            else
            {
                list.Add("当(q1+q2+q3+q4)＞q5时，");
                list.Add("Q=(q1+q2+q3+q4)×K6");
                list.Add("=" + MathTools.RoundStr(Q, false) + "L/s");
            }
            return list;
        }

        /// <summary>
        /// Lists q1–q5 first and then repeats the same branch text as simpleResultOutput.
        /// </summary>
        public override List<string> resultOutput()
        {
            List<string> list = new List<string>();
            list.Add("工程用水量q1=" + MathTools.RoundStr(q1) + "L/s");
            list.Add("机械用水量q2=" + MathTools.RoundStr(q2) + "L/s");
            list.Add("现场生活用水量q3=" + MathTools.RoundStr(q3) + "L/s");
            list.Add("生活区生活用水量q4=" + MathTools.RoundStr(q4) + "L/s");
            list.Add("消防用水量q5=" + MathTools.RoundStr(q5) + "L/s");

            if (is1To4Small)
            {
                if (isSmall)
                {
                    list.Add("当(q1+q2+q3+q4)≤q5且现场面积小于5公顷时，");
                    list.Add("现场总用水量Q=" + MathTools.RoundStr(Q, false) + "L/s");
                }
                else
                {
                    list.Add("当(q1+q2+q3+q4)≤q5时，");
                    list.Add("Q=[q5+0.5(q1+q2+q3+q4)]×K6");
                    list.Add("=" + MathTools.RoundStr(Q, false) + "L/s");
                }
            }
            else
            {
                list.Add("当(q1+q2+q3+q4)＞q5时，");
                list.Add("Q=(q1+q2+q3+q4)×K6");
                list.Add("=" + MathTools.RoundStr(Q, false) + "L/s");
            }
            return list;
        }


    }
}
