/*
 * Screen tests for bar substitution and anchorage, screens 621 to 633. Default labels and hidden
 * rows are checked first, then dropdowns open rows for user-defined strengths or a second bar
 * group. Expected text is worked from bar areas πd²/4 times count and strength. Screens 632 and
 * 633 first pass through assertPurchaseGate, then set the static SettingParas.isSeniorAccount to
 * true before calculating.
 */
using InterfaceClass;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 621 钢筋等强度代换: one or two replacing bar groups, and custom fy rows.
    /// </summary>
    public class Screen621Tests : HostTests
    {
        [Fact]
        public void TwoReplacingGroups_ShowRows9To12_AndSumAllStrengths()
        {
            // Index 4 on a steel dropdown is UserDefine and shows the fy row right after it, as
            // row 12 appears after row 11 below.
            run("tap Content/621");
            Assert.Equal("一种钢筋", text("4/Dropdown/Label"));
            Assert.False(shown(3));
            Assert.False(shown(8));
            Assert.False(shown(9));
            Assert.False(shown(12));

            // Option 0 on row 4 selects two replacing groups, which shows rows 9 to 11.
            run("pick Content/4 0");
            Assert.True(shown(9));
            Assert.True(shown(11));
            Assert.False(shown(12));
            run("pick Content/11 4");
            Assert.True(shown(12));

            run("type Content/0 20", "type Content/1 4", "pick Content/2 2",
                "type Content/5 22", "type Content/6 2", "pick Content/7 3",
                "type Content/9 18", "type Content/10 2", "type Content/12 300", "tap CalculateBtn");
            // 4×20²×360×π/4 = 144000π ≈ 452389.342 (HRB400)
            // 2×22²×435×π/4 = 105270π (HRB500) + 2×18²×300×π/4 = 48600π (自定义) = 153870π ≈ 483396.862
            Assert.Equal("452389.342≤483396.862\n∴代换后的钢筋满足要求", result());

            // Going back to one group drops the second group from the sum and hides its custom
            // row.
            run("pick Content/4 1", "tap CalculateBtn");
            Assert.False(shown(12));
            // one group only: 105270π ≈ 330715.459 < 452389.342
            Assert.Equal("452389.342＞330715.459\n∴代换后的钢筋不满足要求", result());
        }
    }

    /// <summary>
    /// 622 钢筋等面积代换.
    /// </summary>
    public class Screen622Tests : HostTests
    {
        [Fact]
        public void Calculate_ComparesAreas()
        {
            // Strength plays no part here. Only areas are compared, and a smaller replacing area
            // fails.
            run("tap Content/622", "type Content/0 20", "type Content/1 2", "type Content/2 12", "type Content/3 5", "tap CalculateBtn");
            // 2×20²×π/4 = 200π ≈ 628.319; 5×12²×π/4 = 180π ≈ 565.487
            Assert.Equal("628.319＞565.487\n∴代换后的钢筋不满足要求", result());
        }
    }

    /// <summary>
    /// 623 钢筋间距代换.
    /// </summary>
    public class Screen623Tests : HostTests
    {
        [Fact]
        public void CustomOriginalStrength_ShowsRow3_AndGivesSpacing()
        {
            run("tap Content/623");
            Assert.Equal("HRB335", text("2/Dropdown/Label"));
            Assert.False(shown(3));
            Assert.False(shown(6));

            // Picking UserDefine for the original bar shows row 3 for its fy.
            run("pick Content/2 4");
            Assert.True(shown(3));
            run("type Content/0 10", "type Content/1 150", "type Content/3 400",
                "type Content/4 12", "pick Content/5 2", "tap CalculateBtn");
            // Row 6 stays hidden because the replacing bar, option 2, has a table fy. 194.4 prints
            // as 194.
            Assert.False(shown(6));
            // s2 = 12²×360 / (10²×400/150) = 51840 / 266.67 = 194.4 → 194
            Assert.Equal("代换后的钢筋间距s≤194mm", result());
        }
    }

    /// <summary>
    /// 631 基本锚固长度.
    /// </summary>
    public class Screen631Tests : HostTests
    {
        [Fact]
        public void CustomSteelAndConcrete_ShowRows_AndGiveLab()
        {
            run("tap Content/631");
            Assert.Equal("C25", text("4/Dropdown/Label"));
            Assert.False(shown(3));
            Assert.False(shown(5));

            // Option 0 on row 1 gives the plain bar α = 0.16, and UserDefine on rows 2 and 4 shows
            // rows 3 and 5.
            run("pick Content/1 0", "pick Content/2 4", "pick Content/4 14");
            Assert.True(shown(3));
            Assert.True(shown(5));
            run("type Content/0 20", "type Content/3 400", "type Content/5 1.6", "tap CalculateBtn");
            // 光面 α=0.16: 0.16×400/1.6 = 40 → 40d = 800mm
            Assert.Equal("受拉钢筋的基本锚固长度lab\n=α×fy/ft×d\n=40d\n=800mm", result());

            // Index 5 (C40) takes ft from the table and hides row 5, so the typed 1.6 is no longer
            // used.
            run("pick Content/4 5", "tap CalculateBtn");
            Assert.False(shown(5));
            // C40 ft=1.71: 0.16×400/1.71 = 37.43 → 37d = 740mm
            Assert.EndsWith("=37d\n=740mm", result());
        }
    }

    /// <summary>
    /// 632 锚固长度, for paid accounts.
    /// </summary>
    public class Screen632Tests : HostTests
    {
        [Fact]
        public void Unpaid_ShowsPurchaseWindow_PaidGivesSeismicAnchorage()
        {
            assertPurchaseGate("632");

            SettingParas.isSeniorAccount = true;
            run("pick Content/1 1", "pick Content/2 2", "pick Content/4 14", "pick Content/6 0", "pick Content/8 0");
            Assert.False(shown(3));
            Assert.True(shown(5));
            Assert.True(shown(9));
            // Each factor multiplies lab in turn. The total is divided by d, rounded to a whole
            // multiple, then multiplied by d again.
            run("type Content/0 20", "type Content/5 1.5", "type Content/9 4", "tap CalculateBtn");
            // HRB400 α=0.14: 0.14×360/1.5 = 33.6 → 34d = 680; d≤25, no ×1.1
            // 二级 ×1.15 = 782, 环氧 ×1.25 = 977.5, c=4: ×(0.8−0.05×1)=0.75 → 733.125 / 20 = 36.66 → 37d = 740mm
            Assert.Equal("钢筋直径d≤25时，\n受拉钢筋的抗震锚固长度laE=\n=37d\n=740mm≥200mm", result());
            run("tap BottomContainer/Button");
            Assert.Contains("=1.15×1.25×0.75×lab", extended());
        }
    }

    /// <summary>
    /// 633 绑扎搭接长度, for paid accounts.
    /// </summary>
    public class Screen633Tests : HostTests
    {
        [Fact]
        public void Unpaid_ShowsPurchaseWindow_PaidGivesLapLength()
        {
            assertPurchaseGate("633");

            SettingParas.isSeniorAccount = true;
            run("pick Content/2 2", "pick Content/3 4", "pick Content/5 4", "pick Content/8 0");
            Assert.True(shown(4));
            Assert.False(shown(6));
            Assert.False(shown(10));
            // Row 1 is the lapped percentage. At 75, ζl is interpolated between 1.4 at 50% and 1.6
            // at 100%.
            run("type Content/0 16", "type Content/1 75", "type Content/4 400", "tap CalculateBtn");
            // la: 0.14×400/1.57 (C35) = 35.67 → 36d = 576; 三级 ×1.05 = 604.8, 扰动 ×1.1 = 665.28 / 16 = 41.58 → 42d
            // ζl at 75%: 1.4 + 0.2×25/50 = 1.5; ll = 1.5×42×16 = 1008 = 63d
            Assert.Equal("受拉钢筋的抗震绑扎搭接长度llE=ζllaE\n=1.5laE\n=63d\n=1008mm≥300mm", result());
        }
    }
}
