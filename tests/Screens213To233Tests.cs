/*
 * Opens screens 213 through 233 from the menu, types inputs, taps CalculateBtn and matches the
 * whole result text against hand-worked numbers. Several tests then change one input or dropdown
 * on the same screen and calculate again. This checks that the result, the warning lines and row
 * visibility follow the latest choice, and that values in hidden rows are not read.
 */
using Xunit;

namespace Tests
{
    /// <summary>
    /// 213 导管漏斗 — piling (221–223) — slurry walls (231–233), each opened from the menu.
    /// </summary>
    public class Screens213To233Tests : HostTests
    {
        [Fact]
        public void Screen213_ElevateHeight_WarnsBelow3m()
        {
            // A height under 3 m adds a warning line after the value.
            run("tap Content/213", "type Content/0 2", "type Content/1 40", "type Content/2 10", "type Content/3 25", "tap CalculateBtn");
            // hc = (40 + 2×10)/25 = 60/25 = 2.4 < 3
            Assert.Equal("导管漏斗需要提升的高度hc\n=(p+Hw×γw)/γc\n=2.400m\n一般混凝土柱的高度应比水面至少高出3m，请核查！", result());
        }

        [Fact]
        public void Screen221_BucklingLoad_EulerOnlyAboveSlenderness100()
        {
            // Row 3 is i in centimetres, hence ×100 on l0, and E is multiplied by 1000 in the
            // worked load.
            run("tap Content/221", "type Content/0 20000", "type Content/1 0.002", "type Content/2 12", "type Content/3 10", "tap CalculateBtn");
            // λ = 12×100/10 = 120; Pcr = π²×20000×1000×0.002/12² = 9.8696044×40000/144 = 2741.557
            Assert.Equal("桩的长细比λ=lo/i=120\n>100，可以采用欧拉公式计算\n桩的最大允许屈曲荷载Pcr=π²EI/lo²\n=2741.557kN", result());

            // Only the length changes. With λ = 80, the Euler line and the load are left out.
            run("type Content/2 8", "tap CalculateBtn");
            // λ = 8×100/10 = 80
            Assert.Equal("桩的长细比λ=lo/i=80\n<100，无法采用欧拉公式计算", result());
        }

        [Fact]
        public void Screen222_HammerTypes_NotesInList_UserDefineShowsAandE()
        {
            run("tap Content/222");
            Assert.False(shown(11));
            Assert.False(shown(12));

            // Opening the dropdown exposes its list items, so that their second labels holding
            // each hammer's a and e can be read.
            run("tap Content/10/Dropdown", "wait 0.2");
            const string list = "10/Dropdown/Dropdown List/Viewport/Content/";
            Assert.Equal("系数a=1.0，e=0.6", text(list + "Item 0: 自由落锤/Label1"));
            Assert.Equal("系数a=1.4，e=0.8", text(list + "Item 1: 柴油锤/Label1"));
            Assert.StartsWith("系数a、e按下方输入", text(list + "Item 2: 自定义/Label1"));

            // Option 2 is the user-defined hammer, which shows rows 11 and 12 for a and e.
            run("pick Content/10 2");
            Assert.True(shown(11));
            Assert.True(shown(12));
            // Rows 1 and 4 keep their defaults, 0.16 and 10000, as the worked comment uses them.
            // Moduli typed in MPa become kPa by ×1000.
            run("type Content/0 0.16", "type Content/2 0.08", "type Content/3 200000", "type Content/5 40000",
                "type Content/6 20", "type Content/7 100", "type Content/8 25", "type Content/9 0.4",
                "type Content/11 2", "type Content/12 0.5", "tap CalculateBtn");
            // kPa: EH=2e8, EC=1e7 (default 10000), E=4e7; AC = 0.16 (default)
            // temp1 = 1 + (0.16/0.16)×√(1e7×100/(2e8×20)) = 1 + √0.25 = 1.5
            // temp2 = 1 + (0.08/0.16)×√(4e7×25/(1e7×100)) = 1 + 0.5×1 = 1.5
            // σp = 2×√(2×0.5×4e7×25×0.4)/(1.5×1.5) = 2×20000/2.25 = 17777.778
            Assert.Equal("采用冲击波动方程式的方法，\n桩的锤击压应力σp=17777.778kPa", result());

            // Picking a named hammer hides the a and e rows again.
            run("pick Content/10 1");
            Assert.False(shown(11));
            Assert.False(shown(12));
        }

