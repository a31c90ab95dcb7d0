/*
 * Static helpers for rounding, string formatting and angle conversion used by the calculation
 * classes' outputs. The shared static Decimal sets the places for Round, RoundStr and the Str
 * methods built on them, so changing it affects every caller at once. Angle helpers convert among
 * decimal degrees, radians and degree-minute-second triples, with the sign carried by the first
 * nonzero component.
 */
using System;

namespace Algorithm
{
    /// <summary>
    /// 数学小工具
    /// </summary>
    public static class MathTools
    {
        /// <summary>
        ///取整的小数位数
        /// </summary>
        public static int Decimal = 3;
        /// <summary>
        /// 四舍五入
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public static double Round(double num)
        {
            // AwayFromZero resolves exact midpoints away from zero rather than to even; at zero
            // places 2.5 gives 3, not 2.
            return Math.Round(num, Decimal, MidpointRounding.AwayFromZero);
        }
        /// <summary>
        /// 自定义位数的四舍五入
        /// </summary>
        /// <param name="num"></param>
        /// <param name="Decimal">取整的小数位数</param>
        /// <returns></returns>
        public static double Round(double num, int Decimal)
        {
            return Math.Round(num, Decimal, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 封装讲double类型因浮点数精度问题导致的超多位小数转string类型后再变double
        /// </summary>
        /// <param name="num"></param>
        /// <param name="isSimplify"></param>
        /// <returns></returns>
        public static string RoundStr(double num, bool isSimplify = false)
        {
            if (isSimplify)
            {
                return SimplifyRoundStr(num);
            }
            else
            {
                // The fixed-point format always writes exactly Decimal places and keeps trailing
                // zeros (2.5 → "2.500"); it uses the current culture's decimal separator.
                return num.ToString($"f{Decimal}");
            }
        }

        public static string RoundStrWithSymbol(double num)
        {
            if (num > 0)
            {
                // Only positive values get an explicit plus; zero prints unsigned and negatives
                // carry the format's own minus.
                return $"+{num.ToString($"f{Decimal}")}";
            }
            return num.ToString($"f{Decimal}");
        }


        public static string SimplifyRoundStr(double num)
        {
            // Rounds first and then uses the default number format, so trailing zeros vanish: 2.5
            // gives "2.5" and 3.0 gives "3".
            return Round(num).ToString();
        }

        /// <summary>
        /// 角度转弧度
        /// </summary>
        /// <param name="deg"></param>
        /// <returns></returns>
        public static double Deg2Rad(double deg)
        {
            // deg × π / 180, so 180 gives π.
            return deg * Math.PI / 180;
        }

        public static string Deg2RadStr(double deg, bool isSimplify = false)
        {
            if (isSimplify)
            {
                return SimplifyRoundStr(Deg2Rad(deg));
            }
            return RoundStr(Deg2Rad(deg));
        }

        /// <summary>
        /// 度分秒转化为弧度
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        public static double Deg2Rad(double a, double b, double c)
        {
            // The three-argument overloads read degrees, minutes and seconds and go through
            // Sexagesimal2Decimal, so they share its sign rule.
            double deg = Sexagesimal2Decimal(a, b, c);
            return Deg2Rad(deg);
        }

        public static string Deg2RadStr(double a, double b, double c, bool isSimplify = false)
        {
            double deg = Sexagesimal2Decimal(a, b, c);
            return Deg2RadStr(deg, isSimplify);
        }


        /// <summary>
        /// 弧度转角度
        /// </summary>
        /// <param name="rad"></param>
        /// <returns></returns>
        public static double Rad2Deg(double rad)
        {
            return rad * 180 / Math.PI;
        }
        public static string Rad2DegStr(double rad, bool isSimplify = false)
        {
            if (isSimplify)
            {
                return SimplifyRoundStr(Rad2Deg(rad));
            }
            return RoundStr(Rad2Deg(rad));
        }


        /// <summary>
        /// 弧度转化为度分秒
        /// </summary>
        /// <param name="rad"></param>
        /// <returns></returns>
        public static int[] Rad2SexagesimalDeg(double rad)
        {
            return Decimal2Sexagesimal(Rad2Deg(rad));
        }

        public static string Rad2SexagesimalDegStr(double rad)
        {
            return Decimal2SexagesimalStr(Rad2Deg(rad));
        }




        /// <summary>
        /// 度分秒转化为小数的角度
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <returns></returns>
        public static double Sexagesimal2Decimal(double a, double b, double c)
        {
            // The sign is taken from the first nonzero component and the others are made absolute:
            // (−30, 15, 0) and (−30, −15, 0) both give −30.25, and (0, −30, 0) gives −0.5.
            bool isNeg = false;
            if (a < 0)
            {
                a = -a;
                isNeg = true;
                b = Math.Abs(b);
                c = Math.Abs(c);
            }
            else if (a == 0)
            {
                if (b < 0)
                {
                    isNeg = true;
                    b = -b;
                    c = Math.Abs(c);
                }
                else if (b == 0)
                {
                    if (c < 0)
                    {
                        isNeg = true;
                        c = -c;
                    }
                }
                else
                {
                    c = Math.Abs(c);
                }
            }
            else
            {
                b = Math.Abs(b);
                c = Math.Abs(c);
            }
            if (isNeg)
            {
                return -(a + b / 60 + c / 3600);
            }
            return a + b / 60 + c / 3600;

        }

        public static string Sexagesimal2DecimalStr(double a, double b, double c, bool isSimplify = false)
        {
            if (isSimplify)
            {
                return SimplifyRoundStr(Sexagesimal2Decimal(a, b, c));
            }
            return RoundStr(Sexagesimal2Decimal(a, b, c));
        }

        public static double Sexagesimal2Rad(double a, double b, double c)
        {
            return Deg2Rad(Sexagesimal2Decimal(a, b, c));
        }



        /// <summary>
        /// 小数的角度转化为度分秒
        /// </summary>
        /// <param name="value">小数的角度</param>
        /// <returns></returns>
        public static int[] Decimal2Sexagesimal(double value)
        {
            bool isNeg = false;
            if (value < 0)
            {
                isNeg = true;
                value = -value;
            }
            int[] sexagesimal = new int[3];
            // Whole degrees and minutes are floored from the absolute value; seconds are rounded
            // away from zero and may reach 60, which the two checks below carry upward.
            sexagesimal[0] = (int)Math.Floor(value);
            sexagesimal[1] = (int)Math.Floor((value - sexagesimal[0]) * 60);
            sexagesimal[2] = (int)Math.Round(((value - sexagesimal[0]) * 60 - sexagesimal[1]) * 60, MidpointRounding.AwayFromZero);
            // Example: 10.99999° gives 10°, 59′ and 59.964″, rounded to 60″, which carries to 60′
            // and then to 11°0′0″.
            if (sexagesimal[2] == 60)
            {
                sexagesimal[1] = sexagesimal[1] + 1;
                sexagesimal[2] = 0;
            }
            if (sexagesimal[1] == 60)
            {
                sexagesimal[0] = sexagesimal[0] + 1;
                sexagesimal[1] = 0;
            }
            // The minus goes on the first nonzero part only, matching the input rule of
            // Sexagesimal2Decimal; −0.5° comes out as 0, −30, 0.
            if (isNeg)
            {
                if (sexagesimal[0] != 0)
                {
                    sexagesimal[0] = -sexagesimal[0];
                }
                else if (sexagesimal[1] != 0)
                {
                    sexagesimal[1] = -sexagesimal[1];
                }
                else
                {
                    sexagesimal[2] = -sexagesimal[2];
                }
            }
            return sexagesimal;

        }

        public static string Decimal2SexagesimalStr(double value)
        {
            int[] sexagesimal = Decimal2Sexagesimal(value);
            return $"{sexagesimal[0]}°{sexagesimal[1]}′{sexagesimal[2]}″";
        }


        /// <summary>
        ///num求和
        /// </summary>
        /// <param name="nums"></param>
        /// <returns></returns>
        public static double Sum(double[] nums)
        {
            // An empty array sums to 0; a null array throws when enumerated.
            double sum = 0;
            foreach (double num in nums)
            {
                sum += num;
            }
            return sum;
        }

        /// <summary>
        /// 根号下x²+y²
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static double SqrtSumOfSquares(double x, double y)
        {
            // Both inputs are squared before the root, so their signs do not matter.
            return Math.Sqrt(x * x + y * y);
        }
        /// <summary>
        /// 根号下x²—y²
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static double SqrtDifferenceOfSquares(double x, double y)
        {
            // When |y| exceeds |x| the argument is negative and Math.Sqrt returns NaN rather than
            // throwing.
            return Math.Sqrt(x * x - y * y);
        }

        /// <summary>
        /// 将 数字num 转化为1/num字符串
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public static string FractionStr(double num)
        {
            // The cast truncates toward zero, so 3.7 gives "1/3".
            int temp = (int)num;
            return $"1/{temp}";
        }

    }
}
