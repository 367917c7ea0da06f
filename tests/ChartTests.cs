/*
 * Drives the bridge indicator end to end on the chart window of ChartForm, inside Ui.Run, with one
 * test per job. Each test configures ES 12-26 through Start or Ui.Configure. It then acts through
 * mouse calls on the panels, typed chart input or direct NTBCore calls, and checks the static
 * order list through Orders, the text a Ui.Read task completes with, pixels of the painted panel
 * or the forms left open. Because the order list is static and outlives a test, Start empties it
 * first, and every test that opens a chart closes it in a finally block. Each test uses its own
 * channel name.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using NinjaMT4serverDLL;
using NinjaTrader.Cbi;
using NinjaTrader.Indicator;
using NinjaTraderChart;
using Xunit;
using static NinjaTrader.Indicator.Nt7BridgeHead;

namespace Nt7Bridge.Tests
{
    /// <summary>
    /// Jobs 4 to 11 on the chart stand-in; ES 12-26 is configured as symbol ES, stop 8, sizes 1 and 2.
    /// </summary>
    public class ChartTests
    {
        /// <summary>
        /// Empties the static order list before anything else, so lines left by an earlier test
        /// cannot show up in Orders; then saves ES 12-26 with the given channel and options and
        /// opens its chart. The market argument defaults to 2, the mode whose market orders Job8
        /// sends by a double click.
        /// </summary>
        static ChartForm Start(string channel, string key, int market = 2, bool stops = false)
        {
            NTBCore.GetOrderList.RemoveAll();
            Ui.Configure("ES 12-26", "ES", channel, "8", "1", "2");
            Options(key, market, stops);
            return Ui.OpenChart("ES 12-26", 0.25, 4500);
        }

        /// <summary>
        /// Saves the control key, market mode and changeable stops in the Settings form; the other
        /// options keep their defaults.
        /// </summary>
        static void Options(string key, int market, bool stops = false)
        {
            SettingsTests.SetOptions(SettingsTests.Open(), NTBCore.ColorList["SELL_COLOR"], key, 10, 0, market, false, stops);
        }

        static Nt7BridgeHead Indicator(ChartForm chart)
        {
            return (Nt7BridgeHead)chart.Indicator;
        }

        static T Part<T>(ChartForm chart) where T : Control
        {
            // Single fails the test when the chart panel holds none, or more than one, control of
            // that type.
            return chart.ChartControl.ChartPanel.Controls.OfType<T>().Single();
        }

        static Button ModeButton(ChartForm chart, string mode)
        {
            return Part<ModePanel>(chart).buttonList.Single(b => b.Name == mode);
        }

        internal static string Wait(Task<string> read)
        {
            // Result is read only after the assert, so a read that never completes fails the test
            // instead of blocking on Result.
            Assert.True(Ui.Until(() => read.IsCompleted, 15000));
            return read.Result;
        }

        static string Orders(string instrument)
        {
            // Lists the instrument's lines as size, mode and level, for example "2BUY@4501",
            // joined by spaces; an instrument with no lines gives the empty string.
            return string.Join(" ", NTBCore.GetOrderList.FindAllInstument(instrument).Select(o => o.Value.Size + o.Value.Mode + "@" + o.Value.Level));
        }

        static void Drag(ChartForm chart, double from, double to)
        {
            // Pressing 6 pixels below the line still picks it, while Job5 shows that 15 pixels off
            // picks nothing.
            Ui.Mouse(chart.ChartControl.ChartPanel, MouseButtons.Middle, 1, Indicator(chart).LevelToY(from) + 6);
            Ui.Mouse(chart.ChartControl.ChartPanel, MouseButtons.Middle, 1, Indicator(chart).LevelToY(to), true);
        }

        static bool RowHas(ChartForm chart, double level, Color color)
        {
            Panel panel = chart.ChartControl.ChartPanel;
            using (Bitmap shot = new Bitmap(panel.Width, panel.Height))
            {
                panel.DrawToBitmap(shot, new Rectangle(0, 0, panel.Width, panel.Height));
                // Only the 20 pixels just left of the price scale are scanned, the strip between
                // the newest bar at CanvasRight minus 20 and the scale, and the colour must match
                // exactly in ARGB.
                int y = Indicator(chart).LevelToY(level);
                int right = chart.ChartControl.CanvasRight;
                for (int x = right - 20; x < right; x++)
                    if (shot.GetPixel(x, y).ToArgb() == color.ToArgb())
                        return true;
                return false;
            }
        }

        [Fact]
        public void Job4_ClickOnChart_PlacesPressedModeAndSize_AtMarketSends_UnconfiguredOpensSettings()
        {
            Ui.Run(() =>
            {
                ChartForm chart = Start("41", "None");
                Panel panel = chart.ChartControl.ChartPanel;
                try
                {
                    // The BUY mode button is pressed and size 2 chosen first, so the click on the
                    // chart at 4501 places a line of size 2 in that mode without sending it.
                    Ui.Mouse(ModeButton(chart, "BUY"), MouseButtons.Left, 1, 5);
                    Part<SizePanel>(chart).Controls.OfType<RadioButton>().Single(r => r.Text == "2").PerformClick();
                    Ui.Mouse(panel, MouseButtons.Left, 1, Indicator(chart).LevelToY(4501));
                    Assert.Equal("2BUY@4501", Orders("ES 12-26"));

                    // The read is started before the click; a click at the market, 4500 here,
                    // sends at once with size 2 and the configured stop 8 instead of placing a
                    // line.
                    Task<string> read = Ui.Read("41");
                    Ui.Mouse(panel, MouseButtons.Left, 1, Indicator(chart).LevelToY(4500));
                    Assert.Equal("ES;BUY;D;2;8;0", Wait(read));
                }
                finally
                {
                    chart.Close();
                }

                ChartForm other = Ui.OpenChart("YM 12-26", 1, 48000);
                try
                {
                    Ui.Mouse(other.ChartControl.ChartPanel, MouseButtons.Left, 1, 200);
                    // YM 12-26 is not configured, so a click on its chart opens exactly one
                    // Settings form with the instrument's name filled in.
                    SettingsForm settings = Application.OpenForms.OfType<SettingsForm>().Single();
                    Assert.Equal("YM 12-26", Ui.Find<TextBox>(settings, "tbName").Text);
                    settings.Close();
                }
                finally
                {
                    other.Close();
                }
            });
        }

        [Fact]
        public void Job5_DragWithChosenButton_MovesLineAndMergesAtItsNewLevel()
        {
            Ui.Run(() =>
            {
                ChartForm chart = Start("45", "Shift");
                Panel panel = chart.ChartControl.ChartPanel;
                try
                {
                    NTBCore.TryRegOrder("ES 12-26", new OrderObj(4501, "BUY", 1));
                    NTBCore.TryRegOrder("ES 12-26", new OrderObj(4499, "BUY", 2));
                    // the middle button is chosen: the left one drags nothing
                    Ui.Mouse(panel, MouseButtons.Left, 1, Indicator(chart).LevelToY(4501));
                    Ui.Mouse(panel, MouseButtons.Left, 1, Indicator(chart).LevelToY(4501.5), true);
                    Assert.Equal("1BUY@4501 2BUY@4499", Orders("ES 12-26"));
                    // beyond the threshold nothing is picked
                    Ui.Mouse(panel, MouseButtons.Middle, 1, Indicator(chart).LevelToY(4501) + 15);
                    Assert.False(NTBCore.GetOrderList[0].Value.Picked);

                    // A middle drag from 4501 to 4501.5 moves the line half a point; dropping it
                    // next on the 2BUY at 4499 merges the two into 3BUY.
                    Drag(chart, 4501, 4501.5);
                    Assert.Equal("1BUY@4501.5 2BUY@4499", Orders("ES 12-26"));
                    Drag(chart, 4501.5, 4499);
                    Assert.Equal("3BUY@4499", Orders("ES 12-26"));
                }
                finally
                {
                    chart.Close();
                }
            });
        }

        [Fact]
        public void OrderMergeRules_OfTryRegOrderAndPlaceOrder()
        {
            Ui.Run(() =>
            {
                ChartForm chart = Start("44", "Shift");
                Action<double, string, double> register = (level, mode, size) => NTBCore.TryRegOrder("ES 12-26", new OrderObj(level, mode, size));
                try
                {
                    // placing at a level that holds a line
                    register(4501, "BUY", 1);
                    // A second BUY at the same level adds to the first: 1 + 2 = 3.
                    register(4501, "BUY", 2);
                    Assert.Equal("3BUY@4501", Orders("ES 12-26"));
                    // An opposite mode subtracts: 3BUY less SELL 1 leaves 2BUY, and SELL 2 against
                    // 2BUY removes the line.
                    register(4501, "SELL", 1);
                    Assert.Equal("2BUY@4501", Orders("ES 12-26"));
                    register(4501, "SELL", 2);
                    Assert.Equal("", Orders("ES 12-26"));
                    // A C line followed by SELL 2 at its level becomes one line of mode CSELL and
                    // size 2, not 3; an empty mode then clears it, and a BUY of size 0 followed by
                    // an empty mode leaves nothing at 4503 either.
                    register(4502, "C", 1);
                    register(4502, "SELL", 2);
                    Assert.Equal("2CSELL@4502", Orders("ES 12-26"));
                    register(4502, "", 1);
                    register(4503, "BUY", 0);
                    register(4503, "", 1);
                    Assert.Equal("", Orders("ES 12-26"));
                    // Lines are kept per instrument: a YM SELL at 4499 neither merges with nor
                    // cancels the ES BUY there.
                    NTBCore.TryRegOrder("YM 12-26", new OrderObj(4499, "SELL", 1));
                    register(4499, "BUY", 1);
                    Assert.Equal("1BUY@4499", Orders("ES 12-26"));
                    Assert.Equal("1SELL@4499", Orders("YM 12-26"));

                    // dropping a dragged line on another
                    register(4499, "BUY", 2);
                    register(4503, "SELL", 1);
                    // Dropping follows the same rule for a smaller opposite size, so 3BUY less a
                    // dragged SELL 1 leaves 2BUY; but a dragged SELL 3 onto 2BUY removes both
                    // rather than leaving 1SELL.
                    Drag(chart, 4503, 4499);
                    Assert.Equal("2BUY@4499", Orders("ES 12-26"));
                    register(4503, "SELL", 3);
                    Drag(chart, 4503, 4499);
                    Assert.Equal("", Orders("ES 12-26"));
                    register(4499, "BUY", 2);
                    register(4503, "C", 1);
                    // A C line dragged onto 2BUY gives 2CBUY, keeping the size of the BUY.
                    Drag(chart, 4503, 4499);
                    Assert.Equal("2CBUY@4499", Orders("ES 12-26"));
                    register(4503, "SELL", 1);
                    // A drag that ends at its own level leaves the line where it was and merges it
                    // with nothing.
                    Drag(chart, 4503, 4503);
                    Assert.Equal("2CBUY@4499 1SELL@4503", Orders("ES 12-26"));
                }
                finally
                {
                    chart.Close();
                    NTBCore.GetOrderList.RemoveAll();
                }
            });
        }

        [Fact]
        public void Job6_Draw_LinesInModeColour_SentTextClearedByTimer_ChangeableStop()
        {
            Ui.Run(() =>
            {
                ChartForm chart = Start("46", "Shift", stops: true);
                try
                {
                    NTBCore.TryRegOrder("ES 12-26", new OrderObj(4501, "BUY", 2));
                    NTBCore.TryRegOrder("ES 12-26", new OrderObj(4499, "SELL", 1));
                    Assert.True(RowHas(chart, 4501, NTBCore.ColorList["BUY_COLOR"]));
                    Assert.True(RowHas(chart, 4499, NTBCore.ColorList["SELL_COLOR"]));

                    // the size panel's number is the stop of the next message
                    Part<SizePanel>(chart).Controls.OfType<NumericUpDown>().Single().Value = 12;
                    Task<string> read = Ui.Read("46");
                    // This Executor overload takes a mode and size and sends at once; the message
                    // carries size 1 and the panel's stop of 12, not the configured 8.
                    NTBCore.Executor("ES 12-26", "BUY", 1);
                    Assert.Equal("ES;BUY;D;1;12;0", Wait(read));
                    TextPanel text = Part<TextPanel>(chart);
                    Assert.True(Ui.Until(() => text.Text == "Sent BUY order, Sz: 1"));
                    // The sent text is cleared and its colour restored by a timer, within 6
                    // seconds here.
                    Assert.True(Ui.Until(() => text.Text == "" && text.Color == text.OrigColor, 6000));

                    // a stored stop that is empty shows as 0
                    NTBCore.GetInstrumentData("ES 12-26").Stop = "";
                    NTBCore.RefreshSizes();
                    Assert.Equal(0, Part<SizePanel>(chart).Controls.OfType<NumericUpDown>().Single().Value);
                    text = Part<TextPanel>(chart);

                    // OnDoubleClick is protected in Control, so reflection is needed to raise a
                    // double click on the panel's last label; it opens exactly one Settings form,
                    // which is closed again.
                    typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(text.Controls.OfType<Label>().Last(), new object[] { EventArgs.Empty });
                    Application.OpenForms.OfType<SettingsForm>().Single().Close();
                }
                finally
                {
                    chart.Close();
                }
            });
        }

        [Fact]
        public void Job7_RealTimeTick_SendsOrdersItCrossed_OthersStay()
        {
            Ui.Run(() =>
            {
                ChartForm chart = Start("47", "Shift");
                try
                {
                    // the first real-time tick crosses from the last historical close
                    NTBCore.TryRegOrder("ES 12-26", new OrderObj(4501, "BUY", 1));
                    NTBCore.TryRegOrder("ES 12-26", new OrderObj(4499, "SELL", 1));
                    Task<string> read = Ui.Read("47");
                    // A tick to 4501.25 crosses the 4501 BUY but not the 4499 SELL, so only the
                    // BUY is sent.
                    chart.Input("4501.25");
                    Assert.Equal("ES;BUY;D;1;8;0", Wait(read));
                    Assert.Equal("1SELL@4499", Orders("ES 12-26"));
                }
                finally
                {
                    chart.Close();
                }

                // with no bar before it, the first tick crosses nothing
                ChartForm empty = Ui.OpenChart("ES 12-26", 0.25);
                try
                {
                    NTBCore.TryRegOrder("ES 12-26", new OrderObj(4499, "SELL", 1));
                    empty.Input("4500");
                    Assert.Equal("1SELL@4499", Orders("ES 12-26"));
                }
                finally
                {
                    empty.Close();
                }
            });
        }

        [Fact]
        public void Executor_SendsLevelsBetweenLastAndNewPrice_BothDirectionsEndsIncluded()
        {
            Ui.Run(() =>
            {
                NTBCore.GetOrderList.RemoveAll();
                // No chart is opened: Executor is called directly with the last and the new price,
                // and only the ES lines are affected.
                Ui.Configure("ES 12-26", "ES", "43", "8", "1");
                NTBCore.TryRegOrder("ES 12-26", new OrderObj(4501, "BUY", 1));
                NTBCore.TryRegOrder("ES 12-26", new OrderObj(4502, "SELL", 1));
                NTBCore.TryRegOrder("ES 12-26", new OrderObj(4499, "BUY", 2));
                NTBCore.TryRegOrder("YM 12-26", new OrderObj(4501, "BUY", 1));

                Task<string> read = Ui.Read("43");
                // Falling from 4501.5 to 4500 covers only the 4501 BUY; 4502 and 4499 lie outside
                // that range and stay.
                NTBCore.Executor("ES 12-26", 4501.5, 4500);
                Assert.Equal("ES;BUY;D;1;8;0", Wait(read));
                Assert.Equal("1SELL@4502 2BUY@4499", Orders("ES 12-26"));

                // two orders at once: the MT4 side reads them on two instances of the channel
                Task<string>[] reads = { Ui.Read("43"), Ui.Read("43") };
                Ui.Until(() => false, 300);
                // Rising from 4499 to 4502 includes both ends, so the BUY at 4499 and the SELL at
                // 4502 go out together while YM's 4501 BUY is untouched; sorting the two answers
                // makes the check independent of which arrives first.
                NTBCore.Executor("ES 12-26", 4499, 4502);
                Assert.Equal(new[] { "ES;BUY;D;2;8;0", "ES;SELL;D;1;8;0" }, reads.Select(Wait).OrderBy(m => m));
                Assert.Equal("", Orders("ES 12-26"));
                Assert.Equal("1BUY@4501", Orders("YM 12-26"));
                NTBCore.GetOrderList.RemoveAll();
            });
        }

        [Fact]
        public void Job8_MarketOrdersPerMarketMode_CloseAllSendsReset_CancelAllSendsNothing()
        {
            Ui.Run(() =>
            {
                ChartForm chart = Start("48", "None", 2);
                try
                {
                    NTBCore.TryRegOrder("ES 12-26", new OrderObj(4501, "BUY", 1));
                    // With mode C pressed, the plain button with no text sends RESET for the
                    // instrument and clears its lines.
                    Ui.Mouse(ModeButton(chart, "C"), MouseButtons.Left, 1, 5);
                    Task<string> read = Ui.Read("48");
                    Part<ModePanel>(chart).Controls.OfType<Button>().Single(b => !(b is CustomButton) && b.Text == "").PerformClick();
                    Assert.Equal("ES;RESET;D;1;8;0", Wait(read));
                    Assert.Equal("", Orders("ES 12-26"));

                    NTBCore.TryRegOrder("ES 12-26", new OrderObj(4501, "BUY", 1));
                    // The * button clears the lines without sending anything, so no read is
                    // started for it.
                    Part<ModePanel>(chart).Controls.OfType<Button>().Single(b => b.Text == "*").PerformClick();
                    Assert.Equal("", Orders("ES 12-26"));

                    // mode 2: a double click
                    read = Ui.Read("48");
                    Ui.Mouse(ModeButton(chart, "SELL"), MouseButtons.Left, 2, 5);
                    Assert.Equal("ES;SELL;D;1;8;0", Wait(read));
                    // mode 3 sends nothing; mode 1: a click with the control key
                    Options("None", 3);
                    // The read started here must receive the BUY from mode 1: had the double click
                    // in mode 3 sent its SELL, the read would have received that instead.
                    read = Ui.Read("48");
                    Ui.Mouse(ModeButton(chart, "SELL"), MouseButtons.Left, 2, 5);
                    Options("None", 1);
                    Ui.Mouse(ModeButton(chart, "BUY"), MouseButtons.Left, 1, 5);
                    Assert.Equal("ES;BUY;D;1;8;0", Wait(read));
                    // mode 0: a double click with the control key
                    Options("None", 0);
                    read = Ui.Read("48");
                    Ui.Mouse(ModeButton(chart, "C"), MouseButtons.Left, 2, 5);
                    Assert.Equal("ES;CF;D;1;8;0", Wait(read));
                }
                finally
                {
                    chart.Close();
                }

                // close all on an instrument not configured has nowhere to send
                Options("None", 2);
                ChartForm other = Ui.OpenChart("YM 12-26", 1, 48000);
                try
                {
                    Ui.Mouse(ModeButton(other, "C"), MouseButtons.Left, 1, 5);
                    // Nothing is asserted here: the close all on YM only has to run without an
                    // exception.
                    Part<ModePanel>(other).Controls.OfType<Button>().Single(b => !(b is CustomButton) && b.Text == "").PerformClick();
                }
                finally
                {
                    other.Close();
                }
            });
        }

        [Fact]
        public void Job9_FeedbackMarksDrawnAtTheirLevel_UnreadableRecordDrawsNothing()
        {
            Ui.Run(() =>
            {
                ChartForm chart = Start("49", "Shift");
                try
                {
                    chart.Input("4500");
                    bool painted = false;
                    chart.ChartControl.ChartPanel.Paint += (sender, e) => painted = true;
                    // Two records are separated by %, the second unreadable; writePipe still
                    // answers ok, and the unreadable record takes a place in the feedback list
                    // with a null Instrument.
                    Assert.Equal("ok", NtMtBridge.writePipe("ES;1;2;15.5;0;0.5;2026.12.14 10:00%ES;x%"));
                    // The wait also covers a paint of the chart and FeedbackListLock going false,
                    // so the checks below see a settled list.
                    Assert.True(Ui.Until(() => painted && NTBCore.GetFeedbackList.Count == 2 && !NTBCore.FeedbackListLock));
                    Assert.Null(NTBCore.GetFeedbackList[1].Instrument);
                    Assert.True(RowHas(chart, 4499.5, NTBCore.ColorList["LOSS_COLOR"]));
                    // DrawToBitmap paints the panel anew, so turning ShowMarks off is seen at once
                    // without waiting for a repaint.
                    Indicator(chart).ShowMarks = false;
                    Assert.False(RowHas(chart, 4499.5, NTBCore.ColorList["LOSS_COLOR"]));
                    Indicator(chart).ShowMarks = true;

                    Assert.Equal("ok", NtMtBridge.writePipe("ES;0;1;-3;0.5;0;2026.12.14 10:05%"));
                    // The second write replaces the list: one record, now of mode Closed, drawn at
                    // 4500.5 in the profit colour.
                    Assert.True(Ui.Until(() => NTBCore.GetFeedbackList.Count == 1 && NTBCore.GetFeedbackList[0].Mode == "Closed"));
                    Assert.True(RowHas(chart, 4500.5, NTBCore.ColorList["PROFIT_COLOR"]));
                }
                finally
                {
                    chart.Close();
                }
            });
        }

        [Fact]
        public void Job10_CopyMode_PositionUpdateSendsSX_PanelsShowAutocopy()
        {
            Ui.Run(() =>
            {
                ChartForm chart = Start("50", "Shift");
                SettingsForm form = SettingsTests.Open();
                try
                {
                    Ui.Find<TabControl>(form, "tabControl1").SelectedIndex = 1;
                    Func<bool> advised = Ui.CloseBoxWhenShown("");
                    Ui.Find<CheckBox>(form, "enablecopyCheckBox").Checked = true;
                    Assert.True(advised());
                    Ui.Find<ComboBox>(form, "copyAccountsCB").SelectedIndex = 1;
                    Label status = Part<ModePanel>(chart).Controls.OfType<Label>().Single();
                    // Choosing entry 1 of the account list puts Sim101 with the autocopy note on
                    // the mode panel's label and hides its mode buttons.
                    Assert.Equal("Sim101[AUTOCOPY MODE]", status.Text);
                    Assert.True(status.Visible);
                    Assert.False(ModeButton(chart, "BUY").Visible);

                    Task<string> read = Ui.Read("50");
                    chart.Input("sell 1");
                    // Selling 1 on Sim101 leaves a net of -1, a short position of quantity 1, and
                    // the message carries it signed as -1; buying 1 back then sends 0.
                    Assert.Equal("ES;SX;D;-1;8;0", Wait(read));
                    read = Ui.Read("50");
                    chart.Input("buy 1");
                    Assert.Equal("ES;SX;D;0;8;0", Wait(read));
                    // an instrument not configured sends nothing
                    Globals.Accounts.Single().Fill(new Instrument("YM 12-26", 1), 1);

                    Ui.Find<CheckBox>(form, "enablecopyCheckBox").Checked = false;
                    Assert.False(status.Visible);
                    Assert.True(ModeButton(chart, "BUY").Visible);
                }
                finally
                {
                    form.Close();
                    chart.Close();
                }
            });
        }

        [Fact]
        public void Job11_Demo_NoticeOpensSendWaitsThenNoticeCloses()
        {
            Ui.Run(() =>
            {
                ChartForm chart = Start("51", "Shift");
                try
                {
                    NTBCore.dcount = 10;
                    Task<string>[] reads = { Ui.Read("51"), Ui.Read("51") };
                    Ui.Until(() => false, 300);
                    Stopwatch watch = Stopwatch.StartNew();
                    // two sends at once: both wait behind the notice, both arrive
                    NTBCore.Executor("ES 12-26", "SELL", 2);
                    NTBCore.Executor("ES 12-26", "BUY", 1);
                    // Both Executor calls return with the notice still open; both messages then
                    // arrive between 4.5 and 15 seconds after the watch started, and the test then
                    // waits for the notice to close.
                    Assert.Contains(Application.OpenForms.Cast<Form>(), f => f.Name == "ButtonAlert");
                    Assert.Equal(new[] { "ES;BUY;D;1;8;0", "ES;SELL;D;2;8;0" }, reads.Select(Wait).OrderBy(m => m));
                    Assert.InRange(watch.ElapsedMilliseconds, 4500, 15000);
                    Assert.True(Ui.Until(() => !Application.OpenForms.Cast<Form>().Any(f => f.Name == "ButtonAlert")));
                }
                finally
                {
                    chart.Close();
                }
            });
        }
    }
}