        [Fact]
        public void Screen223_Penetration_TemporaryStructure_PileTypes()
        {
            // Row 5 option 1 is the temporary structure, with m = 1.5, and row 6 option 4 shows
            // row 7 for a typed n.
            run("tap Content/223", "type Content/0 10000", "type Content/1 500", "type Content/2 25000", "type Content/3 100000",
                "type Content/4 100000", "pick Content/5 1", "pick Content/6 4");
            Assert.True(shown(7));
            run("type Content/7 2", "tap CalculateBtn");
            // m = 1.5 (临时结构), n = 2: s = 2×1e5×1e4×500×(1e4+0.2×25000) / (1.5e5×(1.5e5+2e5)×35000)
            //   = 1.5e16/1.8375e15 = 8.163
            Assert.Equal("当无试验资料或设计无规定时，\n可以用动力公式计算控制贯入度s\n=8.163mm", result());

            // Option 2 carries a fixed n = 0.8 and hides row 7, so the typed 2 is no longer used.
            run("pick Content/6 2", "tap CalculateBtn");
            Assert.False(shown(7));
            // 木桩加桩垫 n = 0.8: s = 0.8×1e5×1e4×500×15000 / (1.5e5×(1.5e5+8e4)×35000) = 6e15/1.2075e15 = 4.969
            Assert.Equal("当无试验资料或设计无规定时，\n可以用动力公式计算控制贯入度s\n=4.969mm", result());
        }

        [Fact]
        public void Screen231_CriticalDepth_WithAndWithoutSlurry()
        {
            run("tap Content/231");
            Assert.True(shown(4));
            Assert.True(shown(6));
            // Picking option 0 after typing hides rows 4 and 6. Row 4's 10 is left out of the
            // first result and used again once option 1 brings the row back.
            run("type Content/1 50", "type Content/2 10", "type Content/3 18", "type Content/4 10", "type Content/5 1", "pick Content/0 0");
            Assert.False(shown(4));
            Assert.False(shown(6));
            run("tap CalculateBtn");
            // Hcr = (4×50 − 2×10)/(18×1)/tan(90°/2) = 180/18 = 10
            Assert.Equal("当槽内无泥浆时，\n槽壁稳定的临界槽深Hcr=10.000m", result());

            run("pick Content/0 1", "tap CalculateBtn");
            Assert.True(shown(4));
            // Hcr = 180/((18 − 10)×1)/tan45° = 22.5
            Assert.Equal("当槽内充满泥浆时，\n槽壁将受到泥浆的支撑护壁作用\n槽壁稳定的临界槽深Hcr=22.500m", result());
        }

        [Fact]
        public void Screen232_SandWallSafety_DrySandAndSlurry()
        {
            // Dry sand hides rows 3 and 4. A ratio of 1 or less gives the line saying the wall
            // cannot stay stable.
            run("tap Content/232", "pick Content/0 0");
            Assert.False(shown(3));
            Assert.False(shown(4));
            run("type Content/1 45", "type Content/2 30", "tap CalculateBtn");
            // Ks = tan30°/tan45° = 0.577
            Assert.Equal("在干砂土层中成槽时，\n槽壁稳定的安全系数Ks=0.577\n≤1，槽壁不能保持稳定", result());

            // The slurry option shows row 3 again for the added unit weight.
            run("pick Content/0 1");
            Assert.True(shown(3));
            run("type Content/3 20", "type Content/4 12.8", "tap CalculateBtn");
            // Ks = 2×√(20×12.8)/(20 − 12.8)×tan30° = 32/7.2×0.5773503 = 2.566
            Assert.Equal("当砂层中采用泥浆护壁时，\n槽壁稳定的安全系数Ks=2.566\n>1，槽壁能保持稳定", result());
        }

        [Fact]
        public void Screen233_HighGroundwater_SubtractsWater_AndExtends()
        {
            // Both unit weights lose 10 for the water before the formula uses them.
            run("tap Content/233", "type Content/0 45", "type Content/1 20", "type Content/2 12.5", "tap CalculateBtn");
            // γ 20−10 = 10, γ1 12.5−10 = 2.5: Ks = 2×√25/(10 − 2.5)×tan45° = 10/7.5 = 1.333
            Assert.Equal("槽壁稳定的安全系数Ks=1.333\n>1，槽壁能保持稳定", result());

            // The extended text ends by repeating the result after its explanation.
            run("tap BottomContainer/Button");
            Assert.StartsWith("成槽施工过程中，如果遇到地下水位较高时，\n泥浆对槽壁的作用力必须平衡土的侧压力和地下水压之和\n槽壁稳定的安全系数Ks=1.333", extended());
        }
    }
}
