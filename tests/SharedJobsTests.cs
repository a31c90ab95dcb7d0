/*
 * Tests for behaviour that spans screens: saving and reopening files from the menu, favourites of
 * reference grades, settings on several screens, the purchase gate, clear, drag and pause. Each
 * test uses the fresh state from HostTests. Most of them save through one helper, which expects to
 * find exactly one file in the data folder.
 */
using System.IO;
using InterfaceClass;
using Purchasing;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs that cross screens: saved files and favourites in the menu, the purchase window,
    /// clear, drag and pause.
    /// </summary>
    public class SharedJobsTests : HostTests
    {
        /// <summary>
        /// Saves under the given name, returns to the menu and gives back the file name.
        /// Assert.Single fails if any other file exists, so each test can call this only once.
        /// </summary>
        private string save(string name)
        {
            run("tap SaveBtn", "type SaveContainer/Input " + name, "tap ConfirmBtn", "tap ReturnBtn");
            return Path.GetFileName(Assert.Single(Directory.GetFiles(dataPath)));
        }

        [Fact]
        public void SavedCalculation_OpensFromMenu_WithRowsAndResult()
        {
            // Option 2 of the row 10 dropdown is 自定义, as the load check below shows. Rows 11 and
            // 12 take the typed values.
            run("tap Content/222", "pick Content/10 2", "type Content/11 1.2", "type Content/12 0.7", "type Content/9 0.8", "tap CalculateBtn");
            string calculated = result();
            string file = save("试桩");
            Assert.StartsWith("222.", file);

            // Opening another screen and returning resets SettingParas.fileName to empty. That way
            // the values checked afterwards must come from the file, not from state left behind.
            run("tap Content/112", "tap ReturnBtn");
            Assert.Equal(string.Empty, SettingParas.fileName);
            string screen = run("tap Content/" + file);
            Assert.Contains("Alert: 文件已加载成功", screen);
            Assert.Contains("Dropdown ▼ 自定义", screen);
            Assert.Equal("1.2", GameObject.Find("Canvas/MainContainer/ScrollRect/Content/11/Input").GetComponent<InputField>().text);
            run("tap CalculateBtn");
            // Recalculating the loaded rows gives the same text as before saving.
            Assert.Equal(calculated, result());
        }

        [Fact]
        public void SavedCalculation_HidesTheRowsItsDropdownHides()
        {
            // Picking option 0 on screen 235 hides row 1. The hidden row must stay hidden after
            // saving and reopening.
            run("tap Content/235", "pick Content/0 0");
            run("tap Content/" + save("土层"));
            Assert.False(shown(1));
        }

        // Each screen puts its own decimal field back after a refused value.
        [Theory]
        [InlineData("131")]
        [InlineData("211")]
        [InlineData("233")]
        [InlineData("234")]
        public void Settings_RefusedDecimalPlaces_RestoresTheField(string id)
        {
            // In every case the refused 11 is replaced by 3, the start value set in HostTests.
            string screen = run("tap Content/" + id, "tap SetBtn", "type PopContainer/Content/1 11");
            Assert.Contains("Warning: 小数位限制在0~10", screen);
            Assert.Equal("3", GameObject.Find("Canvas/PopContainer/Content/1/Input").GetComponent<InputField>().text);
        }

        [Fact]
        public void GradeFavourite_OpensTheGradeAgain()
        {
            // A grade favourite stores its menu position as NodeIndex 3. Loading it sets
            // GameManagerHelper.NodeIndex and shows C30's value 20.1 in row 1.
            run("tap Content/51", "tap Content/51/C30");
            string file = save("收藏");
            Assert.Contains("NodeIndex=\"3\"", File.ReadAllText(Path.Combine(dataPath, file)));

            string screen = run("tap Content/" + file);
            Assert.Contains("Alert: 文件已加载成功", screen);
            Assert.Equal(3, GameManagerHelper.NodeIndex);
            Assert.Equal("20.1", GameObject.Find("Canvas/MainContainer/ScrollRect/Content/1/Input").GetComponent<InputField>().text);
        }

        [Fact]
        public void PurchaseWindow_BuyAnswersUnpaid_AndCalculationStaysLocked()
        {
            // Screen 632 is for paid accounts, so pressing calculate while unpaid opens the
            // purchase window.
            run("tap Content/632", "tap CalculateBtn");
            string screen = run("tap PurchaseWindow/BuyBtn");
            Assert.Contains("购买未成功", screen);
            Assert.False(SettingParas.isSeniorAccount);
            run("tap PurchaseWindow/CloseBtn", "tap CalculateBtn");
            Assert.NotNull(GameObject.Find("Canvas/PurchaseWindow"));
            Assert.Equal(string.Empty, result());

            // Once AppStore.answersPaid is true, buying marks the account senior and calculation
            // produces a result.
            AppStore.answersPaid = true;
            run("tap PurchaseWindow/BuyBtn", "tap PurchaseWindow/CloseBtn", "tap CalculateBtn");
            Assert.True(SettingParas.isSeniorAccount);
            Assert.NotEqual(string.Empty, result());
        }

        [Fact]
        public void Clear_EmptiesRowsAndResult()
        {
            // The screen 61 reference sheet has no extend button. Clear then empties its six rows
            // and the result.
            run("tap Content/61", "tap Content/61/HRB400", "tap CalculateBtn");
            Assert.Null(GameObject.Find("Canvas/MainContainer/BottomContainer/Button"));
            run("tap ClearBtn");
            Assert.Equal(string.Empty, result());
            for (int row = 0; row < 6; row++)
            {
                Assert.Equal(string.Empty, GameObject.Find("Canvas/MainContainer/ScrollRect/Content/" + row + "/Input").GetComponent<InputField>().text);
            }
        }

        [Fact]
        public void DragOnRow_ScrollsTheList()
        {
            // Dragging on a row's input scrolls the whole list by the dragged amount.
            string screen = run("tap Content/111", "drag Content/3/Input -120");
            Assert.Contains("ScrollRect (滚动 -120)", screen);
        }

        [Fact]
        public void Pause_SavesNothing()
        {
            // Pausing with an unsaved screen open writes no file to the data folder.
            run("tap Content/111", "pause");
            Assert.Empty(Directory.GetFiles(dataPath));
        }
    }
}
