/*
 * Screen tests run through the HostTests helpers. run takes steps such as tap, type and pick
 * addressed by path, shown(i) tells whether row i is visible, text reads a label, and result() and
 * extended() return the output text. Each test opens a screen by its menu number, switches
 * dropdowns to change which rows appear, types inputs, taps CalculateBtn and compares the text
 * with a value worked by hand.
 */
using Xunit;

namespace Tests
{
    /// <summary>
    /// 112 角锥形料仓容积 and 113 圆锥形料仓容积: the bin type shows H or H1, H2.
    /// </summary>
    public class Screen112And113Tests : HostTests
    {
        [Fact]
        public void Pyramid_MixBin_ShowsSplitHeights_AndAddsTopPrism()
        {
            // Option 1 on row 2, the mixed bin, hides the single height row 3 and shows the split
            // heights in rows 4 and 5.
            run("tap Content/112", "pick Content/2 1");
            Assert.False(shown(3));
            Assert.True(shown(4) && shown(5));

            run("type Content/0 1", "type Content/1 2", "type Content/4 2", "type Content/5 3",
                "type Content/6 3", "type Content/7 4", "type Content/8 0.9", "tap CalculateBtn");
            // AB + ab + (A+a)(B+b) = 2 + 12 + 4×6 = 38; (3/6×38 + 12×2)×0.9 = (19 + 24)×0.9 = 38.7
            Assert.Equal("角锥形混合料仓有效容积V=38.700m³", result());
        }

        [Fact]
        public void Cone_BackToGeneralBin_HidesSplitHeights_AndIgnoresThem()
        {
            // Row 4 gets 9 while the mixed bin is on, then the bin is switched back. The result
            // shows that this now-hidden value is not read.
            run("tap Content/113", "pick Content/2 1", "type Content/4 9", "pick Content/2 0");
            Assert.True(shown(3));
            Assert.False(shown(4) || shown(5));

            run("type Content/0 2", "type Content/1 1", "type Content/3 6", "type Content/6 0.8", "tap CalculateBtn");
            // π×6/12×(4 + 1 + 2)×0.8 = 2.8π = 8.7965
            Assert.Equal("料仓有效容积V=8.796m³", result());
        }
    }

    /// <summary>
    /// 121 供水管径计算 and 122 现场临时供水系统.
    /// </summary>
    public class Screen121And122Tests : HostTests
    {
        [Fact]
        public void PipeDiameter_UserVelocityShownOnlyForUserDefine()
        {
            // Option 2 on row 1 shows row 2 for a typed velocity. The worked value divides Q in
            // L/s by 1000 to get m³/s.
            run("tap Content/121", "type Content/0 10", "pick Content/1 2");
            Assert.True(shown(2));
            run("type Content/2 0.5", "tap CalculateBtn");
            // √(4×10/(π×0.5×1000)) = √0.025465 = 0.1596
            Assert.Equal("现场临时供水网路需要管径d=0.160m", result());

            // Option 1 uses a fixed 2.5 m/s and hides row 2, so the 0.5 typed earlier no longer
            // counts.
            run("pick Content/1 1", "tap CalculateBtn");
            Assert.False(shown(2));
            // fire water v = 2.5: √(40/(π×2500)) = √0.0050930 = 0.0714
            Assert.Equal("现场临时供水网路需要管径d=0.071m", result());
        }

        [Fact]
        public void PumpHead_ToUser_RelabelsRows_AndDropsSafetyColumn()
        {
            // Row 4 is typed before option 1 is picked. That option relabels rows 1 and 3 and
            // hides row 4, so its 5 is left out of the sum.
            run("tap Content/122", "type Content/4 5", "pick Content/0 1");
            Assert.Equal("供水对象最不利处标高", text("1/Label"));
            Assert.Equal("最不利处必须的自由水头", text("3/Label"));
            Assert.False(shown(4));

            run("type Content/1 20", "type Content/2 4", "type Content/3 10", "type Content/5 3.5",
                "type Content/6 1.5", "tap CalculateBtn");
            // (20 − 4) + 10 + 3.5 + 1.5 = 31, a = 5 left out
            Assert.Equal("将水直接送至用户时的扬程H\n=(Z户-Z泵)+H户+∑h+h吸)\n=31.000m", result());
        }
    }

    /// <summary>
    /// 131 临时用电量计算.
    /// </summary>
    public class Screen131Tests : HostTests
    {
        [Fact]
        public void PowerSupply_SumsFourLoads()
        {
            // Rows alternate between coefficients and loads, and the first load is also divided by
            // row 1 (0.8).
            run("tap Content/131", "type Content/0 0.6", "type Content/1 0.8", "type Content/2 100",
                "type Content/3 0.4", "type Content/4 50", "type Content/5 1", "type Content/6 10",
                "type Content/7 1", "type Content/8 20", "tap CalculateBtn");
            // 1.1×(0.6×100/0.8 + 0.4×50 + 1×10 + 1×20) = 1.1×(75 + 50) = 137.5
            Assert.EndsWith("\n=137.500kVA", result());
        }
    }

    /// <summary>
    /// 211 导管的作用半径 and 212 开导管首批混凝土用量.
    /// </summary>
    public class Screen211And212Tests : HostTests
    {
        [Fact]
        public void Radius_SlopeInPercent_InRangeHasNoWarning()
        {
            // Row 2 is a slope in percent, so 40 is used as 0.40. A result inside 2.5–4 gets no
            // warning line.
            run("tap Content/211", "type Content/0 2", "type Content/1 0.6", "type Content/2 40", "tap CalculateBtn");
            // 0.85×2×0.6/0.40 = 2.55, inside 2.5–4
            Assert.Equal("导管的作用半径r\n=0.85KJ/I\n=2.550m", result());
        }

        [Fact]
        public void FirstConcrete_SubscriptTitles_AndWorkedResult()
        {
            // Subscripts in titles are written with size markup around the subscript letters.
            run("tap Content/212");
            Assert.Equal("H<size=60>D</size>", text("1/Title"));
            Assert.Equal("γ<size=60>c</size>", text("6/Title"));

            run("type Content/0 0.2", "type Content/1 1.2", "type Content/2 0.3", "type Content/3 2",
                "type Content/4 20", "type Content/5 12", "type Content/6 24", "tap CalculateBtn");
            // Hc = 1.2 + 0.3 = 1.5; h1 = 20×12/24 = 10; V = 10×π×0.2²/4 + 1.5×2 = 0.1π + 3 = 3.3142
            Assert.Equal("开导管首批混凝土用量V\n=h1×πd²/4+Hc×A\n=3.314m³\n其中，Hc=1.5m\nh1=10m", result());

            // The bottom button opens the extended text, which states Hc in words.
            run("tap BottomContainer/Button");
            Assert.Contains("首批混凝土要求浇灌深度Hc=1.5m", extended());
        }
    }
}
