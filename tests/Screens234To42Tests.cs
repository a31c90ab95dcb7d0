/*
 * Screen tests for 234, 235, 31, 32, 33, 41 and 42. Each opens a screen, picks dropdown options
 * that change which rows appear or what they are called, types inputs, calculates, and compares
 * with values worked in the comments. Where a dropdown supplies a coefficient, the tests also show
 * that a value typed into the hidden user-defined row is not read.
 */
using Xunit;

namespace Tests
{
    /// <summary>
    /// 234, 235, 31, 32, 33, 41, 42: open from the menu, own values, calculate, check by hand.
    /// </summary>
    public class Screens234To42Tests : HostTests
    {
        [Fact]
        public void Screen234_DiggingSpeed()
        {
            // The worked formula divides the difference of rows 0 and 1 by (row 2 − 1)×row 3, then
            // multiplies by rows 4 and 5.
            run("tap Content/234", "type Content/0 1.2", "type Content/1 1.5", "type Content/2 2",
                "type Content/3 2", "type Content/4 100", "type Content/5 0.8", "tap CalculateBtn");
            // v = (1.5-1.2)/((2-1)*2)*100*0.8 = 0.15*80 = 12
            Assert.Equal("多头钻成槽，应使挖槽速度与砂石泵排量相适应\n钻机钻速v=12.000m/h", result());
        }

        [Fact]
        public void Screen235_SoilTypeSetsK_UserDefineShowsK_AndNotesInList()
        {
            // Here run also returns the screen text, which is searched for the note under a soil
            // item.
            string screen = run("tap Content/235", "tap Content/0/Dropdown", "wait 0.2");
            Assert.False(shown(1));
            Assert.Contains("Label1: 砾砂、砂卵石，开发系数K=1.15", screen);

            // Option 4 is the user-defined soil, which shows row 1 for K.
            run("pick Content/0 4", "type Content/1 1.3", "type Content/2 2", "type Content/3 6",
                "type Content/4 0.5", "tap CalculateBtn");
            Assert.True(shown(1));
            // Q = 1.3*2*6*0.5 = 7.8
            Assert.Equal("混凝土浇筑(供应)强度Q\n=K×v1×L×B\n=7.800m³/h", result());

            run("pick Content/0 1", "tap CalculateBtn");
            Assert.False(shown(1));
            // 砂土 K = 1.10: 1.1*2*6*0.5 = 6.6 (row 1's 1.3 is not read)
            Assert.Equal("混凝土浇筑(供应)强度Q\n=K×v1×L×B\n=6.600m³/h", result());
        }

        [Fact]
        public void Screen31_CompactedToLoose_RelabelsVolumeRow()
        {
            // Option 5 reverses the direction: row 1 becomes the compacted volume V3, and V1 is
            // found by dividing by K2.
            run("tap Content/31", "pick Content/0 5", "type Content/1 206", "type Content/2 1.2",
                "type Content/3 1.03", "tap CalculateBtn");
            Assert.Equal("V3", text("1/Title"));
            Assert.Equal("回填后土的压实体积", text("1/Label"));
            // V1 = 206/1.03 = 200; V2 = 200*1.2 = 240
            Assert.Equal("V1 = V3 / K2\n=200.000m³\nV2 = V1 × K1\n=240.000m³", result());
        }

        [Fact]
        public void Screen32_SideSlopeHeight()
        {
            // Angles are in degrees, and row 1 = 90 makes its sine factor 1.
            run("tap Content/32", "type Content/0 20", "type Content/1 90", "type Content/2 15",
                "type Content/3 30", "tap CalculateBtn");
            // h = 2*15*sin90*cos30/(20*sin²30) = 30*0.866025/(20*0.25) = 25.98076/5 = 5.196
            Assert.Equal("假设土体处于极限平衡状态，\n挖方边坡的最大允许高度h\n=5.196m", result());
        }

        [Fact]
        public void Screen33_ErectSlopeHeight()
        {
            run("tap Content/33", "type Content/0 1.5", "type Content/1 20", "type Content/2 15",
                "type Content/3 30", "type Content/4 10", "tap CalculateBtn");
            // h = 2*15/(1.5*20*tan30) - 10/20 = 1/0.577350 - 0.5 = 1.732051 - 0.5 = 1.232
            Assert.Equal("土方直立壁的最大开挖高度h\n=1.232m", result());
        }

        [Fact]
        public void Screen41_BeamShowsWidthRow_WallHidesIt()
        {
            // Row 2, the beam width, stays hidden until option 2 (beam) is picked. Option 4 hides
            // it again and relabels row 1 as wall thickness.
            run("tap Content/41");
            Assert.False(shown(2));
            run("pick Content/0 2", "type Content/1 0.5", "type Content/2 0.25", "tap CalculateBtn");
            Assert.True(shown(2));
            Assert.Equal("b1", text("2/Title"));
            Assert.Equal("梁宽", text("2/Label"));
            // U = (2*0.5+0.25)/(0.25*0.5) = 1.25/0.125 = 10
            Assert.Equal("每1m³混凝土结构的模板用量U\n=A/V\n=10.000㎡/m³", result());

            run("pick Content/0 4", "tap CalculateBtn");
            Assert.False(shown(2));
            Assert.Equal("墙的厚度", text("1/Label"));
            // U = 2/0.5 = 4
            Assert.Equal("每1m³混凝土结构的模板用量U\n=A/V\n=4.000㎡/m³", result());
        }

        [Fact]
        public void Screen42_KnownT0_SlumpOptionSetsBeta_UserDefineShowsBeta()
        {
            // By default row 3 is shown and row 2 hidden. Option 0 on row 1 swaps them so t0 is
            // typed directly.
            run("tap Content/42");
            Assert.False(shown(2));
            Assert.True(shown(3));
            Assert.False(shown(7));

            run("pick Content/1 0", "type Content/2 4", "type Content/4 4", "pick Content/6 1", "tap CalculateBtn");
            Assert.True(shown(2));
            Assert.False(shown(3));
            Assert.False(shown(7));
            // 90~130: β = 0.90 (not the hidden row 7's 0.85). 0.28*25*4*0.90*√4 = 50.4 < 25*4.5 = 112.5;
            // h = 50.4/25 = 2.016
            Assert.Equal("混凝土作用于模板的最大侧压力标准值F\n=min{0.28γct0β√V,γcH}\n=50.400kN/㎡\n有效压头高度h=F/γc\n=2.016m", result());

            // Option 3 is the user-defined slump, which shows row 7; its 1.2 then replaces the
            // fixed β.
            run("pick Content/6 3", "type Content/7 1.2", "tap CalculateBtn");
            Assert.True(shown(7));
            // 0.28*25*4*1.2*2 = 67.2; h = 2.688
            Assert.Contains("=67.200kN/㎡\n有效压头高度h=F/γc\n=2.688m", result());
        }
    }
}
