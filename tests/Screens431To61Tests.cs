using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 431 机动翻斗车刹车时的水平力: F = M·a.
    /// </summary>
    public class Screen431Tests : HostTests
    {
        [Fact]
        public void Calculate_GivesMassTimesDeceleration()
        {
            run("tap Content/431", "type Content/0 3", "type Content/1 2.5", "tap CalculateBtn");
            // 3 × 2.5 = 7.5 kN
            Assert.Equal("机动翻斗车刹车时的水平力F=Ma\n=7.500kN", result());
        }
    }

    /// <summary>
    /// 432 砼吊斗车卸料时的冲击力: F = W·√(19.6h)/(9.8T).
    /// </summary>
    public class Screen432Tests : HostTests
    {
        [Fact]
        public void Calculate_GivesImpactForce()
        {
            run("tap Content/432", "type Content/0 30", "type Content/1 2.5", "type Content/2 4", "tap CalculateBtn");
            // √(19.6×2.5) = √49 = 7; 30×7/(4×9.8) = 210/39.2 = 5.3571
            Assert.Equal("混凝土吊斗车卸料时的冲击力F=\n=5.357kN", result());
        }
    }

    /// <summary>
    /// 433 泵送砼出料口的冲击力: Ftmax = (γ/9.8)·b·Q·(2Q/A + √(19.6h)), Q in m³/h turned to m³/s.
    /// </summary>
    public class Screen433Tests : HostTests
    {
        [Fact]
        public void Calculate_GivesPumpImpactForce()
        {
            run("tap Content/433", "type Content/0 36", "type Content/1 25", "type Content/2 1.5",
                "type Content/3 0.1", "type Content/4 0.9", "tap CalculateBtn");
            // Q = 36/3600 = 0.01; 2Q/A = 8Q/(πD²) = 0.08/(0.01π) = 2.5465; √(19.6×0.9) = √17.64 = 4.2
            // (25/9.8)×1.5×0.01 = 0.038265; ×(2.5465+4.2) = 0.038265×6.7465 = 0.2582
            Assert.Equal("泵送混凝土出料口对水平模板的冲击力\nFtmax=0.258kN", result());
        }
    }

    /// <summary>
    /// 51 混凝土强度等级: a reference sheet showing the grade picked in the menu.
    /// </summary>
    public class Screen51Tests : HostTests
    {
        [Fact]
        public void Grade_ShowsItsValues_AndCalculateHasNothingToDo()
        {
            run("tap Content/51", "tap Content/51/C30");
            // GB 50010-2010 C30: fck 20.1, ftk 2.01, fc 14.3, ft 1.43 N/mm²; Ec 3.00, Ecf 1.30 ×10⁴N/mm²
            string[] values = { "C30", "20.1", "2.01", "14.3", "1.43", "3.00", "1.30" };
            for (int row = 0; row < values.Length; row++)
            {
                Assert.Equal(values[row], input(row));
            }
            Assert.Equal("f<size=60>ck</size>", text("1/Title"));
            Assert.Equal("E<size=60>cf</size>", text("6/Title"));
            Assert.Equal("×10⁴N/mm²", text("5/Unit"));
            Assert.Equal("N/mm²", text("4/Unit"));

            run("tap CalculateBtn");
            Assert.Equal("无计算内容", result());
        }

        internal static string input(int row)
        {
            return GameObject.Find("Canvas/MainContainer/ScrollRect/Content/" + row + "/Input").GetComponent<InputField>().text;
        }
    }

    /// <summary>
    /// 52 混凝土浇筑强度: t = t1 − t2, Q = F·h/t, T = V/Q.
    /// </summary>
    public class Screen52Tests : HostTests
    {
        [Fact]
        public void Calculate_GivesLayerTimeRateAndTotalTime()
        {
            run("tap Content/52", "type Content/0 500", "type Content/1 0.4", "type Content/2 2.5",
                "type Content/3 0.5", "type Content/4 1000", "tap CalculateBtn");
            // t = 2.5−0.5 = 2 h; Q = 500×0.4/2 = 100 m³/h; T = 1000/100 = 10 h
            Assert.Equal("每层混凝土浇筑时间t=2h\n混凝土的最大浇筑强度Q=100m³/h\n混凝土浇筑完毕需要时间T=10h", result());

            run("tap BottomContainer/Button");
            Assert.Contains("=F×h/t\n=100m³/h", extended());
        }
    }

    /// <summary>
    /// 53 混凝土温度变形值: ΔL = L·Δt·α; α is 1.0e-5 for concrete, 1.2e-5 for steel, typed when 自定义.
    /// </summary>
    public class Screen53Tests : HostTests
    {
        [Fact]
        public void Material_SetsCoefficient_AndUserDefinedShowsItsRow()
        {
            run("tap Content/53");
            Assert.Equal("混凝土", text("0/Dropdown/Label"));
            Assert.False(shown(1));

            run("type Content/2 40", "type Content/3 50", "pick Content/0 1", "tap CalculateBtn");
            // 50 × 40 × 1.2e-5 = 0.024 m = 24 mm
            Assert.Equal("混凝土温度变形值ΔL=24mm", result());
            Assert.False(shown(1));

            run("pick Content/0 2");
            Assert.True(shown(1));
            run("type Content/1 0.000015", "tap CalculateBtn");
            // 50 × 40 × 1.5e-5 = 0.03 m = 30 mm
            Assert.Equal("混凝土温度变形值ΔL=30mm", result());
        }
    }

    /// <summary>
    /// 61 钢筋强度等级: a reference sheet showing the bar grade picked in the menu.
    /// </summary>
    public class Screen61Tests : HostTests
    {
        [Fact]
        public void Grade_ShowsItsValues_AndCalculateHasNothingToDo()
        {
            run("tap Content/61", "tap Content/61/HRB400");
            // GB 50010-2010 HRB400: fyk 400, fstk 540, fy = f'y 360 N/mm²; Es 2.00 ×10⁵N/mm²
            string[] values = { "HRB400", "400", "540", "360", "360", "2.00" };
            for (int row = 0; row < values.Length; row++)
            {
                Assert.Equal(values[row], Screen51Tests.input(row));
            }
            Assert.Equal("f<size=60>y</size>'", text("4/Title"));
            Assert.Equal("×10⁵N/mm²", text("5/Unit"));

            run("tap CalculateBtn");
            Assert.Equal("无计算内容", result());
        }
    }
}
