/*
 * Unit tests drive the calculation classes directly. Each test sets public inputs on a new object,
 * calls calculation(), then reads result fields or the lines from simpleResultOutput() and
 * resultOutput(), so calculation() must run before any result is read. Expected numbers are worked
 * by hand beside each case and compared to a fixed number of decimals. The helper classes are
 * checked on their own: InterpolationTools gets its breakpoints and values before getValue is
 * asked, and SearchedItemsList is filled through its two add methods. MathTools.Decimal is static
 * state shared by every caller, so the one test that changes it puts it back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Algorithm;
using InterfaceClass;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// 64 is chosen because its square root 8 and cube root 4 are whole numbers, which keeps
        /// each criterion's worked value exact. In the second case the ratio is inverted, so the
        /// roots divide instead of multiply and the other term becomes h.
        /// </summary>
        [Fact]
        public void BaseBoard_TakesLargerOfSqrtAndCubeRootCriteria()
        {
            // q1/b1 = 64: u = 465/4.65*8 = 800, v = 465/7.8*4 = 238.46 -> h = u = 800
            var big = new BaseBoardForSCFW { formType = BaseBoardForSCFW.FormType.Wood, l = 465, q1 = 64, b1 = 1 };
            big.calculation();
            Assert.Equal(800, big.h, 6);
            // q1/b1 = 1/64: u = 78/4.65/8 = 2.0968, v = 78/7.8/4 = 2.5 -> h = v = 2.5
            var small = new BaseBoardForSCFW { formType = BaseBoardForSCFW.FormType.Wood, l = 78, q1 = 1, b1 = 64 };
            small.calculation();
            Assert.Equal(2.5, small.h, 6);
        }

        [Fact]
        public void ConcreteCrackControl_ComputesTemperaturesAndStress()
        {
            // Ms entries are multiplied together. The worked et uses 1.2×1.5 = 1.8, which shows
            // that a zero entry is passed over rather than making the product zero.
            var c = new ConcreteCrackControl
            {
                Ms = new[] { 1.2, 0, 1.5 },          // 0 is skipped
                concreteType = ConcreteType.C40,     // Ec = 32500
                constraintType = ConcreteCrackControl.ExternalConstraintType.RockFoundation, // R = 1
            };
            c.calculation();
            // T1 = 275*335*(1-e^-4.5)/(0.96*2400) = 92125*0.988891/2304 = 39.5406
            Assert.Equal(39.5406, c.T1, 4);
            // et = 0.000324*(1-e^-0.15)*1.2*1.5 = 0.000324*0.139292*1.8 = 8.1235e-5; T2 = et/1e-5 = 8.1235
            Assert.Equal(8.1235, c.T2, 4);
            // Et = 32500*(1-e^-1.35) = 32500*0.740760 = 24074.69
            Assert.Equal(24074.69, c.Et, 2);
            // dT = 14 + 2/3*39.5406 + 8.1235 - 3 = 45.4839
            Assert.Equal(45.4839, c.deltaT, 4);
            // sigma = -24074.69*1e-5*45.4839/0.85*0.3*1 = -3.8647
            Assert.Equal(-3.8647, c.stress, 4);
            // The output lists the stress line before the temperature difference, and values print
            // to three decimals, so -3.8647 shows as -3.865 and 45.4839 as 45.484.
            Assert.Equal(new List<string> { "温度应力σ=-3.865N/mm²", "混凝土的最大综合温差ΔT=45.484℃" }, c.simpleResultOutput());
        }

        // q1 = 1.1*(100*288/2/1.5 + 50*576/4/1.5)*1.5/28800 = 1.1*14400*1.5/28800 = 0.825
        // q2 = 1.1*(10*1440 + 5*2880)*2/28800 = 2.2; q3 = 300*30*1.3/1.5/28800 = 0.270833
        // q4 = 200*110*2/86400 = 0.509259; sum = 3.805093
        [Theory]
        [InlineData(0, false, 4.185602, "=4.186L/s")]                // sum > q5: 3.805093*1.1
        [InlineData(10, false, 13.092801, "=13.093L/s")]             // (10 + 1.902546)*1.1
        [InlineData(10, true, 11.0, "现场总用水量Q=11.000L/s")]      // 10*1.1
        public void ConsumptionForTWS_SumsDemandsAndAppliesFireRule(double q5, bool isSmall, double q, string lastLine)
        {
            // Entries in nums1 take three numbers and entries in nums2 take two. In q1's worked
            // sum the third number divides the second (288/2, 576/4). Both lists are filled before
            // calculation().
            var w = new ConsumptionForTWS { q5 = q5, isSmall = isSmall };
            w.nums1.Add(new MultiNumber(100, 288, 2));
            w.nums1.Add(new MultiNumber(50, 576, 4));
            w.nums2.Add(new MultiNumber(10, 1440));
            w.nums2.Add(new MultiNumber(5, 2880));
            w.calculation();
            Assert.Equal(0.825, w.q1, 6);
            Assert.Equal(2.2, w.q2, 6);
            Assert.Equal(0.270833, w.q3, 6);
            Assert.Equal(0.509259, w.q4, 6);
            // Only Q depends on q5 and isSmall, so q1 to q4 must be the same in all three cases.
            // Each branch of the fire rule ends with the factor 1.1.
            Assert.Equal(q, w.Q, 6);
            // Only the last output line is compared. In the isSmall case it carries the full
            // label; in the other cases it carries just the value text.
            Assert.Equal(lastLine, w.simpleResultOutput().Last());
        }

        // d = 20, R = 2.5 -> R*d = 50
        [Theory]
        // a > 90: a' = 45deg = pi/4; 0.288*20 + 100*tan(pi/8) - 60*pi/4 = 5.76 + 41.4214 - 47.1239 = 0.05747
        [InlineData(135, 0.05747, "钢筋内皮尺寸差值=0.003d")]
        // a = 90: 100*tan(pi/4) - 60*pi/2 = 100 - 94.2478 = 5.7522; /20 = 0.2876
        [InlineData(90, 5.7522, "钢筋内皮尺寸差值=0.288d")]
        public void EndothelialSizeDifference_ByBendAngle(double a, double expected, string line)
        {
            // Only a is set, so d and R come from the object itself. The worked values use d = 20
            // and R×d = 50.
            var s = new EndothelialSizeDiffenenceForRS { a = a };
            s.calculation();
            // diffenence is in millimetres, but the output line divides it by d and shows three
            // decimals: 0.05747/20 = 0.00287, printed as 0.003d.
            Assert.Equal(expected, s.diffenence, 4);
            Assert.Equal(line, s.simpleResultOutput()[0]);
        }

        // d = 20, R = 50
        [Theory]
        // a = 30 = pi/6: 140*tan(pi/12) - 60*pi/6 = 37.5129 - 31.4159 = 6.0970; /20 = 0.3048
        [InlineData(30, 6.0970, "钢筋外皮尺寸差值=0.305d")]
        // a = 135 = 3pi/4: 140 + 140*tan(pi/8) - 60*3pi/4 = 140 + 57.9899 - 141.3717 = 56.6182; /20 = 2.8309
        [InlineData(135, 56.6182, "钢筋外皮尺寸差值=2.831d")]
        public void SkinSizeDifference_ByBendAngle(double a, double expected, string line)
        {
            // The two angles fall on either side of 90. Only the 135 case adds the leading 140
            // term, so the two cases cover both branches of the formula.
            var s = new SkinSizeDiffenenceForRS { a = a };
            s.calculation();
            Assert.Equal(expected, s.diffenence, 4);
            Assert.Equal(line, s.simpleResultOutput()[0]);
        }

        [Theory]
        // D = 2.5*10 = 25: 1.071*25 + 0.571*10 + 30 = 26.775 + 5.71 + 30 = 62.485
        [InlineData(SteelBarType.HPB300, HookIncreaseLengthForRB.HookType.SemiCircle, 30, 62.485)]
        // D = 4*10 = 40: 0.285*40 - 0.215*10 = 11.4 - 2.15 = 9.25
        [InlineData(SteelBarType.HRB335, HookIncreaseLengthForRB.HookType.Right, 0, 9.25)]
        // D = 5*10 = 50: 0.678*50 + 0.178*10 = 33.9 + 1.78 = 35.68
        [InlineData(SteelBarType.HRB400, HookIncreaseLengthForRB.HookType.Inclined, 0, 35.68)]
        public void HookIncreaseLength_ByBarAndHookType(SteelBarType bar, HookIncreaseLengthForRB.HookType hook, double lp, double lz)
        {
            // d is fixed at 10, so D in each worked case is the bar's bend multiple times 10 (2.5,
            // 4 and 5). lp is nonzero only in the SemiCircle case, where it adds straight onto lz.
            var h = new HookIncreaseLengthForRB { barType = bar, hookType = hook, d = 10, lp = lp };
            h.calculation();
            Assert.Equal(lz, h.lz, 6);
        }

        [Fact]
        public void Interpolation_InterpolatesAndClampsBothEnds()
        {
            // The three breakpoints make two segments of different width, 25 and 50, which shows
            // that each segment uses its own width. Outside the range, getValue returns the end
            // values instead of extrapolating.
            var t = new InterpolationTools();
            t.setParas(25, 50, 100);
            t.setValues(1.2, 1.4, 1.6);
            Assert.Equal(1.2, t.getValue(10), 9);    // below -> first
            Assert.Equal(1.2, t.getValue(25), 9);
            Assert.Equal(1.3, t.getValue(37.5), 9);  // 1.2 + 0.2*12.5/25
            Assert.Equal(1.5, t.getValue(75), 9);    // 1.4 + 0.2*25/50
            Assert.Equal(1.6, t.getValue(100), 9);
            Assert.Equal(1.6, t.getValue(200), 9);   // above -> last
        }

        [Fact]
        public void MathTools_RoundsAwayFromZeroAndFormats()
        {
            // With no decimal count, Round uses three places, as the one-argument calls show.
            // RoundStr pads to that count ("3.000") unless its second argument is true.
            Assert.Equal(1.063, MathTools.Round(1.0625));     // exact midpoint, away from zero (banker's gives 1.062)
            Assert.Equal(2.3, MathTools.Round(2.25, 1));      // exact midpoint at 1 decimal
            Assert.Equal("3.000", MathTools.RoundStr(3));
            Assert.Equal("3", MathTools.RoundStr(3.0, true));
            Assert.Equal("1.235", MathTools.SimplifyRoundStr(1.23456));
            // Decimal is static, so it is saved and then restored in finally. Without that, a
            // failed assert here would leave later tests formatting at two places.
            int saved = MathTools.Decimal;
            try
            {
                MathTools.Decimal = 2;
                Assert.Equal("3.14", MathTools.RoundStr(3.14159));
                Assert.Equal(2.72, MathTools.Round(2.71828));
            }
            finally { MathTools.Decimal = saved; }
        }

        [Fact]
        public void MathTools_ConvertsAnglesAndSexagesimal()
        {
            Assert.Equal(Math.PI, MathTools.Deg2Rad(180), 12);
            Assert.Equal(90, MathTools.Rad2Deg(Math.PI / 2), 12);
            // 57deg17'44.806" = 57 + 0.283333 + 0.012446 = 57.295779deg = 1 rad
            Assert.Equal(1.0, MathTools.Deg2Rad(57, 17, 44.806), 6);
            Assert.Equal(10.51, MathTools.Sexagesimal2Decimal(10, 30, 36), 12); // 10 + 0.5 + 0.01
            // A negative sign on the first nonzero part makes the whole value negative: -10°30′
            // and -5°-30′ both give negative results, and with zero degrees the sign sits on the
            // minutes.
            Assert.Equal(-10.5, MathTools.Sexagesimal2Decimal(-10, 30, 0), 12);
            Assert.Equal(-5.5, MathTools.Sexagesimal2Decimal(-5, -30, 0), 12);
            Assert.Equal(-0.5, MathTools.Sexagesimal2Decimal(0, -30, 0), 12);
            // Decimal2Sexagesimal returns whole-number parts, so the seconds are rounded. For
            // 10.99999, 59′59.964″ rounds to 60″ and carries through minutes into degrees, giving
            // 11, 0, 0.
            Assert.Equal(new[] { 10, 30, 36 }, MathTools.Decimal2Sexagesimal(10.51));
            // For a value between -1 and 0 the sign is carried on the minutes, the same form the
            // input takes at -0.5 above.
            Assert.Equal(new[] { 0, -30, 0 }, MathTools.Decimal2Sexagesimal(-0.5));
            Assert.Equal(new[] { 11, 0, 0 }, MathTools.Decimal2Sexagesimal(10.99999)); // 59'59.964" -> carry
            Assert.Equal("10°30′36″", MathTools.Decimal2SexagesimalStr(10.51));
        }

        /// <summary>
        /// Builds an item with null as its first argument, because only degree decides the order.
        /// </summary>
        private static SearchedItem Item(int degree) => new SearchedItem(null, degree);

        [Fact]
        public void SearchedItems_OrderedByDegreeHighestFirst()
        {
            // Items go in out of order. The list keeps them sorted by degree, highest first.
            var list = new SearchedItemsList();
            var firstFive = Item(5);
            var secondFive = Item(5);
            list.addSearchedNode(Item(3));
            list.addSearchedNode(firstFive);
            list.addSearchedNode(Item(1));
            list.addSearchedNode(secondFive);
            Assert.Equal(new[] { 5, 5, 3, 1 }, list.searchedItems.Select(i => i.degree));
            Assert.Same(firstFive, list.searchedItems[0]); // equal degrees keep arrival order
            Assert.Same(secondFive, list.searchedItems[1]);
        }

        [Theory]
        [InlineData(false, 10)]
        [InlineData(true, 20)]
        public void SearchedItems_WhenFull_DropsWorstAndKeepsBetterNewItem(bool second, int max)
        {
            // Both add methods run through the same steps. The cases differ in which method is
            // used and in capacity (10 for addSearchedNode, 20 for addSearchedNode2), and max must
            // match that capacity for the list to be exactly full.
            var list = new SearchedItemsList();
            Action<SearchedItem> add = second ? list.addSearchedNode2 : list.addSearchedNode;
            // Adding degrees max down to 1 fills the list with degree 1 in last place.
            for (int d = max; d >= 1; d--) add(Item(d)); // degrees max..1
            add(Item(0));                                // worse than all: dropped
            Assert.Equal(max, list.count);
            Assert.Equal(1, list.searchedItems.Last().degree);

            // degree 2 goes to index max-1 (before the 1); the 1 must go, the new item stay
            var better = Item(2);
            // When the list is full, an item that ranks above the last one is inserted in order
            // and the last one is removed, so count stays at max.
            add(better);
            Assert.Equal(max, list.count);
            Assert.Same(better, list.searchedItems[max - 1]);
            Assert.DoesNotContain(list.searchedItems, i => i.degree == 1);
        }

        [Fact]
        public void MaterialTable_ThroughSetters_AndBasicAnchorageLength()
        {
            // fy and ft are read right after the initializer and before calculation(), which shows
            // that setting barType and concreteType fills them from the material table.
            var b = new ReinforcementBasicAnchorageLength { barType = SteelBarType.HRB400, concreteType = ConcreteType.C30 };
            Assert.Equal(360, b.fy);
            Assert.Equal(1.43, b.ft);
            b.calculation();
            // lab = 0.14*360/1.43*28 = 50.4/1.43*28 = 35.2448*28 = 986.85; multiple = 35 -> 35*28 = 980
            Assert.Equal(986.85, b.la, 2);
            // multiple is lab/d rounded to a whole number (35.24 becomes 35). The printed length
            // uses multiple×d = 980, not the unrounded 986.85 held in la.
            Assert.Equal(35, b.multiple);
            Assert.Equal(new List<string> { "受拉钢筋的基本锚固长度lab", "=α×fy/ft×d", "=35d", "=980mm" }, b.simpleResultOutput());

            // UserDefine takes no values from the table, so fy and ft stay at 0.
            var u = new ReinforcementBasicAnchorageLength { barType = SteelBarType.UserDefine, concreteType = ConcreteType.UserDefine };
            Assert.Equal(0, u.fy);
            Assert.Equal(0, u.ft);
        }

        [Fact]
        public void Enums_MatchDropdownIndices()
        {
            // Casting from int pins the enum order to the indices used on the screens: index 4 is
            // UserDefine for bars, 14 is UserDefine for concrete, 2 is C25, and EarthquakeType
            // runs One to Four and then None.
            Assert.Equal(SteelBarType.UserDefine, (SteelBarType)4);
            Assert.Equal("UserDefine", ((SteelBarType)4).ToString());
            Assert.Equal(ConcreteType.UserDefine, (ConcreteType)14);
            Assert.Equal(ConcreteType.C25, (ConcreteType)2);
            Assert.Equal(1.27, MaterialTable.getFtOfConcrete((ConcreteType)2)); // 631 default index 2 -> ft 1.27
            Assert.Equal(new[] { EarthquakeType.One, EarthquakeType.Two, EarthquakeType.Three, EarthquakeType.Four, EarthquakeType.None },
                Enumerable.Range(0, 5).Select(i => (EarthquakeType)i));
        }

        // HRB400/C80, a = 0.14: 0.14*360/2.22 = 22.70 -> 23d (d <= 25, no 1.1; None -> x1)
        [Theory]
        [InlineData(10, "=230mm≥200mm")] // la = 230: just above the 200mm limit
        [InlineData(8, "=184mm＜200mm")]  // la = 184
        public void AnchorageLength_200mmRule(double d, string line)
        {
            // Both output forms must end with the same 200mm line. d = 10 gives 230, above the
            // limit, and d = 8 gives 184, below it, while multiple stays at 23 because here it
            // does not depend on d.
            var r = new ReinforementAnchorageLength
            {
                barType = SteelBarType.HRB400, concreteType = ConcreteType.C80, d = d, earthquakeType = EarthquakeType.None,
            };
            r.calculation();
            Assert.Equal(23, r.multiple);
            Assert.Equal(line, r.simpleResultOutput().Last());
            Assert.Equal(line, r.resultOutput().Last());
        }

        // A second call on the same object starts again from its inputs.
        [Fact]
        public void Calculation_CalledAgain_GivesTheSameResult()
        {
            // Each object runs calculation() twice on its own starting inputs. The second run must
            // rebuild the outputs, not add to the lines or results from the first run.
            BasicClass[] all =
            {
                new EndothelialSizeDiffenenceForRS(), new SkinSizeDiffenenceForRS(), new MaxBucklingLoadForPP(), new RadiusForTM(),
                new SlurryWallDepth1(), new SlurryWallDepth2(), new SlurryWallDepth3(), new SideSlopeHeight(),
                new PumpImpactLoad(), new PeeningStressForPP(),
            };
            foreach (BasicClass c in all)
            {
                c.calculation();
                List<string> first = c.simpleResultOutput();
                c.calculation();
                Assert.Equal(first, c.simpleResultOutput());
            }
        }

        [Fact]
        public void RangeChecks_FollowTheLatestInputs()
        {
            // isRight is set again on every calculation(), so an input that first fails and then
            // passes flips it. The worked ratio (p+6)/24 must reach 3.
            var hc = new ElevateHeightForTM { p = 40 }; // (40+6)/24 = 1.92 < 3
            hc.calculation();
            Assert.False(hc.isRight);
            hc.p = 80; // 3.58
            hc.calculation();
            Assert.True(hc.isRight);

            var r = new RadiusForTM { I = 5 }; // 0.554625/0.05 = 11.09 > 4
            r.calculation();
            Assert.False(r.isRight);
            r.I = 15; // 3.70
            r.calculation();
            Assert.True(r.isRight);

            // The defaults pass with λ = 103.8 > 100. Cutting l0 to 8 drops λ below 100.
            var p = new MaxBucklingLoadForPP(); // λ = 1050/10.115 = 103.8
            p.calculation();
            Assert.True(p.isRight);
            p.l0 = 8; // 79.1
            p.calculation();
            Assert.False(p.isRight);
        }
    }
}
