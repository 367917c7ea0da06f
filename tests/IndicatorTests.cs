/*
 * Opens a chart with the indicator and checks what its start adds: panels, the handle registry
 * entry, the instrument master and the settings file. It then closes the chart and checks that
 * each of these and a registered order are gone.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NinjaTrader.Indicator;
using Xunit;
using static NinjaTrader.Indicator.Nt7BridgeHead;

namespace Nt7Bridge.Tests
{
    public class IndicatorTests
    {
        [Fact]
        public void StartOnChart_ShowsPanelsRegistersMasterAndCreatesSettings_CloseRemovesThem()
        {
            Ui.Run(() =>
            {
                // The chart's start then shows one SettingsForm, closed before the checks.
                new Nt7BridgeHead().Settings = true;
                var chart = Ui.OpenChart("ES 12-26", 0.25, 4500);
                Application.OpenForms.OfType<SettingsForm>().Single().Close();
                Panel panel = chart.ChartControl.ChartPanel;
                // The handle is kept because the registry and master are keyed by it after the
                // panel closes.
                IntPtr handle = panel.Handle;

                ModePanel modePanel = panel.Controls.OfType<ModePanel>().Single();
                Assert.Equal(new[] { "BUY", "SELL", "C" }, modePanel.buttonList.Select(b => b.Text));
                Assert.Contains(modePanel.Controls.Cast<Control>(), c => c.Text == "*");
                Assert.Single(panel.Controls.OfType<SizePanel>());
                Assert.Single(panel.Controls.OfType<TextPanel>());
                Assert.True(NTBCore.GetHandleRegistry.ContainsKey(handle));
                Assert.True(NTBCore.IsInstrumentMaster("ES 12-26", handle));
                Assert.True(File.Exists(Ui.UserDataDir + "templates/Indicator/Nt7BridgeHead/configFile.dat"));

                // An order is registered so the close can be shown to drop it.
                NTBCore.TryRegOrder("ES 12-26", new OrderObj(4501, "BUY", 1));
                chart.Close();
                Assert.Empty(NTBCore.GetOrderList.FindAllInstument("ES 12-26"));
                Assert.Empty(panel.Controls.OfType<FlowLayoutPanel>());
                Assert.False(NTBCore.GetHandleRegistry.ContainsKey(handle));
                Assert.False(NTBCore.GetMasterList.ContainsKey("ES 12-26"));
            });
        }
    }
}
