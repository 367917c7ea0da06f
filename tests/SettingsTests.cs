/*
 * Drives SettingsForm through its controls on the UI thread. It covers adding, deleting and saving
 * instruments, updating and destroying them, options saved and read back, and licence and update
 * checks. Saves are proved by clearing the in-memory state and calling FileToVars. The settings
 * folder and NTBCore state persist for the whole run, so tests clear or restore what they change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using NinjaTrader.Indicator;
using Xunit;
using static NinjaTrader.Indicator.Nt7BridgeHead;

namespace Nt7Bridge.Tests
{
    public class SettingsTests
    {
        internal static SettingsForm Open()
        {
            SettingsForm form = new SettingsForm("", false);
            form.Show();
            return form;
        }

        static void AddSymbol(SettingsForm form, string name, string tg, string sl, string tp)
        {
            Ui.Find<TextBox>(form, "tbName").Text = name;
            Ui.Find<TextBox>(form, "tbTG").Text = tg;
            Ui.Find<TextBox>(form, "tbSL").Text = sl;
            Ui.Find<TextBox>(form, "tbTarget1").Text = tp;
            Ui.Click(form, "btnAddSymbol");
        }

        [Fact]
        public void InstrumentsTab_SaveSymbolChecksDemoLimitAndSave_WriteTheInstrumentList()
        {
            Ui.Run(() =>
            {
                // Cleared so the list counts below start from zero.
                NTBCore.GetInstrumentList.Clear();
                SettingsForm form = Open();
                Func<string> message = () => Ui.Find<RichTextBox>(form, "lbMessage").Text;
                ListView list = Ui.Find<ListView>(form, "MasterInstrumentsListView");

                AddSymbol(form, "ES 12-26", "", "1", "");
                Assert.Equal("Must have at least Name and TG/SL values", message());
                // These become the saved Channel and Stop, as the asserts after the save show (3
                // and 8).
                Ui.Find<NumericUpDown>(form, "edITV").Value = 3;
                Ui.Find<NumericUpDown>(form, "edWTU").Value = 8;
                // The SL and first target become the size list {1, 2}.
                AddSymbol(form, "ES 12-26", "ES", "1", "2");
                Assert.Equal("", message());
                AddSymbol(form, "ES 12-26", "X", "1", "");
                Assert.StartsWith("The Instrument Name is already in the list", message());
                AddSymbol(form, "NQ 12-26", "NQ", "1", "0");
                Assert.StartsWith("If a value is assigned, the value cannot be 0", message());
                AddSymbol(form, "NQ 12-26", "NQ", "1", "3");
                // A third distinct instrument is refused with the hash2 message, so the list stays
                // at two.
                AddSymbol(form, "CL 01-27", "CL", "1", "");
                Assert.Equal(NTBCore.Decode(NTBCore.hash2), message());
                Assert.Equal(2, list.Items.Count);

                // a pending delete blocks Save until it is undone
                list.Items[1].Selected = true;
                // Deleting loads the row back into the fields, and Save is refused until Add
                // restores it.
                Ui.Click(form, "btnDeleteSymbol");
                Assert.Equal("NQ 12-26", Ui.Find<TextBox>(form, "tbName").Text);
                Ui.Click(form, "btnSave");
                Assert.Equal("Press ACT or CANCEL before leaving", message());
                Assert.True(form.Visible);
                Ui.Click(form, "btnAddSymbol");
                Assert.Equal(2, list.Items.Count);

                // Save hides the form. Clearing the list and reading the file proves the values
                // were written.
                Ui.Click(form, "btnSave");
                Assert.False(form.Visible);
                NTBCore.GetInstrumentList.Clear();
                NTBCore.FileToVars();
                InstrumentObj es = NTBCore.GetInstrumentData("ES 12-26");
                Assert.Equal(new[] { "ES", "3", "8", "0" }, new[] { es.Symbol, es.Channel, es.Stop, es.Slippage });
                Assert.Equal(new List<double> { 1, 2 }, es.SizeList);
                Assert.Equal(new List<double> { 1, 3 }, NTBCore.GetInstrumentData("NQ 12-26").SizeList);
            });
        }

        [Fact]
        public void InstrumentsTab_UpdateOrdersSendsSmallestTicks_RemoveDropsOrders_CancelKeepsSaved()
        {
            Ui.Run(() =>
            {
                // The list holds symbol, channel, stop, slippage "0", then sizes -5 and 3.
                Ui.Configure("ES 12-26", "ES", "31", "8", "-5", "3");
                NTBCore.TryAddTickSize("ES 12-26", 0.25);
                SettingsForm form = Open();
                ListView list = Ui.Find<ListView>(form, "MasterInstrumentsListView");
                list.FindItemWithText("ES 12-26").Selected = true;
                // The reader starts before the click because readPipe waits for a writer. The
                // message carries the stop 8 and the 0.25 tick size.
                Task<string> read = Ui.Read("31");
                Ui.Click(form, "btnUpdateOrders");
                Assert.Equal("ES;LIMITDOWN;D;3;8;0.25", ChartTests.Wait(read));

                NTBCore.TryRegOrder("ES 12-26", new OrderObj(4501, "BUY", 1));
                Ui.Click(form, "btnDestroySymbol");
                Assert.Null(list.FindItemWithText("ES 12-26"));
                Assert.Empty(NTBCore.GetOrderList.FindAllInstument("ES 12-26"));
                // Cancel restores the saved row, but the dropped orders stay gone.
                Ui.Click(form, "btnCancel");
                Assert.True(NTBCore.IsInstrumentListed("ES 12-26"));
            });
        }

        internal static void SetOptions(SettingsForm form, Color sell, string key, int threshold, int mouse, int market, bool money, bool stops)
        {
            // Index 1 is the tab that holds these controls.
            Ui.Find<TabControl>(form, "tabControl1").SelectedIndex = 1;
            Ui.Find<Button>(form, "SELL_COLOR").BackColor = sell;
            Ui.Find<ComboBox>(form, "controlKeyCombo").Text = key;
            Ui.Find<NumericUpDown>(form, "modifyThresholdCombo").Value = threshold;
            Ui.Find<ComboBox>(form, "mouseButtonCombo").SelectedIndex = mouse;
            Ui.Find<ComboBox>(form, "MarketModes").SelectedIndex = market;
            Ui.Find<CheckBox>(form, "useMoneyManagement").Checked = money;
            Ui.Find<CheckBox>(form, "useChangeableStop").Checked = stops;
            Ui.Click(form, "btnSaveSettings");
        }

        [Fact]
        public void SettingsTab_ColourAndOptions_AreSavedAndReadBack()
        {
            Ui.Run(() =>
            {
                NTBCore.GetInstrumentList.Clear();
                Color sell = NTBCore.ColorList["SELL_COLOR"];
                SetOptions(Open(), Color.FromArgb(1, 2, 3), "Alt", 25, 1, 2, true, true);

                // the next start reads the file
                NTBCore.ColorList["SELL_COLOR"] = sell;
                NTBCore.ModifyTreshold = 10;
                NTBCore.MouseMiddle = true;
                NTBCore.MarketMode = 0;
                NTBCore.UseMoneyManagement = false;
                NTBCore.UseChangeableStops = false;
                NTBCore.FileToVars();
                Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), NTBCore.ColorList["SELL_COLOR"].ToArgb());
                Assert.Equal(Keys.Alt, NTBCore.ControlKey);
                Assert.Equal(25, NTBCore.ModifyTreshold);
                Assert.False(NTBCore.MouseMiddle);
                Assert.Equal(2, NTBCore.MarketMode);
                Assert.True(NTBCore.UseMoneyManagement);
                Assert.True(NTBCore.UseChangeableStops);

                SettingsForm form = Open();
                Assert.Equal(Color.FromArgb(1, 2, 3).ToArgb(), Ui.Find<Button>(form, "SELL_COLOR").BackColor.ToArgb());
                Assert.Equal("Alt", Ui.Find<ComboBox>(form, "controlKeyCombo").Text);
                Assert.Equal(25, Ui.Find<NumericUpDown>(form, "modifyThresholdCombo").Value);
                Assert.Equal(1, Ui.Find<ComboBox>(form, "mouseButtonCombo").SelectedIndex);
                Assert.Equal(2, Ui.Find<ComboBox>(form, "MarketModes").SelectedIndex);
                Assert.True(Ui.Find<CheckBox>(form, "useMoneyManagement").Checked);
                Assert.True(Ui.Find<CheckBox>(form, "useChangeableStop").Checked);

                // Puts back the original sell colour and milder options for later tests in the
                // run.
                SetOptions(form, sell, "Shift", 10, 0, 0, false, false);
                Assert.Equal(Keys.Shift, NTBCore.ControlKey);
            });
        }

        [Fact]
        public void Licence_RefusedKeyStaysDemo_NewerVersionTableSetsUpdate()
        {
            Ui.Run(() =>
            {
                SettingsForm form = Open();
                Assert.True(NTBSecurity.IsDemo);
                Assert.False(NTBSecurity.IsUpdate);
                Ui.Find<TabControl>(form, "tabControl1").SelectedIndex = 1;
                Ui.Find<TextBox>(form, "tbLicenseKey").Text = "ABCD-1234";
                // A refused key opens a box captioned Attention, which the timer closes.
                Func<bool> refused = Ui.CloseBoxWhenShown("Attention");
                Ui.Click(form, "btnActivate");
                Assert.True(refused());
                Assert.True(NTBSecurity.IsDemo);
                Assert.True(Ui.Find<GroupBox>(form, "groupBoxDemo").Visible);
                Assert.False(Ui.Find<GroupBox>(form, "groupBoxLicensed").Visible);
                form.Close();

                // CheckUpdate reads NT7BridgeHead/VersionTable.xml under the current directory, so
                // a temporary folder stands in for it. The finally step returns to the bin folder
                // that Ui set up for the rest of the run.
                string bin = Directory.GetCurrentDirectory();
                string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(Path.Combine(folder, "NT7BridgeHead"));
                File.WriteAllText(Path.Combine(folder, "NT7BridgeHead", "VersionTable.xml"),
                    "<VERSIONTABLE><VERSION><EDGE>1.10.0</EDGE><UPDATABLE>0</UPDATABLE></VERSION></VERSIONTABLE>");
                Directory.SetCurrentDirectory(folder);
                try { NTBSecurity.CheckUpdate(); }
                finally { Directory.SetCurrentDirectory(bin); }
                Assert.True(NTBSecurity.IsUpdate);
            });
        }
    }
}
