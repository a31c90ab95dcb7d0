using System;
using System.IO;
using InterfaceClass;
using Purchasing;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts at the main menu of the example's host, with the settings at their start
    /// values and an empty saved-files folder of its own.
    /// </summary>
    public abstract class HostTests : IDisposable
    {
        protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "calc-tests-" + Guid.NewGuid().ToString("N"));

        protected HostTests()
        {
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
            SettingParas.isShowUnit = true;
            SettingParas.Decimal = 3;
            SettingParas.isSeniorAccount = false;
            AppStore.answersPaid = false;
            MainManager.nodeID = string.Empty;
            Host.start();
        }

        public void Dispose()
        {
            if (Directory.Exists(dataPath))
            {
                Directory.Delete(dataPath, true);
            }
        }

        /// <summary>
        /// Runs the commands in order and gives the screen after the last.
        /// </summary>
        protected static string run(params string[] commands)
        {
            string screen = string.Empty;
            foreach (string command in commands)
            {
                screen = Host.run(command);
            }
            return screen;
        }

        /// <summary>
        /// The short result under the list.
        /// </summary>
        protected static string result()
        {
            return GameObject.Find("Canvas/MainContainer/BottomContainer/Label1").GetComponent<Text>().text;
        }

        /// <summary>
        /// The worked result of the extended view.
        /// </summary>
        protected static string extended()
        {
            return GameObject.Find("Canvas/MainContainer/ScrollRect2/Content/Input").GetComponent<InputField>().text;
        }

        /// <summary>
        /// Opens a screen for paid accounts while unpaid: calculate and extend open the purchase
        /// window and compute nothing; its close button takes the user back each time.
        /// </summary>
        protected static void assertPurchaseGate(string id)
        {
            run("tap Content/" + id, "tap CalculateBtn");
            Assert.NotNull(GameObject.Find("Canvas/PurchaseWindow"));
            Assert.Equal(string.Empty, result());
            run("tap PurchaseWindow/CloseBtn");
            string screen = run("tap BottomContainer/Button");
            Assert.NotNull(GameObject.Find("Canvas/PurchaseWindow"));
            Assert.DoesNotContain("Exception", screen);
            run("tap PurchaseWindow/CloseBtn", "tap BottomContainer/Button", "tap PurchaseWindow/CloseBtn");
        }

        protected static bool shown(int row)
        {
            return GameObject.Find("Canvas/MainContainer/ScrollRect/Content/" + row) != null;
        }

        protected static string text(string path)
        {
            return GameObject.Find("Canvas/MainContainer/ScrollRect/Content/" + path).GetComponent<Text>().text;
        }
    }
}
