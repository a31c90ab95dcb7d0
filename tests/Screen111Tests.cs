/*
 * End-to-end tests for screen 111, driven through Host command strings such as tap, type, pick,
 * key and wait. Each test starts from the fresh menu, settings and empty data folder that
 * HostTests sets up. They then check the returned screen text, scene objects found by path,
 * settings and the files written to the data folder.
 */
using System.IO;
using InterfaceClass;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// 111 大临面积计算 end to end: the jobs every screen shares, through the menu and scene buttons.
    /// </summary>
    public class Screen111Tests : HostTests
    {
        [Fact]
        public void Calculate_ShowsAreas_AndExtendTogglesWorkedResult()
        {
            // Only rows 1 and 3 are typed. The other rows keep their start values, and those
            // values go into the sums traced below.
            run("tap Content/111", "type Content/1 2000", "type Content/3 100", "tap CalculateBtn");
            // After a calculation this screen shows no clear button. Screen 61 in SharedJobsTests
            // does show one.
            Assert.Null(GameObject.Find("Canvas/TopContainer/ClearBtn"));
            // residents 2000+300+100+10+50-600 = 1860; office 100*4; living 1860*4.41 = 8202.6
            Assert.Equal("办公室面积：400.000㎡\n高峰时间段住宿人数：1860.000人\n生活区面积：8202.600㎡", result());

            // The first press of the bottom button switches to the extended view, which hides the
            // row list.
            run("tap BottomContainer/Button");
            Assert.False(shown(1));
            Assert.Contains("宿舍面积：1860×3.5=6510.000㎡", extended());
            // A second press goes back to the list and removes ScrollRect2 from the scene
            // entirely.
            run("tap BottomContainer/Button");
            Assert.True(shown(1));
            Assert.Null(GameObject.Find("Canvas/MainContainer/ScrollRect2"));
        }

        [Fact]
        public void BadNumber_GivesFormatAlert_AndCountsAsZero()
        {
            // Row 2 held 300 in the first test. Here "abc" raises the alert and the value counts
            // as 0 in the sum.
            string screen = run("tap Content/111", "type Content/2 abc", "tap CalculateBtn");
            Assert.Contains("Warning: 有数据格式错误", screen);
            // 3000+0+400+10+50-600 = 2860
            Assert.Contains("高峰时间段住宿人数：2860.000人", result());
            // Once AlertContainer.showTime has passed, plus one more unit, the warning is no
            // longer on the screen.
            Assert.DoesNotContain("Warning", run("wait " + (AlertContainer.showTime + 1)));
        }

        [Fact]
        public void Settings_UnitToggle_AndDecimalPlaces()
        {
            // Turning off the unit toggle in the settings popup removes the Unit children from the
            // rows.
            run("tap Content/111", "tap SetBtn", "tap PopContainer/Content/0/Toggle");
            Assert.Null(GameObject.Find("Canvas/MainContainer/ScrollRect/Content/1/Unit"));
            Assert.Null(GameObject.Find("Canvas/MainContainer/ScrollRect/Content/6/Unit"));

            // With 2 decimal places the office area comes out with two digits. 1600 comes from the
            // untouched start values.
            run("type PopContainer/Content/1 2", "tap CalculateBtn");
            Assert.StartsWith("办公室面积：1600.00㎡", result());

            // 11 is outside 0 to 10, so it is refused. The field shows 2 again and
            // SettingParas.Decimal stays at 2.
            string screen = run("type PopContainer/Content/1 11");
            Assert.Contains("Warning: 小数位限制在0~10", screen);
            Assert.Contains("Input = 2", screen);
            Assert.Equal(2, SettingParas.Decimal);
        }

        [Fact]
        public void ReturnAndEsc_GoBackToMenu_MarkingTheEntry()
        {
            // Esc in the extended view first goes back to the list. A second esc returns to the
            // menu, where the entry is marked with ▶.
            run("tap Content/111", "tap BottomContainer/Button", "key esc");
            Assert.True(shown(1));
            string screen = run("key esc");
            Assert.StartsWith("[MainScene]", screen);
            Assert.Contains("111 [▶ 111 大临面积计算]", screen);

            Assert.StartsWith("[MainScene]", run("tap Content/111", "tap ReturnBtn"));
        }

        [Fact]
        public void Save_WritesFile_ListedInMenu_AndLoadsBack()
        {
            // The saved file name starts with the screen id and a dot, and the file records the
            // type string.
            run("tap Content/111", "type Content/5 80", "tap SaveBtn", "type SaveContainer/Input 一号工地", "tap ConfirmBtn");
            string file = Assert.Single(Directory.GetFiles(dataPath));
            Assert.StartsWith("111.", Path.GetFileName(file));
            Assert.Contains("TypeStr=\"施工临时设施\"", File.ReadAllText(file));

            string menu = run("tap ReturnBtn");
            Assert.Contains("[一号工地  施工临时设施", menu);
            // Tapping the listed file name reopens screen 111 and restores the 80 typed into row
            // 5.
            string screen = run("tap Content/" + Path.GetFileName(file), "tap CalculateBtn");
            Assert.Contains("Alert: 文件已加载成功", screen);
            // 3000+300+400+10+80-600 = 3190
            Assert.Contains("高峰时间段住宿人数：3190.000人", result());
        }
    }
}
