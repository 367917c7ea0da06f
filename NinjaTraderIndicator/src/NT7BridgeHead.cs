/*
 * Turns a NinjaTrader 7 chart into a click-driven order pad: modifier-clicks store BUY, SELL or
 * mixed orders at tick-rounded levels, drags move or merge them, and Plot draws them. All charts
 * share static NTBCore state (chart registry, one master chart per instrument, order list,
 * instrument settings), and the master's live ticks run Executor when price crosses a stored
 * level. Commands go as semicolon-separated text over the local pipe "Channel_" plus the
 * instrument's channel, each on a new thread, while one background thread reads result records
 * from pipe "Ch_Ret" into Feedback marks. NTBCopy forwards one account's position updates;
 * NTBSecurity sets demo mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using System.Timers;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

using NinjaTrader.Cbi;
using NinjaTrader.Gui.Chart;

namespace NinjaTrader.Indicator
{
    public partial class Nt7BridgeHead : Indicator
    {
        /// <summary>
        /// Chart panel whose mouse events are hooked in OnStartUp and unhooked in OnTermination;
        /// RecreateSizePanel also removes the three panels from it.
        /// </summary>
        private Control controlChartPanel;
        /// <summary>
        /// Native handle of the chart panel. It is the key into NTBCore's chart registry and master
        /// list, so one panel counts as one chart no matter how many indicators sit on it.
        /// </summary>
        private IntPtr handle;
        private string inst;
        private ModePanel modePanel;
        private SizePanel sizePanel;
        private TextPanel textPanel;
        /// <summary>
        /// Close of the previous OnBarUpdate call, historical or live; it stays 0 until the first
        /// bar, which OnBarUpdate uses to skip the crossing check.
        /// </summary>
        private double lastPrice;
        /// <summary>
        /// Close of the current live tick; with lastPrice it bounds the price span in which
        /// Executor looks for crossed order levels.
        /// </summary>
        private double newPrice;
        /// <summary>
        /// Set on each mouse down of the pick button to whether PickOrder grabbed an order;
        /// OnMouseUp only moves an order while it is true.
        /// </summary>
        private bool wasClicked;
        /// <summary>
        /// Price range of the visible chart, cached by Plot. LevelToY and YToLevel read these, so
        /// before the first Plot both conversions work with zeros.
        /// </summary>
        internal double maxPrice;
        internal double minPrice;
        /// <summary>
        /// Drawing area of the price panel, cached by Plot for the coordinate conversions and for
        /// the right-edge placement of order lines.
        /// </summary>
        internal Rectangle plotBounds;
        internal Graphics plotGraphics;
        /// <summary>
        /// One-shot timer that blanks the text panel NTBCore.timer milliseconds after it is
        /// started; PlotInstantFeedback restarts it for each message.
        /// </summary>
        private System.Timers.Timer textPanelTimer;

        /// <summary>
        /// Gates both the dotted feedback marks in PlotOrderList and the solid price line drawn by
        /// PlotInstantFeedback; the text panel message is shown either way.
        /// </summary>
        public bool showMarks = true;

        /// <summary>
        /// Static, so it is shared by every instance: the first indicator to start after Apply
        /// opens the settings form and clears the flag for all others.
        /// </summary>
        public static bool settings;

        [Description("Set to true and Apply to bring up Instrument Settings menu. WARNING! Orders and marks will disappear this way!")]
        [NinjaTrader.Gui.Design.DisplayName("Pop up Settings")]
        public bool Settings
        {
            get { return settings; }
            set { settings = value; }
        }

        public bool ShowMarks
        {
            get { return showMarks; }
            set { showMarks = value; }
        }

        /// <summary>
        /// This method is used to configure the indicator and is called once before any bar data is loaded.
        /// </summary>
        protected override void Initialize()
        {
            // Overlay puts the drawing on the price panel, and CalculateOnBarClose is off so
            // OnBarUpdate sees every tick, which the crossing check in Executor relies on.
            AutoScale = false;
            DisplayInDataBox = false;
            PaintPriceMarkers = false;
            CalculateOnBarClose = false;
            Overlay = true;
            AllowRemovalOfDrawObjects = false;
        }

        protected override void OnStartUp()
        {
            try
            {
                // Keep the panel reference so the same object can be unhooked and used as parent
                // later, even if ChartControl changes.
                this.controlChartPanel = this.ChartControl.ChartPanel;
                this.controlChartPanel.MouseDown += this.OnMouseDown;
                this.controlChartPanel.MouseUp += this.OnMouseUp;

                // The panel handle identifies this chart; Register adds it only if no indicator on
                // the same panel registered first.
                handle = this.ChartControl.ChartPanel.Handle;
                inst = this.Instrument.FullName;
                NTBCore.Register(handle, inst, this);
                // Opening with newInst false shows the form for existing settings; clearing the
                // flag afterwards keeps later startups from reopening it.
                if (settings)
                {
                    OpenFormOnInstrument(inst, false);
                }
                settings = false;

                #region panel
                // The size panel is built first because ModePanel keeps a reference to it to read
                // the selected size when a market order is fired.
                sizePanel = new SizePanel();
                modePanel = new ModePanel(inst, sizePanel);
                textPanel = new TextPanel();
                modePanel.Create(this.ChartControl.ChartPanel);
                // SizePanel.Create returns its own Left edge, and the text panel is placed 10
                // pixels left of that, so its position follows the number of sizes shown.
                int textPanelLeft = sizePanel.Create(this.ChartControl.ChartPanel, inst);
                textPanel.Create(this.ChartControl.ChartPanel, textPanelLeft);

                #endregion
                // The first chart to call this for an instrument becomes its master; later charts
                // on the same instrument only display orders.
                NTBCore.MasterListMaintain(inst, handle);
                if (NTBCore.IsInstrumentMaster(inst, handle))
                {
                    textPanel.IsMaster = true;
                }
                // Only the first tick size seen for an instrument is kept; later charts with the
                // same instrument do not overwrite it.
                NTBCore.TryAddTickSize(inst, Instrument.MasterInstrument.TickSize);
                if (NTBCore.IsInstrumentMaster(inst, handle))
                {
                    // The warning appears only on the master chart, since only the master sends
                    // orders from ticks and would send them late with this setting on.
                    if (this.CalculateOnBarClose)
                    {
                        MessageBox.Show("Calculate on bar close is switched on, orders would be late! Please switch it off, restart the indicator and press \"Apply\"!", "Attention!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                // The SynchronizingObject makes Elapsed run on the chart panel's UI thread, so the
                // lambda may touch the text panel controls directly.
                textPanelTimer = new System.Timers.Timer(NTBCore.timer);
                textPanelTimer.SynchronizingObject = this.ChartControl.ChartPanel;
                textPanelTimer.Elapsed += (object sender, ElapsedEventArgs e) =>
                {
                    textPanel.Text = "";
                    textPanel.Color = textPanel.OrigColor;
                };
                // AutoReset off makes each Start clear the text once; enabling it here also clears
                // whatever is shown shortly after startup.
                textPanelTimer.AutoReset = false;
                textPanelTimer.Enabled = true;

                // Starts the shared feedback listener only if no listener thread is running yet;
                // it keeps running while any chart is registered.
                NTBCore.CheckRecieveThread();
                // Subscribes to connection status once per process and, when a connection is
                // already up, switches the mode panels to match the autocopy state.
                NTBCopy.onStartUp();
            }
            catch (Exception e)
            {
                // Any failure leaves the indicator partly set up; the remaining steps after the
                // failing one are skipped.
                MessageBox.Show(e.Message);
                return;
            }
        }

        protected override void OnTermination()
        {
            try
            {
                // Handlers are removed with the same method group as added so the panel no longer
                // calls into this terminated instance.
                this.controlChartPanel.MouseDown -= this.OnMouseDown;
                this.controlChartPanel.MouseUp -= this.OnMouseUp;

                // Disposing a ModePanel also removes it from NTBCore.ModePanelList, so
                // NTBCopy.RefreshPanels stops switching it.
                this.ChartControl.ChartPanel.Controls.Remove(modePanel);
                modePanel.Dispose();
                this.ChartControl.ChartPanel.Controls.Remove(sizePanel);
                sizePanel.Dispose();
                this.ChartControl.ChartPanel.Controls.Remove(textPanel);
                textPanel.Dispose();

                // Drops this chart from the registry and, if this handle is a master, frees the
                // instrument's master slot and stored price so another chart can take over on its
                // next tick.
                NTBCore.UnRegister(inst, handle);
                // Removes every stored order of this instrument from the shared list, so other
                // charts on the same instrument lose them too.
                NTBCore.RemoveInstrumentOrders(inst);

                // Stopped before disposal so a pending Elapsed does not write to the already
                // disposed text panel.
                textPanelTimer.Stop();
                textPanelTimer.Dispose();

                base.OnTermination();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
                return;
            }
        }

        /// <summary>
        /// Abstract method defined in the base class.  The method is called directly after OnRender.
        /// </summary>
        /// <param name="g">The Graphics object used to draw</param>
        /// <param name="bounds">The drawing bounds of the panel</param>
        /// <param name="min">The lowest value rendered on the screen currently</param>
        /// <param name="max">The highest value rendered on the screen currently</param>
        public override void Plot(Graphics g, Rectangle bounds, double min, double max)
        {
            // These cached values are read later by the mouse handlers and by NTBCore.PickOrder
            // through LevelToY, which is why they are saved rather than used only here.
            this.minPrice = min;
            this.maxPrice = max;
            this.plotBounds = bounds;
            this.plotGraphics = g;
            // Orders and feedback come from the shared NTBCore lists and are filtered to this
            // chart's instrument inside PlotOrderList.
            PlotOrderList(g, NTBCore.GetOrderList, NTBCore.GetFeedbackList, inst);
        }

        protected override void OnBarUpdate()
        {
            // Historical bars only move lastPrice, so orders placed now cannot fire on bars loaded
            // from history.
            if (!Historical)
            {
                newPrice = Close[0];
                // Runs every live tick so that after the old master unregisters the first chart to
                // tick again claims the master slot.
                NTBCore.MasterListMaintain(inst, handle);
                if (NTBCore.IsInstrumentMaster(inst, handle))
                {
                    textPanel.IsMaster = true;
                    // The stored price is what InstantFeedback lines and Feedback adjusted levels
                    // are drawn against on every chart of the instrument.
                    NTBCore.SetInstrumentPrice(inst, newPrice);
                    // with no bar before it, the first tick has no level to cross from
                    if (lastPrice != 0)
                        NTBCore.Executor(inst, newPrice, lastPrice);
                }
            }
            // Updated on every call, historical or live, so the first live tick already has the
            // last historical close as its lower or upper crossing bound.
            lastPrice = Close[0];
        }

        /// <summary>
        /// Kezdő pont a felmenő vonalnak rögzítés
        /// vagy üzemmód módosítása.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // ModifierKeys must equal the configured key exactly; with Shift configured, Shift
            // plus Control does not match.
            if (Control.ModifierKeys == NTBCore.ControlKey)
            {
                if (e.Button == MouseButtons.Left)
                {
                    // Clicks right of CanvasRight fall on the price axis and are ignored for order
                    // entry.
                    if (e.X < ChartControl.CanvasRight)
                    {
                        // An instrument without settings has no symbol or channel to send to, so
                        // the settings form is opened for it as a new entry instead.
                        if (!NTBCore.IsInstrumentListed(inst))
                        {
                            OpenFormOnInstrument(inst, true);
                        }
                        else
                        {
                            //  Beállítjuk a kiválasztott ordertype-nak megfelelő ordert
                            //  a NTBCore regisztrációs listájában 
                            double level = YToLevel(e.Y);
                            // YToLevel rounds to tick size, so this comparison is exact: a click
                            // on the last close fires a market order instead of storing a level.
                            if (level == Close[0])
                            {
                                // Ha a kattintás szintje a piac, akkor végrehajtjuk
                                NTBCore.Executor(inst, modePanel.Pressed, sizePanel.Pressed);
                            }
                            else
                            {
                                // With no mode button active the order mode is "", which
                                // TryRegOrder treats as a request to delete the order at that
                                // level.
                                OrderObj order = new OrderObj(level, modePanel.Pressed, sizePanel.Pressed);
                                NTBCore.TryRegOrder(inst, order);
                            }
                        }
                    }
                }
            }

            // The pick button is middle when MouseMiddle is set, otherwise left; with left
            // configured, a modifier-left click both registers an order and may pick one.
            if ((e.Button == MouseButtons.Middle && NTBCore.MouseMiddle)
            || (e.Button == MouseButtons.Left && !NTBCore.MouseMiddle))
            {
                double clickedLevelBottom;
                double clickedLevelTop;
                // The band is in pixels, not price: a click at y = 200 with threshold 10 picks an
                // order drawn between y = 190 and y = 210.
                clickedLevelBottom = e.Y - NTBCore.ModifyTreshold;
                clickedLevelTop = e.Y + NTBCore.ModifyTreshold;
                // PickOrder marks the first order found in the band and keeps it in
                // NTBCore.pickedOrder for the following mouse up.
                wasClicked = NTBCore.PickOrder(inst, clickedLevelBottom, clickedLevelTop, this);
            }
        }

        /// <summary>
        /// Végpont a felmenő vonalnak, rögzítés.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            // Moving or merging only happens when the matching mouse down picked an order;
            // PlaceOrder needs the picked order set by PickOrder.
            if (wasClicked)
            {
                if ((e.Button == MouseButtons.Middle && NTBCore.MouseMiddle)
                || (e.Button == MouseButtons.Left && !NTBCore.MouseMiddle))
                {
                    // The release point is converted to a tick-rounded level, so dropping within
                    // the same tick as the original level only unpicks the order.
                    NTBCore.PlaceOrder(inst, YToLevel(e.Y));
                }
            }
        }

        public override string ToString()
        {
            return "Nt7BridgeHead v" + NTBSecurity.Version.ToString();
        }

        /// <summary>
        /// Átfordító az árviszonyok és pixelviszonyok között.
        /// </summary>
        /// <param name="price"></param>
        /// <returns></returns>
        public int LevelToY(double price)
        {
            // Linear map from price to pixel row: maxPrice lands on CanvasTop and lower prices go
            // down. With max 110, min 100, height 200 and CanvasTop 0, price 105 gives (5 / 10) ×
            // 200 = 100; the cast drops the fraction.
            return (int)((maxPrice - price) / ChartControl.MaxMinusMin(maxPrice, minPrice) * plotBounds.Height + ChartControl.CanvasTop);
        }

        public double YToLevel(int y)
        {
            // Inverse map measured from the bottom of plotBounds, where minPrice sits. With bounds
            // Y 0, height 200, range 10 and min 100, y = 50 gives 150 × 10 / 200 + 100 = 107.5.
            double price = ((plotBounds.Y + plotBounds.Height) - y) * ChartControl.MaxMinusMin(maxPrice, minPrice) /
                           (plotBounds.Height) + minPrice;

            // Rounding to tick size lets levels be compared with == against Close[0] and against
            // stored order levels in TryRegOrder and PlaceOrder.
            price = Instrument.MasterInstrument.Round2TickSize(price);

            return price;
        }

        /// <summary>
        /// Called through NTBCore.RefreshSizes when the stop value changes; rebuilding all three
        /// panels resets their positions, the selected size and the active mode button.
        /// </summary>
        public void RecreateSizePanel()
        {
            controlChartPanel.Controls.Remove(sizePanel);
            controlChartPanel.Controls.Remove(textPanel);
            controlChartPanel.Controls.Remove(modePanel);
            // Disposing the old ModePanel takes it out of ModePanelList, and Create on the new one
            // adds the replacement.
            sizePanel.Dispose();
            textPanel.Dispose();
            modePanel.Dispose();
            sizePanel = new SizePanel();
            textPanel = new TextPanel();
            modePanel = new ModePanel(inst, sizePanel);
            modePanel.Create(this.ChartControl.ChartPanel);
            int textPanelLeft = sizePanel.Create(this.ChartControl.ChartPanel, inst);
            textPanel.Create(this.ChartControl.ChartPanel, textPanelLeft);
        }

        internal void OpenFormOnInstrument(string instrument, bool newInst)
        {
            // The form is shown only when it reports that it is not already open.
            SettingsForm settingsForm = new SettingsForm(instrument, newInst);
            if (!settingsForm.IsShown)
                settingsForm.Show();
        }

        #region Draw
        public void PlotOrderList(Graphics graph, OList orders, List<Feedback> fblist, string instrument)
        {
            try
            {
                // Only pairs keyed by this chart's instrument are drawn; the shared list holds
                // orders of all instruments.
                List<KeyValuePair<string, OrderObj>> useOrders = orders.FindAllInstument(instrument);
                int price;

                foreach (KeyValuePair<string, OrderObj> pair in useOrders)
                {
                    OrderObj ord = pair.Value;
                    // Modes longer than one character get longer dashes, so a mixed mode like
                    // "CBUY" and a plain "BUY" both use 20-pixel dashes, a bare "C" uses 10.
                    int dashSize = 10;
                    if (ord.Mode.Length > 1)
                        dashSize = 20;
                    // Starts as the empty color and is only replaced when a mode character matches
                    // a case below; unmatched characters keep the previous color.
                    Color color = new Color();

                    // Draws one dashed line per character of the mode, each shifted by dashSize ×
                    // i, so characters with different colors alternate along the line. For
                    // "CSELL", 'C' draws buy-colored dashes at offset 0 and 'S' sell-colored
                    // dashes at offset 20; the rest repeat sell color.
                    for (int i = 0; i < ord.Mode.Length; i++)
                    {
                        switch (ord.Mode[i] + "")
                        {
                            case "C":
                                color = NTBCore.ColorList["BUY_COLOR"];
                                break;
                            case "F":
                                color = NTBCore.ColorList["BUY_COLOR"];
                                break;
                            case "S":
                                color = NTBCore.ColorList["SELL_COLOR"];
                                break;
                            case "B":
                                color = NTBCore.ColorList["BUY_COLOR"];
                                break;
                        }

                        Pen pen = new Pen(color, 1);
                        pen.DashStyle = DashStyle.Dash;
                        float[] pattern = new float[2];
                        pattern[0] = dashSize;
                        pattern[1] = dashSize;

                        pen.DashPattern = pattern;
                        pen.DashOffset = dashSize * i;
                        price = LevelToY(ord.Level);

                        // Lines run from the right edge of the plot 300 pixels to the left at the
                        // order's pixel row.
                        graph.DrawLine(pen, plotBounds.Right, price,
                                        plotBounds.Right - 300, price);
                        // The label is drawn once per order, on the first character pass.
                        if (i == 0)
                        {
                            // Any mode containing "F" is labelled in sell color, but one
                            // containing "C" switches to buy color because that test comes second.
                            if (ord.Mode.Contains("F"))
                            {
                                color = NTBCore.ColorList["SELL_COLOR"];
                            }
                            if (ord.Mode.Contains("C"))
                            {
                                color = NTBCore.ColorList["BUY_COLOR"];
                            }

                            // Text sits 340 pixels left of the right edge and 6 pixels above the
                            // line so it starts just past the line's left end.
                            graph.DrawString(ord.Size + " size, " + ord.Mode,
                            new Font("Tahoma", 8), new SolidBrush(color),
                            plotBounds.Right - 340, price - 6);
                        }
                        // A picked order gets a color brightened by 1.8 per channel, capped at
                        // 255: DimGray (105,105,105) becomes (189,189,189), pure red stays
                        // unchanged.
                        if (ord.Picked)
                        {
                            color = Color.FromArgb((int)Math.Min(color.R * 1.8, 255),
                                                    (int)Math.Min(color.G * 1.8, 255),
                                                    (int)Math.Min(color.B * 1.8, 255));
                            // Three 4×4 squares at the right edge and 150 and 300 pixels to its
                            // left mark the picked line; they are redrawn on each character pass.
                            for (int j = 0; j < 3; j++)
                            {
                                graph.FillRectangle(new SolidBrush(color),
                                        plotBounds.Right - j * 150 - 4,
                                        price - 2,
                                        4, 4);
                            }
                        }
                    }
                }

                if (this.showMarks)
                {
                    // FeedbackListLock is true while ReceiveInfo rebuilds the list, so a repaint
                    // during that time skips the marks instead of waiting.
                    if (!NTBCore.FeedbackListLock)
                    {
                        // Locks the same list object ReceiveInfo locks while clearing and
                        // refilling it.
                        lock (fblist)
                        foreach (Feedback fb in fblist)
                        {
                            double adjustedLevel = fb.AdjustedLevel;
                            // Adjusted levels come from the instrument's stored price, which
                            // GetInstrumentPrice returns as -1 for an instrument with no master,
                            // so such records are not drawn.
                            if (adjustedLevel > 0)
                            {
                                if (fb.Instrument == instrument)
                                {
                                    Color color = fb.Color;
                                    Pen pen = new Pen(color, 1);
                                    pen.DashStyle = DashStyle.Dot;
                                    int y = LevelToY(adjustedLevel);
                                    // Feedback marks are dotted and 500 pixels long, longer than
                                    // order lines, with the label 525 pixels left and 12 above.
                                    graph.DrawLine(pen, plotBounds.Right, y,
                                                    plotBounds.Right - 500, y);
                                    graph.DrawString(fb.Size.ToString() + " size, "
                                    + fb.Mode + ", "
                                    + "PL: " + fb.Pl.ToString(),
                                    new Font("Tahoma", 8), new SolidBrush(color),
                                    plotBounds.Right - 525, y - 12);
                                }
                            }
                            else
                            {
                                Print("Closed");
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // One failing order or mark ends the drawing for this repaint; the error goes to
                // the output window.
                Print("Error: " + e.Message);
            }
        }

        public void PlotInstantFeedback(InstantFeedback fb)
        {
            // Called from SendMessage's worker thread through InstantFeedback.Plot; BeginInvoke
            // re-enters this method on the panel's UI thread and the worker returns at once.
            if (controlChartPanel.InvokeRequired)
            {
                controlChartPanel.BeginInvoke(new Action<InstantFeedback>(PlotInstantFeedback), fb);
                return;
            }
            textPanel.Color = fb.Color;
            textPanel.Text = fb.Text;
            if (showMarks)
            {
                // The line is drawn at the instrument's last price set by its master chart, from
                // up to five bars back to the current bar.
                Double price = NTBCore.GetInstrumentPrice(fb.Instrument);
                // The tag is InstantFeedback.Counter, the shared count of feedback objects created
                // so far; a draw with an existing tag replaces that drawing.
                DrawLine(Convert.ToString(fb.Counter), true, Math.Min(Bars.Count, 5), price, 0, price, fb.Color, DashStyle.Solid, 2);
            }
            // Restarting the one-shot timer clears this message NTBCore.timer milliseconds later.
            textPanelTimer.Start();
        }
        #endregion

        /// <summary>
        /// Draggable strip with BUY, SELL and C mode toggles, a close-all button shown only in C
        /// mode, a cancel-all button and an autocopy status label. Its pressed mode tells
        /// OnMouseDown which order type to store, and it can also fire market orders directly.
        /// </summary>
        public class ModePanel : FlowLayoutPanel
        {
            internal Button closeAllButton;
            private Button cancelAllButton;

            private string thisinstrument;
            private SizePanel sizePanel;
            internal Label statusLabel;
            private Point dragStart;
            private bool dragging;

            /// <summary>
            /// Name of the active mode button, or "" when none is active; Pressed exposes it.
            /// </summary>
            string pressedMode = "";
            string pressedMode2 = "";

            /// <summary>
            /// The three mode buttons, used to turn the others off when one is activated and to
            /// hide them in autocopy mode.
            /// </summary>
            public List<CustomButton> buttonList = new List<CustomButton>();

            /// <summary>
            /// Leaves the size panel unset; the indicator creates panels through the two-argument
            /// constructor.
            /// </summary>
            public ModePanel(string i)
            {
                thisinstrument = i;
            }

            public ModePanel(string i, SizePanel s)
            {
                thisinstrument = i;
                sizePanel = s;
            }

            public string Pressed
            {
                get
                {
                    return pressedMode;
                }
            }

            /// <summary>
            /// Only deletes this instrument's stored orders locally; nothing is sent.
            /// </summary>
            private void CancelAll(Object sender, EventArgs e)
            {
                NTBCore.CancelAll(thisinstrument);
            }

            /// <summary>
            /// Deletes stored orders and also sends a "RESET" command with size 1.
            /// </summary>
            private void CloseAll(Object sender, EventArgs e)
            {
                NTBCore.CloseAll(thisinstrument);
            }

            /// <summary>
            /// Wired to MouseDown of each mode button, so e.Clicks counts presses and a
            /// double-click arrives as a second call with Clicks == 2.
            /// </summary>
            private void OnMouseClick(object sender, MouseEventArgs e)
            {
                CustomButton sw = sender as CustomButton;
                // In market modes 0 and 1 a press with the modifier key only executes and leaves
                // the selection as it was; otherwise, and in mode 2 and above, every press toggles
                // the button.
                if (NTBCore.MarketMode >= 2 || ModifierKeys != NTBCore.ControlKey)
                {
                    // Pressing the active button turns all modes off; clicks on the chart then
                    // delete orders instead of adding them.
                    if (sw.Active)
                    {
                        sw.Active = false;
                        sw.BackColor = NTBCore.ColorList["POSITION_COLOR"];
                        pressedMode2 = "";
                        pressedMode = "";
                        closeAllButton.Hide();
                    }
                    else
                    {
                        // Activating a button makes it the only active one and colors it by mode.
                        pressedMode = sw.Name;
                        sw.Active = true;
                        foreach (CustomButton button in buttonList)
                        {
                            if (button != sw)
                            {
                                button.BackColor = NTBCore.ColorList["POSITION_COLOR"];
                                button.Active = false;
                            }
                        }
                        switch (sw.Name)
                        {
                            case "BUY":
                                sw.BackColor = NTBCore.ColorList["BUY_COLOR"];
                                closeAllButton.Hide();
                                break;
                            case "SELL":
                                sw.BackColor = NTBCore.ColorList["SELL_COLOR"];
                                closeAllButton.Hide();
                                break;
                            default:
                                sw.BackColor = NTBCore.ColorList["WHITE_COLOR"];
                                // Only the C mode shows the close-all button.
                                closeAllButton.Show();
                                break;
                        }
                    }
                }

                // Mode 0 fires on a modifier double-click, mode 1 on a modifier single click, mode
                // 2 on a plain left double-click. In mode 2 the first press of a double-click
                // activates the button and the second deactivates it before firing, so it ends up
                // off.
                bool execute = false;
                switch (NTBCore.MarketMode)
                {
                    case 0:
                        if (e.Clicks == 2)
                        {
                            if (ModifierKeys == NTBCore.ControlKey && e.Button == MouseButtons.Left)
                                execute = true;
                        }
                        break;
                    case 1:
                        if (e.Clicks == 1)
                        {
                            if (ModifierKeys == NTBCore.ControlKey)
                            {
                                if (e.Button == MouseButtons.Left)
                                    execute = true;
                            }
                        }
                        break;
                    case 2:
                        if (e.Clicks == 2)
                        {
                            if (e.Button == MouseButtons.Left)
                                execute = true;
                        }
                        break;
                    default:
                        execute = false;
                        break;
                }
                if (execute)
                {
                    // Sends the clicked button's name, not the stored pressed mode, with the size
                    // currently chosen in the size panel.
                    NTBCore.Executor(thisinstrument, sw.Name, sizePanel.Pressed);
                }
            }

            private void OnMouseDown(object sender, MouseEventArgs e)
            {
                dragging = true;
                // Press point in panel coordinates; since the panel moves with the mouse, the same
                // point stays under the cursor during the drag.
                dragStart = new Point(e.X, e.Y);
            }

            private void OnMouseUp(object sender, MouseEventArgs e)
            {
                dragging = false;
            }

            private void OnMouseMove(object sender, MouseEventArgs e)
            {
                if (dragging)
                {
                    // Moves the panel by how far the cursor has moved from the press point inside
                    // it.
                    Location = new Point(this.Location.X + (e.X - this.dragStart.X),
                                                    this.Location.Y + (e.Y - this.dragStart.Y));
                }
            }

            /// <summary>
            /// Places the strip 15 pixels from the top and 100 pixels plus its width from the right
            /// edge, anchored top-right so it follows the panel when resized.
            /// </summary>
            public int Create(Panel panel)
            {
                Height = 25;
                Width = 160;
                Anchor = AnchorStyles.Top | AnchorStyles.Right;
                Top = 15;
                Left = panel.Width - Width - 100;
                Cursor = Cursors.Hand;
                MouseDown += new MouseEventHandler(this.OnMouseDown);
                MouseUp += new MouseEventHandler(this.OnMouseUp);
                MouseMove += new MouseEventHandler(this.OnMouseMove);
                SuspendLayout();
                CustomButton cb = null;

                // Each button's Name equals its text, and that name is the mode string stored in
                // orders and sent in commands.
                foreach (string s in new string[] { "BUY", "SELL", "C" })
                {
                    cb = new CustomButton();
                    cb.Text = s;
                    cb.Name = s;
                    cb.MouseDown += new MouseEventHandler(this.OnMouseClick);
                    Controls.Add(cb);
                    buttonList.Add(cb);
                }

                // Hidden until C mode is selected; Switch hides it again in autocopy mode.
                closeAllButton = new Button();
                closeAllButton.Text = "";
                closeAllButton.Font = new Font("Tahoma", 7);
                closeAllButton.Width = 12;
                closeAllButton.Height = 12;
                closeAllButton.Margin = new Padding(1, 4, 3, 3);
                closeAllButton.BackColor = NTBCore.ColorList["MARKET_COLOR"];
                closeAllButton.FlatStyle = FlatStyle.Popup;
                closeAllButton.Click += new EventHandler(this.CloseAll);
                closeAllButton.Hide();
                Controls.Add(closeAllButton);

                cancelAllButton = new Button();
                cancelAllButton.Text = "*";
                cancelAllButton.Font = new Font("Tahoma", 7);
                cancelAllButton.Width = 15;
                cancelAllButton.Height = 15;
                cancelAllButton.Margin = new Padding(6, 3, 0, 0);
                cancelAllButton.BackColor = NTBCore.ColorList["POSITION_COLOR"];
                cancelAllButton.FlatStyle = FlatStyle.Popup;
                cancelAllButton.Click += new EventHandler(this.CancelAll);
                Controls.Add(cancelAllButton);

                statusLabel = new Label();
                statusLabel.Text = "[No copy mode actived]";
                statusLabel.Font = new Font("Tahoma", 8);
                statusLabel.Height = 18;
                statusLabel.Width = 140;
                // Background is the chart background shifted by 10 per channel so the label stands
                // out slightly.
                statusLabel.BackColor = NTBCore.MakeColorDifference(panel.BackColor, 10);
                statusLabel.ForeColor = NTBCore.ColorList["NEUTRAL_COLOR"];
                statusLabel.TextAlign = ContentAlignment.MiddleLeft;
                Controls.Add(statusLabel);

                ResumeLayout();
                // Registering in ModePanelList lets NTBCopy switch all panels between manual and
                // autocopy display.
                panel.Controls.Add(this);
                NTBCore.ModePanelList.Add(this);
                return Width;
            }

            /// <summary>
            /// Only removed on explicit disposal, so the shared list does not keep references to
            /// disposed panels.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                if (disposing)
                    NTBCore.ModePanelList.Remove(this);
                base.Dispose(disposing);
            }

            /// <summary>
            /// Autocopy hides the manual buttons and shows the account label text; turning it off
            /// shows the buttons and hides the label but leaves the close-all button hidden until C
            /// is chosen again.
            /// </summary>
            public void Switch(bool isautocopy, string text)
            {
                if (isautocopy)
                {
                    if (closeAllButton.Visible)
                        closeAllButton.Visible = false;
                }
                cancelAllButton.Visible = !isautocopy;
                foreach (Button b in buttonList)
                {
                    b.Visible = !isautocopy;
                }
                statusLabel.Visible = isautocopy;
                statusLabel.Text = text;
            }
        }

        /// <summary>
        /// Draggable row of radio buttons, one per configured size of the instrument, plus an
        /// optional stop spinner; Pressed supplies the size for new orders and market orders.
        /// </summary>
        public class SizePanel : FlowLayoutPanel
        {
            /// <summary>
            /// Egy FlowLayoutPanel-ből származik, ami annyit tesz, hogy vízszintesen rakosgatja
            /// az objektumokat.
            /// </summary>

            double pressedSize;
            /// <summary>
            /// The list returned by GetInstrumentSizes: the instrument's own size list when it has
            /// settings, otherwise a new list holding a single 0.
            /// </summary>
            List<double> showedSizes;
            /// <summary>
            /// Integer part of the last value chosen in the stop spinner; zero until the spinner
            /// changes.
            /// </summary>
            int setStopLoss;
            private Point dragStart;
            private bool dragging;
            private string panelInstrument = "";

            public SizePanel()
            {
            }

            public double Pressed
            {
                get
                {
                    return pressedSize;
                }
            }

            public List<double> ShowedSizes
            {
                get
                {
                    return showedSizes;
                }
            }

            public int SetStopLoss
            {
                get { return setStopLoss; }
            }

            /// <summary>
            /// Only recolors the button; the selected size itself is taken in the Click handler
            /// added in Create.
            /// </summary>
            private void SizeCheckedChanged(Object sender, EventArgs e)
            {
                RadioButton currentButton = sender as RadioButton;

                if (currentButton.Checked)
                {
                    currentButton.BackColor = NTBCore.ColorList["NEUTRAL_COLOR"];
                }
                else
                {
                    currentButton.BackColor = NTBCore.ColorList["POSITION_COLOR"];
                }
            }

            private void OnMouseDown(object sender, MouseEventArgs e)
            {
                dragging = true;
                dragStart = new Point(e.X, e.Y);
            }

            private void OnMouseUp(object sender, MouseEventArgs e)
            {
                dragging = false;
            }

            private void OnMouseMove(object sender, MouseEventArgs e)
            {
                if (dragging)
                {
                    Location = new Point(this.Location.X + (e.X - this.dragStart.X),
                                                    this.Location.Y + (e.Y - this.dragStart.Y));
                }
            }

            private void StopChanged(object sender, EventArgs e)
            {
                // The cast keeps the integer part for SetStopLoss, while the instrument's Stop
                // string gets the full decimal and is sent unchanged by PrepareMessage.
                setStopLoss = (int)(sender as NumericUpDown).Value;
                InstrumentObj o = NTBCore.GetInstrumentData(panelInstrument);
                if (o != null)
                {
                    o.Stop = (sender as NumericUpDown).Value.ToString();
                }
                // Rebuilds the panels of every registered chart so all of them show the new stop;
                // the value is not written to the config file here.
                NTBCore.RefreshSizes();
            }

            public int Create(Panel panel, string instrument)
            {
                panelInstrument = instrument;
                // A size list is needed before sizing the panel, and GetInstrumentSizes guarantees
                // at least one entry.
                showedSizes = NTBCore.GetInstrumentSizes(instrument);
                Height = 20;
                // Each size takes 40 pixels plus 20 for padding: three sizes give 140 pixels,
                // placed 260 pixels plus that width from the right edge.
                Width = showedSizes.Count * 40 + 20;
                Anchor = AnchorStyles.Top | AnchorStyles.Right;
                Top = 15;
                Left = panel.Width - Width - 260;
                Cursor = Cursors.Hand;
                MouseDown += new MouseEventHandler(this.OnMouseDown);
                MouseUp += new MouseEventHandler(this.OnMouseUp);
                MouseMove += new MouseEventHandler(this.OnMouseMove);
                SuspendLayout();
                CustomRadioButton crb = null;
                for (int i = 0; i < showedSizes.Count; i++)
                {
                    crb = new CustomRadioButton();

                    crb.Text = Convert.ToString(showedSizes[i]);
                    // The first size is preselected so Pressed holds a valid size as soon as the
                    // panel exists.
                    if (i == 0)
                    {
                        crb.Checked = true;
                        pressedSize = showedSizes[i];
                        crb.BackColor = NTBCore.ColorList["NEUTRAL_COLOR"];
                    }

                    crb.CheckedChanged += new System.EventHandler(this.SizeCheckedChanged);

                    // The size is copied into a local because the loop variable i is shared by all
                    // iterations, and each Click lambda must capture its own size.
                    double l = showedSizes[i];
                    crb.Click += (object a, EventArgs e) =>
                        {
                            pressedSize = l;
                        };
                    Controls.Add(crb);
                }
                // The stop spinner only appears when changeable stops are on and the instrument
                // has settings to store the value in.
                if (NTBCore.UseChangeableStops)
                {
                    InstrumentObj o = NTBCore.GetInstrumentData(instrument);
                    if (o != null)
                    {
                        NumericUpDown numericUpdown2 = new NumericUpDown();

                        numericUpdown2.BorderStyle = BorderStyle.None;
                        // FlowLayoutPanel positions its children itself, so this location does not
                        // decide where the spinner appears.
                        numericUpdown2.Location = new Point(388, 311);
                        numericUpdown2.Size = new Size(51, 16);
                        numericUpdown2.UpDownAlign = LeftRightAlignment.Right;
                        numericUpdown2.Maximum = 1000000;
                        numericUpdown2.Minimum = 0;
                        // StringToDouble turns an unreadable stop into 0; a stored stop outside 0
                        // to 1,000,000 makes this assignment throw.
                        numericUpdown2.Value = (decimal)NTBCore.StringToDouble(o.Stop);
                        // The panel grows by the spinner's width and moves left by the same amount
                        // so its right edge stays put.
                        Width += numericUpdown2.Width;
                        Left -= numericUpdown2.Width;
                        // ValueChanged is hooked after the initial value is set, so loading the
                        // value does not call StopChanged and rebuild all panels.
                        numericUpdown2.ValueChanged += new EventHandler(this.StopChanged);
                        Controls.Add(numericUpdown2);
                    }
                }
                ResumeLayout();
                panel.Controls.Add(this);

                // Returned so the text panel can be placed to the left of this panel.
                return Left;
            }
        }

        /// <summary>
        /// Draggable panel showing the last sent command on a colored background plus an optional
        /// master marker; the timer in OnStartUp restores it.
        /// </summary>
        public class TextPanel : FlowLayoutPanel
        {
            public TextPanel()
            {
                // Labels are created in the constructor so IsMaster, Text and Color can be used
                // before Create adds them.
                masterLabel = new Label();
                levelText = new Label();
            }

            private Label masterLabel;
            private Label levelText;
            private Point dragStart;
            private bool dragging;
            /// <summary>
            /// Background restored by the indicator's timer after a message has been shown.
            /// </summary>
            private Color originalColor;

            public Color OrigColor
            {
                get { return originalColor; }
                set { originalColor = value; }
            }

            /// <summary>
            /// Shows "M" only when set true while NTBCore.Debug is on; any other case blanks the
            /// marker.
            /// </summary>
            public bool IsMaster
            {
                set
                {
                    if (value)
                    {
                        if (NTBCore.Debug)
                        {
                            masterLabel.Text = "M";
                            return;
                        }
                    }
                    masterLabel.Text = "";
                }
            }

            public string Text
            {
                get
                {
                    return levelText.Text;
                }
                set
                {
                    levelText.Text = value;
                }
            }

            /// <summary>
            /// This color is the message label's background; because its text color equals
            /// OrigColor, the text is only readable while a message color is set.
            /// </summary>
            public Color Color
            {
                get
                {
                    return levelText.BackColor;
                }
                set
                {
                    levelText.BackColor = value;
                }
            }

            private void OnMouseDown(object sender, MouseEventArgs e)
            {
                dragging = true;
                dragStart = new Point(e.X, e.Y);
            }

            private void OnMouseUp(object sender, MouseEventArgs e)
            {
                dragging = false;
            }

            private void OnMouseMove(object sender, MouseEventArgs e)
            {
                if (dragging)
                {
                    Location = new Point(this.Location.X + (e.X - this.dragStart.X),
                                                    this.Location.Y + (e.Y - this.dragStart.Y));
                }
            }

            public void Create(Panel panel, int passedLeft)
            {
                MouseDown += new MouseEventHandler(this.OnMouseDown);
                MouseUp += new MouseEventHandler(this.OnMouseUp);
                MouseMove += new MouseEventHandler(this.OnMouseMove);
                // Derived from the chart background so the panel is a shade off it; the same color
                // becomes the idle message background.
                OrigColor = NTBCore.MakeColorDifference(panel.BackColor, 10);
                BackColor = OrigColor;
                Height = 18;
                Width = 160;
                Anchor = AnchorStyles.Top | AnchorStyles.Right;
                Top = 15;
                // Sits 10 pixels left of the left edge passed in from SizePanel.Create.
                Left = passedLeft - Width - 10;

                // Marker text gets a stronger 60-step shift from the background so it is visible
                // on it.
                masterLabel.ForeColor = NTBCore.MakeColorDifference(BackColor, 60);
                masterLabel.Width = 12;
                masterLabel.Font = new Font("Tahoma", 9);
                Controls.Add(masterLabel);
                levelText.Width = 130;
                levelText.Font = new Font("Tahoma", 9);
                levelText.ForeColor = OrigColor;
                levelText.TextAlign = ContentAlignment.TopCenter;

                // Double-clicking the message opens the settings form without an instrument.
                levelText.DoubleClick += new EventHandler(this.ShowSettings);
                Controls.Add(levelText);
                ResumeLayout();
                panel.Controls.Add(this);
            }

            private void ShowSettings(Object sender, EventArgs e)
            {
                SettingsForm form = new SettingsForm("", false);
                if (!form.IsShown)
                    form.Show();
            }
        }

        public class CustomRadioButton : RadioButton
        {
            public CustomRadioButton()
            {
                // Button appearance makes each size a toggle that looks like a button; AutoCheck
                // keeps only one checked in the panel.
                base.Appearance = Appearance.Button;
                Font = new Font("Tahoma", 7);
                Width = 34;
                Height = 15;
                FlatStyle = FlatStyle.Popup;
                BackColor = NTBCore.ColorList["POSITION_COLOR"];
                AutoCheck = true;
            }
        }

        /// <summary>
        /// Mode toggle button whose Active flag ModePanel uses to track the single selected mode.
        /// </summary>
        public class CustomButton : Button
        {
            private bool active;

            public CustomButton()
            {
                Font = new Font("Tahoma", 7);
                Width = 34;
                Height = 15;

                FlatStyle = FlatStyle.Flat;
                FlatAppearance.BorderSize = 0;
                TextAlign = ContentAlignment.MiddleLeft;
                BackColor = NTBCore.ColorList["POSITION_COLOR"];
                Active = false;
                // Turns on click and double-click handling for the double-press checks in
                // ModePanel.OnMouseClick.
                SetStyle(ControlStyles.StandardClick | ControlStyles.StandardDoubleClick, true);
            }

            public bool Active
            {
                get { return active; }
                set { active = value; }
            }
        }

        /// <summary>
        /// Autocopy mode: when enabled and an account is selected, every position update of that
        /// account is sent as an "SX" command for the instrument, and all mode panels show the
        /// account instead of the manual buttons. All state is static and shared by every chart.
        /// </summary>
        public static class NTBCopy
        {
            /// <summary>
            /// Index into Globals.Accounts of the account being copied, -1 for none; the settings
            /// combo shows it one position further down.
            /// </summary>
            static int currentId = -1;
            /// <summary>
            /// Account index loaded from the config file; applied when the connection comes up.
            /// </summary>
            static int savedId = -1;
            static Account autoCopyAccount = null;

            static bool isConnected = false;
            /// <summary>
            /// Whether the connection status handler is attached, so it is attached once however
            /// many indicators start.
            /// </summary>
            static bool thisDone = false;
            static bool enabled = false;
            /// <summary>
            /// Cleared while LoadCopyVars sets the checkbox so the warning in onEnablecopyChanged
            /// is only shown for user changes.
            /// </summary>
            static bool startupdone = true;
            /// <summary>
            /// True shows the manual buttons on all mode panels, false shows the autocopy label.
            /// </summary>
            private static bool labelRefresh = true;

            public static int CurrentId
            {
                get { return currentId; }
                set { currentId = value; }
            }

            public static int SavedId
            {
                get { return savedId; }
                set { savedId = value; }
            }

            public static bool Enabled
            {
                get { return enabled; }
                set { enabled = value; }
            }

            public static bool IsConnected
            {
                get { return isConnected; }
                set { isConnected = value; }
            }

            public static void onStartUp()
            {
                // Only the first indicator to start attaches the handler.
                if (!thisDone)
                {
                    Globals.Connections.ConnectionStatus += new ConnectionStatusEventHandler(ConnectionStatusUpdate);
                    thisDone = true;
                    if (NTBCore.Debug)
                        Trace.WriteLine("ConnectionStatusadded");
                }

                // When already connected, brings the panels in line with the current autocopy
                // state at once.
                if (isConnected)
                {
                    SetNt7Accounts();
                }
            }

            public static void onTermination()
            {
                // A new delegate for the same static method compares equal to the attached one, so
                // this removes the earlier subscription.
                Globals.Connections.ConnectionStatus -= new ConnectionStatusEventHandler(ConnectionStatusUpdate);
                thisDone = false;
            }

            private static void ConnectionStatusUpdate(object sender, ConnectionStatusEventArgs e)
            {
                if (e.Status == ConnectionStatus.Connected)
                {
                    isConnected = true;
                    // Reapplies the saved account on each connect, which also clears the order
                    // list and rebinds the position handler.
                    onAccountSelection(savedId);
                    if (NTBCore.Debug)
                        Trace.WriteLine("Connected");
                }
                if (e.Status == ConnectionStatus.Disconnected)
                {
                    isConnected = false;
                    if (NTBCore.Debug)
                        Trace.WriteLine("Disconnected");
                }
            }

            private static void SetNt7Accounts()
            {
                // Autocopy display needs all three: an account chosen, a live connection and
                // copying enabled.
                if ((currentId > -1) && (isConnected) && (enabled))
                {
                    labelRefresh = false;
                }
                else
                {
                    labelRefresh = true;
                }
                RefreshPanels();
            }

            public static void onAccountSelection(int selIdx)
            {
                // The index is stored even when -1, which clears the account.
                currentId = selIdx;
                autoCopyAccount = null;
                if (selIdx > -1)
                {
                    autoCopyAccount = Globals.Accounts[selIdx];
                    // Choosing an account deletes stored orders of every instrument and redraws
                    // all charts.
                    NTBCore.GetOrderList.RemoveAll();
                    NTBCore.RefreshCharts();
                    if (NTBCore.Debug)
                        Trace.WriteLine("New account: " + autoCopyAccount.Name);
                }
                // Detaches from all accounts and reattaches only to the new one, so at most one
                // account feeds OnPositionUpdate.
                ReloadEvents(autoCopyAccount);
                if ((currentId > -1) && (isConnected) && (enabled))
                {
                    labelRefresh = false;
                }
                else
                {
                    labelRefresh = true;
                }
                RefreshPanels();
            }

            public static void onEnablecopyChanged(bool isChecked, ComboBox autoCopyCombo)
            {
                // The warning is skipped while LoadCopyVars fills the form.
                if (isChecked)
                {
                    if (startupdone)
                    {
                        MessageBox.Show("Please place orders only when needed! Recommendation: use this mode only with dedicated orders (indicator usage).");
                    }
                }
                if (isChecked)
                {
                    // The account combo is only enabled with a live connection, but copying is
                    // marked enabled either way.
                    if (IsConnected)
                    {
                        autoCopyCombo.Enabled = true;
                    }
                    Enabled = true;
                }
                else
                {
                    // Disabling resets the combo to its first item, the no-account placeholder,
                    // when accounts are listed.
                    if (autoCopyCombo.Items.Count > 1)
                        autoCopyCombo.SelectedIndex = 0;
                    autoCopyCombo.Enabled = false;
                    Enabled = false;
                }
            }

            private static void OnPositionUpdate(object sender, PositionUpdateEventArgs e)
            {
                // An update whose quantity differs from the resulting position quantity is
                // skipped.
                if (e.Quantity != e.Position.Quantity)
                {
                    if (NTBCore.Debug)
                        System.Diagnostics.Trace.WriteLine("This only happens when a single position update contains more than one trade");
                    return;
                }
                InstrumentObj o;
                double size;
                int multiplier;
                List<double> sizes;
                String instrument = e.Instrument.FullName;
                o = NTBCore.GetInstrumentData(instrument);
                // Positions in instruments without settings are ignored, since there is no symbol
                // or channel to send to.
                if (o == null)
                    return;
                multiplier = 1;
                if (e.MarketPosition == MarketPosition.Short)
                {
                    multiplier = -1;
                }
                sizes = o.SizeList;
                if (sizes.Count > 0)
                {
                    // Size is position quantity times the first configured size, negated for
                    // short: a short of 2 with sizes [0.5, 1] gives -1, sent as
                    // "SYM;SX;D;-1;stop;slippage" because two-letter modes get no suffix.
                    size = e.Position.Quantity * sizes[0];
                    String s = NTBCore.PrepareMessage(o.Symbol, "SX", size * multiplier, o.Stop, o.Slippage);
                    if (NTBCore.Debug)
                        Trace.WriteLine("Sended " + s);
                    // Size 0 and mode "SX" make the text panel show the cancel message in the
                    // neutral color.
                    InstantFeedback fb = new InstantFeedback(instrument, "SX", 0);

                    NTBCore.Send(s, o.Channel, fb);
                    return;
                }
                if (NTBCore.Debug)
                    Trace.WriteLine("No size is set for the instrument");
            }

            private static void ReloadEvents(Account acc)
            {
                foreach (Account a in Globals.Accounts)
                {
                    // Removing a handler that was never attached does nothing, so every account
                    // can be cleared in one pass.
                    a.PositionUpdate -= new PositionUpdateEventHandler(OnPositionUpdate);
                }
                if (acc != null)
                {
                    acc.PositionUpdate += new PositionUpdateEventHandler(OnPositionUpdate);
                }
            }

            /// <summary>
            /// Applies labelRefresh to every registered mode panel; the autocopy text uses the
            /// selected account's name.
            /// </summary>
            internal static void RefreshPanels()
            {
                if (labelRefresh)
                {
                    foreach (ModePanel mp in NTBCore.ModePanelList)
                    {
                        mp.Switch(false, "");
                    }
                }
                else
                {
                    foreach (ModePanel mp in NTBCore.ModePanelList)
                    {
                        mp.Switch(true, autoCopyAccount.Name + "[AUTOCOPY MODE]");
                    }
                }
            }

            public static void LoadCopyVars(ComboBox autocopybox, CheckBox enablecopy)
            {
                // The flag is cleared only while the checkbox is set from Enabled, so loading does
                // not show the warning.
                startupdone = false;
                enablecopy.Checked = Enabled;
                startupdone = true;
                autocopybox.Items.Clear();
                if (isConnected)
                {
                    enablecopy.Enabled = true;
                    autocopybox.Enabled = true;

                    // The placeholder occupies index 0, so SelectedIndex = currentId + 1 maps -1
                    // to it and account 1 to index 2.
                    autocopybox.Items.Add("[No account active]");
                    foreach (Account a in Globals.Accounts)
                    {
                        autocopybox.Items.Add(a.Name);
                    }
                    autocopybox.SelectedIndex = currentId + 1;
                }
                else
                {
                    // Without a connection both controls are disabled and no accounts are listed.
                    autocopybox.Text = "[Autocopy not availble]";
                    autocopybox.Enabled = false;
                    enablecopy.Enabled = false;
                }
                // The account choice stays locked while copying is disabled.
                if (!enabled)
                    autocopybox.Enabled = false;
            }
        }

        [Serializable()]
        public static partial class NTBCore
        {
            #region Variables

            /// <summary>
            /// Binary config file under NinjaTrader's user data folder, written by VarsToFile and
            /// read by FileToVars in a fixed order.
            /// </summary>
            static string miFilePath = NinjaTrader.Cbi.Core.UserDataDir.ToString() + "templates/Indicator/Nt7BridgeHead/configFile.dat";
            /// <summary>
            /// True while the instrument list is being rebuilt from the file or form; exposed
            /// through ILBeingWritten.
            /// </summary>
            static bool iLBeingWritten = false;
            /// <summary>
            /// Milliseconds the text panel keeps a message before the timer clears it.
            /// </summary>
            public static int timer = 3000;

            /// <summary>
            /// Panel handle to chart window; it drives repaints, size panel rebuilds, feedback
            /// dispatch and keeps the listener loop alive while not empty.
            /// </summary>
            static Dictionary<IntPtr, ChartWindow> chartHandleRegistry = new Dictionary<IntPtr, ChartWindow>();
            /// <summary>
            /// Instrument to the handle of its master chart, the only chart whose ticks send
            /// crossed orders.
            /// </summary>
            static Dictionary<string, IntPtr> instrumentMaster = new Dictionary<string, IntPtr>();

            static List<ModePanel> modePanels = new List<ModePanel>();

            /// <summary>
            /// Replaced by the static constructor, either from the file or with the Shift default.
            /// </summary>
            static Keys controlKey = Keys.None;
            /// <summary>
            /// Half-height in pixels of the band around a click in which an order can be picked.
            /// </summary>
            static int modifyTreshold;
            /// <summary>
            /// 0, 1 or 2, selecting which button presses fire market orders in ModePanel; other
            /// values never fire.
            /// </summary>
            static int marketMode;
            static bool mouseMiddle;
            static bool debug = false;
            static bool useMoneyManagement = false;
            static bool useChangeableStops = false;
            static Dictionary<string, InstrumentObj> instrumentList = new Dictionary<string, InstrumentObj>();
            static OList orderList = new OList();
            /// <summary>
            /// Feedback records from the last message received; the list is cleared and refilled
            /// for each message.
            /// </summary>
            static List<Feedback> feedbackList = new List<Feedback>();
            /// <summary>
            /// Set while the feedback list is rebuilt; PlotOrderList skips marks while it is set.
            /// </summary>
            static bool feedbackListLock = false;
            public static Dictionary<string, Color> colorList = new Dictionary<string, Color>();
            static Dictionary<string, double> instrumentPriceTicks = new Dictionary<string, double>();
            static Dictionary<string, double> instrumentPrice = new Dictionary<string, double>();
            /// <summary>
            /// Order grabbed by PickOrder. The pair holds a reference to the OrderObj, so changes
            /// through it reach the list, and List.Remove finds the entry with the same instrument
            /// and the same order object.
            /// </summary>
            static KeyValuePair<string, OrderObj> pickedOrder;
            /// <summary>
            /// Whether the feedback listener thread is running.
            /// </summary>
            static bool bgDone = false;

            public static Point modePanelLocation;
            public static Point sizePanelLocation;
            public static Point textPanelLocation;

            /// <summary>
            /// Number of non-RESET commands sent in demo mode; SendMessage resets it after the
            /// notice has been shown.
            /// </summary>
            public static int dcount = 0;
            static Random rnd = new Random();
            /// <summary>
            /// Threshold of sends after which the demo notice appears; Random.Next(1, 5) yields 1
            /// to 4 and is redrawn after each notice.
            /// </summary>
            static int lottery = rnd.Next(1, 5);

            public static string hash1 = "Please Buy A License Now";
            public static string hash2 = "Ez a szál(poool) indítása gyökérből és helytelenül lett lefejlesztve! KÉrlek zárd ezt be és indítsd újra! Ne felejtsd el erre a gombra nyomni: \"Apply actual properties\"!";
            public static string hash3 = "Attention!";
            public static string hash4 = "Alert";
            #endregion

            /// <summary>
            /// Runs once on first use of NTBCore: loads the config file, or sets the defaults
            /// (Shift key, 10 pixels, middle button, market mode 0) and writes them. Then the
            /// update and license checks set NTBSecurity's demo state.
            /// </summary>
            static NTBCore()
            {
                if (File.Exists(miFilePath))
                {
                    FileToVars();
                }
                else
                {
                    InitColorList();
                    controlKey = Keys.Shift;
                    modifyTreshold = 10;
                    mouseMiddle = true;
                    marketMode = 0;
                    VarsToFile();
                }
                NTBSecurity.CheckUpdate();
                bool cl = NTBSecurity.CheckLicense();
            }

            #region Properties
            public static Dictionary<IntPtr, ChartWindow> GetHandleRegistry
            {
                get
                {
                    return chartHandleRegistry;
                }
            }

            public static Dictionary<string, IntPtr> GetMasterList
            {
                get
                {
                    return instrumentMaster;
                }
            }

            public static Dictionary<string, InstrumentObj> GetInstrumentList
            {
                get
                {
                    return instrumentList;
                }
            }

            /// <summary>
            /// Returns the live list, so callers add, remove and change orders directly.
            /// </summary>
            public static OList GetOrderList
            {
                get
                {
                    return orderList;
                }
            }

            public static List<Feedback> GetFeedbackList
            {
                get
                {
                    return feedbackList;
                }
            }

            public static Dictionary<string, Color> ColorList
            {
                get { return colorList; }
            }

            public static Keys ControlKey
            {
                get { return controlKey; }
            }

            public static bool ILBeingWritten
            {
                get { return iLBeingWritten; }
            }

            public static bool FeedbackListLock
            {
                get { return feedbackListLock; }
            }

            public static bool Debug
            {
                get { return debug; }
                set { debug = value; }
            }

            public static bool MouseMiddle
            {
                get { return mouseMiddle; }
                set { mouseMiddle = value; }
            }

            public static int ModifyTreshold
            {
                get { return modifyTreshold; }
                set { modifyTreshold = value; }
            }

            public static int MarketMode
            {
                get { return marketMode; }
                set { marketMode = value; }
            }

            public static List<ModePanel> ModePanelList
            {
                get { return modePanels; }
            }

            public static bool UseMoneyManagement
            {
                get { return useMoneyManagement; }
                set { useMoneyManagement = value; }
            }

            public static bool UseChangeableStops
            {
                get { return useChangeableStops; }
                set { useChangeableStops = value; }
            }
            #endregion Properties

            #region Misc Methods
            public static void InitColorList()
            {
                // Names and default colors are paired by index; Add throws on a repeated name, so
                // this only runs on an empty color list.
                string[] colorNames = new string[] { "POSITION_COLOR", "NEUTRAL_COLOR", "BUY_COLOR", "SELL_COLOR", "WHITE_COLOR", "MARKET_COLOR", "FBUY_COLOR", "FSELL_COLOR", "MIXED_COLOR", "PROFIT_COLOR", "LOSS_COLOR" };
                Color[] defaultColors = new Color[] { Color.DimGray, Color.Gainsboro, Color.Lime, Color.Red, Color.Yellow, Color.Orange, Color.Green, Color.Firebrick, Color.Goldenrod, Color.ForestGreen, Color.Maroon };
                for (int i = 0; i < colorNames.Length; i++)
                {
                    colorList.Add(colorNames[i], defaultColors[i]);
                }
            }

            public static bool IsInstrumentMaster(string instrument, IntPtr handle)
            {
                IntPtr foundHandle;
                // A missing instrument leaves foundHandle as IntPtr.Zero, which no real panel
                // handle equals.
                instrumentMaster.TryGetValue(instrument, out foundHandle);
                if ((foundHandle == handle))
                {
                    return true;
                }
                return false;
            }

            public static void MasterListMaintain(string instrument, IntPtr handle)
            {
                // The price entry is created alongside the master so the master's later
                // SetInstrumentPrice updates an existing key.
                if (!instrumentMaster.ContainsKey(instrument))
                {
                    instrumentMaster.Add(instrument, handle);
                    instrumentPrice.Add(instrument, 0);
                }
            }

            public static void Register(IntPtr handle, string instrument, Nt7BridgeHead indicator)
            {
                // Only the first indicator on a panel is registered; a second one on the same
                // panel is not, so feedback and rebuilds reach only the first.
                if (!chartHandleRegistry.ContainsKey(handle))
                {
                    ChartWindow cw = new ChartWindow(instrument, handle, indicator);

                    chartHandleRegistry.Add(handle, cw);
                }
            }

            public static void UnRegister(string instrument, IntPtr handle)
            {
                chartHandleRegistry.Remove(handle);
                // Checks whether this handle is master of any instrument, then frees the given
                // instrument's master slot and stored price.
                if (instrumentMaster.ContainsValue(handle))
                {
                    instrumentMaster.Remove(instrument);
                    instrumentPrice.Remove(instrument);
                }
            }

            public static ChartWindow FirstInstrumentChartWindow(string i)
            {
                // Returns the first registered chart of the instrument in dictionary order, or
                // null if none is registered.
                foreach (KeyValuePair<IntPtr, ChartWindow> pair in chartHandleRegistry)
                {
                    if (pair.Value.Instrument == i)
                        return pair.Value;
                }
                return null;
            }

            public static void RefreshSizes()
            {
                foreach (KeyValuePair<IntPtr, ChartWindow> pair in chartHandleRegistry)
                {
                    // Rebuilds all three panels on every registered chart, including the one whose
                    // stop spinner triggered the call.
                    pair.Value.Indicator.RecreateSizePanel();
                }
            }

            /// <summary>
            /// hivat az Indicator Plot() eseménye
            /// </summary>
            public static void RefreshCharts(string i)
            {
                foreach (KeyValuePair<IntPtr, ChartWindow> pair in chartHandleRegistry)
                {
                    if (pair.Value.Instrument == i)
                    {
                        // Refresh repaints synchronously and must run on the UI thread; the order
                        // and click handlers calling this already do.
                        Control c = Control.FromHandle(pair.Key);
                        c.Refresh();
                    }
                }
            }

            public static void RefreshCharts()
            {
                foreach (KeyValuePair<IntPtr, ChartWindow> pair in chartHandleRegistry)
                {
                    Control c = Control.FromHandle(pair.Key);
                    // BeginInvoke lets this overload be called from the feedback listener and
                    // account events off the UI thread.
                    c.BeginInvoke(new MethodInvoker(c.Refresh));
                }
            }
            #endregion

            #region Order Methods

            public static void TryRegOrder(string instrument, OrderObj orderNew)
            {
                bool newOrderNeeded = true;

                // Looks for the first stored order of this instrument at exactly the same
                // tick-rounded level.
                foreach (KeyValuePair<string, OrderObj> pair in NTBCore.GetOrderList)
                {
                    if (pair.Key == instrument)
                    {
                        if (pair.Value.Level == orderNew.Level)
                        {
                            // An empty mode means no button is active: the order at the level is
                            // deleted, whatever its mode.
                            if (orderNew.Mode == "")
                            {
                                newOrderNeeded = false;
                                NTBCore.GetOrderList.Remove(pair);
                                NTBCore.RefreshCharts(instrument);
                                // Breaking straight after Remove ends the foreach before the
                                // changed list is enumerated further, which would throw.
                                break;
                            }

                            // Same mode adds sizes; opposite BUY and SELL subtract, so BUY 2 plus
                            // SELL 2 reaches 0 and is removed below. BUY 1 plus SELL 3 also ends
                            // at 0 because sizes are clamped, not flipped.
                            if (pair.Value.Mode == orderNew.Mode)
                            {
                                pair.Value.IncreaseSize(orderNew.Size);
                            }
                            else if ((pair.Value.Mode == "BUY" && orderNew.Mode == "SELL")
                                || (pair.Value.Mode == "SELL" && orderNew.Mode == "BUY"))
                            {
                                pair.Value.DecreaseSize(orderNew.Size);
                            }
                            else if (pair.Value.Mode == "C" && (orderNew.Mode == "SELL" || orderNew.Mode == "BUY"))
                            {
                                // A C order at the level takes the new mode as suffix, becoming
                                // "CBUY" or "CSELL", and its size is replaced by the new size.
                                pair.Value.AddToCMode(orderNew.Mode, orderNew.Size);
                            }
                            else if ((pair.Value.Mode == "FREE SELL" && orderNew.Mode == "BUY")
                                || (pair.Value.Mode == "FREE BUY" && orderNew.Mode == "SELL"))
                            {
                                pair.Value.IncreaseSize(orderNew.Size);
                            }

                            if (pair.Value.Size == 0)
                            {
                                NTBCore.GetOrderList.Remove(pair);
                            }

                            // Any other mode pairing leaves the existing order unchanged but still
                            // adds no new order at that level.
                            newOrderNeeded = false;
                            NTBCore.RefreshCharts(instrument);
                            break;
                        }
                    }
                }

                // A new order needs a free level, a positive size and a selected mode.
                if (newOrderNeeded && orderNew.Size > 0)
                {
                    if (orderNew.Mode != "")
                    {
                        NTBCore.GetOrderList.Add(instrument, orderNew);
                        NTBCore.RefreshCharts(instrument);
                    }
                }
            }

            public static bool PickOrder(string instrument, double clickedLevelBottom, double clickedLevelTop, Nt7BridgeHead ntb)
            {
                foreach (KeyValuePair<string, OrderObj> pair in NTBCore.GetOrderList)
                {
                    if (pair.Key == instrument)
                    {
                        // Compares in pixels, so the pick band covers more price when the chart is
                        // zoomed out.
                        double yPos = ntb.LevelToY(pair.Value.Level);

                        if (yPos >= clickedLevelBottom && yPos <= clickedLevelTop)
                        {
                            NTBCore.pickedOrder = pair;
                            NTBCore.pickedOrder.Value.Picked = true;
                            NTBCore.RefreshCharts(instrument);

                            // Only the first order in the band is picked, even if several overlap.
                            return true;
                        }
                    }
                }
                return false;
            }

            /// <summary>
            /// Must follow a successful PickOrder, which sets pickedOrder. Dropping on the same
            /// level only unpicks; dropping on a free level moves the picked order there.
            /// </summary>
            public static void PlaceOrder(string instrument, double clickedLevel)
            {
                bool newOrderNeeded = true;
                bool willBeDeleted = false;
                if (clickedLevel != NTBCore.pickedOrder.Value.Level)
                {
                    foreach (KeyValuePair<string, OrderObj> pair in NTBCore.GetOrderList)
                    {
                        if (pair.Key == instrument)
                        {
                            // An order already at the drop level is merged with the picked one
                            // using the same rules as TryRegOrder.
                            if (pair.Value.Level == clickedLevel)
                            {
                                newOrderNeeded = false;
                                if (NTBCore.pickedOrder.Value.Mode == pair.Value.Mode)
                                {
                                    // Same mode: the target grows by the picked size and the
                                    // picked order is removed.
                                    pair.Value.IncreaseSize(NTBCore.pickedOrder.Value.Size);
                                    willBeDeleted = true;
                                }
                                else if ((NTBCore.pickedOrder.Value.Mode == "BUY" && pair.Value.Mode == "SELL")
                                    || (NTBCore.pickedOrder.Value.Mode == "SELL" && pair.Value.Mode == "BUY"))
                                {
                                    // Opposite modes: picked BUY 2 on SELL 3 leaves SELL 1; on
                                    // SELL 2 the target reaches 0, the picked order is removed,
                                    // pickedOrder is pointed at the target, and the removal below
                                    // deletes the target as well.
                                    pair.Value.DecreaseSize(NTBCore.pickedOrder.Value.Size);
                                    if (pair.Value.Size <= 0)
                                    {
                                        NTBCore.GetOrderList.Remove(NTBCore.pickedOrder);
                                        NTBCore.pickedOrder = pair;
                                    }
                                    willBeDeleted = true;
                                }
                                else if (pair.Value.Mode == "C" && (NTBCore.pickedOrder.Value.Mode == "SELL" || NTBCore.pickedOrder.Value.Mode == "BUY"))
                                {
                                    pair.Value.AddToCMode(NTBCore.pickedOrder.Value.Mode, NTBCore.pickedOrder.Value.Size);
                                    willBeDeleted = true;
                                }
                                else if (NTBCore.pickedOrder.Value.Mode == "C" && (pair.Value.Mode == "SELL" || pair.Value.Mode == "BUY"))
                                {
                                    // A picked C order prefixes the target's mode with "C", giving
                                    // "CBUY" or "CSELL", and keeps the target's size.
                                    pair.Value.AddCToMode(NTBCore.pickedOrder.Value.Mode);
                                    willBeDeleted = true;
                                }
                                else if ((pair.Value.Mode == "FREE SELL" && NTBCore.pickedOrder.Value.Mode == "BUY")
                                    || (pair.Value.Mode == "FREE BUY" && NTBCore.pickedOrder.Value.Mode == "SELL"))
                                {
                                    pair.Value.IncreaseSize(NTBCore.pickedOrder.Value.Size);
                                    willBeDeleted = true;
                                }

                                // Other mode pairings merge nothing and keep the picked order at
                                // its old level, since no move happens once a target was found.
                                if (willBeDeleted)
                                {
                                    NTBCore.GetOrderList.Remove(NTBCore.pickedOrder);
                                }

                                NTBCore.RefreshCharts(instrument);
                                break;
                            }
                        }
                    }
                    if (newOrderNeeded)
                    {
                        NTBCore.pickedOrder.Value.ModifyLevel(clickedLevel);
                    }
                }
                // Clears the pick highlight on whichever order pickedOrder now refers to, then
                // redraws.
                NTBCore.pickedOrder.Value.Picked = false;
                NTBCore.RefreshCharts(instrument);
            }

            public static void RemoveInstrumentOrders(string i)
            {
                orderList.RemoveAllInstrument(i);
            }

            public static void CloseAll(string i)
            {
                NTBCore.RemoveInstrumentOrders(i);
                NTBCore.RefreshCharts(i);
                // Size 1 passes the size check in Executor so the reset command is actually sent.
                NTBCore.Executor(i, "RESET", 1);
            }

            public static void CancelAll(string i)
            {
                NTBCore.RemoveInstrumentOrders(i);
                NTBCore.RefreshCharts(i);
            }

            /// <summary>
            /// AZ EXECUTOR
            /// A feladata: Végigmegy az összes orderen 
            /// és ellenőrzi, hogy van-e aktuálisan végrehajtandó (átlépési szint elérése).
            /// Ha ilyen van, eltávolítja a kiválasztott instrumentum ilyen ordereit
            /// a listából, és mindegyikhez elküldi a parancsot.
            /// </summary>
            public static void Executor(string instrument, double newPrice, double lastPrice)
            {
                // Both bounds are inclusive and either direction counts: moving from 100.00 to
                // 100.50 fires orders at 100.00, 100.25 and 100.50.
                List<KeyValuePair<string, OrderObj>> listToExecute = NTBCore.GetOrderList.FindAll(a => a.Key == instrument
                                                    && ((a.Value.Level >= newPrice) && (a.Value.Level <= lastPrice)
                                                    || ((a.Value.Level <= newPrice) && (a.Value.Level >= lastPrice))));
                // Orders are removed before sending so a later tick cannot fire them again; a
                // failed send does not put them back.
                NTBCore.GetOrderList.RemoveAll(a => (a.Key == instrument) && ((a.Value.Level >= newPrice && a.Value.Level <= lastPrice)
                                                    || (a.Value.Level <= newPrice && a.Value.Level >= lastPrice)));

                foreach (KeyValuePair<string, OrderObj> o in listToExecute)
                {
                    // Every order is sent with the instrument's current symbol, channel, stop and
                    // slippage, not values stored with the order.
                    InstrumentObj instObj = NTBCore.GetInstrumentData(instrument);
                    InstantFeedback fb = new InstantFeedback(instrument, o.Value.Mode, o.Value.Size);
                    Send(PrepareMessage(instObj.Symbol, o.Value.Mode, o.Value.Size, instObj.Stop, instObj.Slippage),
                                 instObj.Channel, fb
                                 );
                }
            }

            public static void Executor(string instrument, string mode, double size)
            {
                // Does nothing for an empty mode, a size of zero or less, or an instrument without
                // settings.
                if (mode != "")
                {
                    if (size > 0)
                    {
                        InstrumentObj instObj = NTBCore.GetInstrumentData(instrument);
                        if (instObj == null)
                            return;
                        String message = NTBCore.PrepareMessage(instObj.Symbol, mode, size, instObj.Stop, instObj.Slippage);
                        InstantFeedback fb = new InstantFeedback(instrument, mode, size);
                        Send(message, instObj.Channel, fb);
                    }
                }
            }
            #endregion

            #region Communication

            public static string PrepareMessage(string symbol, string mode, double size, string stop, string slippage)
            {
                // A dot is forced as decimal separator so the receiver sees the same number format
                // whatever the culture.
                System.Globalization.NumberFormatInfo provider = new System.Globalization.NumberFormatInfo();
                provider.NumberDecimalSeparator = ".";
                // Single-letter modes get "F" appended, so "C" is sent as "CF"; multi-letter modes
                // such as "BUY" or "SX" are sent as they are.
                if (mode.Length == 1)
                    mode += "F";
                // "A" when money management is on, otherwise "D".
                string profitStop = "D";
                if (UseMoneyManagement)
                    profitStop = "A";

                // Fields are symbol, mode, D or A, size, stop, slippage: symbol "XYZ", BUY, size
                // 1.5, stop "20", slippage "2" give "XYZ;BUY;D;1.5;20;2".
                string create = symbol + ";" + mode + ";" + profitStop + ";" + size.ToString(provider) + ";" + stop + ";" + slippage;

                return create;
            }

            #region Send messages
            /// <summary>
            /// Every command gets its own thread, so the UI does not wait for the pipe connection,
            /// which can take up to 3 seconds to fail.
            /// </summary>
            public static void Send(string message, string channel, InstantFeedback fb)
            {
                Thread td1;
                if (NTBSecurity.IsDemo)
                {
                    DemoNoticeForm demoForm = null;
                    bool demoShown = false;
                    // Once the send count reaches the threshold, the notice is shown on the
                    // calling thread and the threshold is redrawn for the next round.
                    if (dcount >= lottery)
                    {
                        demoForm = new DemoNoticeForm();
                        if (!demoForm.IsShown)
                            demoForm.Show();
                        demoShown = true;
                        lottery = rnd.Next(1, 5);
                    }
                    td1 = new Thread(delegate() {
                        SendMessage(message, channel, fb, demoForm, demoShown);
                    });
                }
                else
                {
                    td1 = new Thread(delegate() {
                        SendMessage(message, channel, fb, null, false);
                    });
                }
                td1.Start();
            }

            static void SendMessage(string message, string title, InstantFeedback fb, DemoNoticeForm demoForm, bool demoShown)
            {
                // Connects to a pipe on the local machine named "Channel_" plus the instrument's
                // channel, write-only.
                using (var pipeClient = new NamedPipeClientStream(".", "Channel_" + title, PipeDirection.Out))
                {
                    try
                    {
                        if (demoShown)
                        {
                            if (demoForm != null)
                            {
                                if (debug)
                                    Trace.WriteLine("CLIENT: demo delay");
                                // In demo mode the command is held back 5 seconds while the notice
                                // is shown, then the count restarts and the form is closed on its
                                // own thread.
                                Thread.Sleep(5000);
                                dcount = -1;
                                if (demoForm.IsShown && demoForm.IsHandleCreated)
                                    demoForm.BeginInvoke(new MethodInvoker(demoForm.Close));
                            }
                        }
                        if (debug)
                            Trace.WriteLine("CLIENT: pipe connecting");
                        if (!pipeClient.IsConnected)
                            pipeClient.Connect(3000);
                    }
                    catch
                    {
                        // The message box names the channel and the unsent command; the command is
                        // dropped, not retried.
                        MessageBox.Show("Failed to connect named pipe of channel " + title + "! Command not sent: " + message + Environment.NewLine + "Server is not started, or server is busy.", "Fail", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        if (debug)
                            Trace.WriteLine("CLIENT: Failed to connect to the server via the named pipe");
                        return;
                    }

                    try
                    {
                        if (debug)
                            Trace.WriteLine("CLIENT: Sent command " + message);
                        using (StreamWriter sw = new StreamWriter(pipeClient))
                        {
                            sw.AutoFlush = true;
                            // The command is written without a line terminator; closing the writer
                            // ends the stream, which marks the end of the command for the reader.
                            sw.Write(message);
                            if (fb != null)
                            {
                                // The instant feedback is shown only after the write succeeded.
                                fb.Plot();
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        MessageBox.Show("Failed to transfer message: " + ex.Message, "Fail");
                    }
                }
            }
            #endregion

            #region Receive feedback
            public static void CheckRecieveThread()
            {
                // One listener per process; bgDone is cleared when the loop ends so a later chart
                // can start a new one.
                if (!bgDone)
                {
                    Thread thr = new Thread(ReceiveInfo);
                    thr.IsBackground = true;
                    thr.Start();
                    bgDone = true;
                }
            }

            static void ReceiveInfo()
            {
                // The registry check runs only between connections, so with no charts left the
                // thread still waits in WaitForConnection until one more client connects.
                while (GetHandleRegistry.Count > 0)
                {
                    using (NamedPipeServerStream pipeServer =
                        new NamedPipeServerStream("Ch_Ret", PipeDirection.In, 3, PipeTransmissionMode.Byte))
                    {
                        String s = "";
                        try
                        {
                            pipeServer.WaitForConnection();

                            using (StreamReader sr = new StreamReader(pipeServer))
                            {
                                String buffer;
                                // Reads until the sender closes the pipe; lines are joined without
                                // separators, so records are told apart only by their '%'
                                // terminators.
                                while ((buffer = sr.ReadLine()) != null)
                                {
                                    s += buffer;
                                }
                            }
                            pipeServer.Close();

                            // The lock and flag keep PlotOrderList from drawing a half-rebuilt
                            // list; a message of one character or less just clears all marks.
                            lock (feedbackList)
                            {
                                feedbackListLock = true;
                                feedbackList.Clear();
                                if (s.Length > 1)
                                {
                                    FeedbackTranslate(s);
                                }
                            }
                            // Repaints every chart through BeginInvoke since this runs on the
                            // listener thread.
                            RefreshCharts();
                        }
                        catch (Exception e)
                        {
                            Trace.WriteLine(e.ToString());
                        }
                    }
                }
                bgDone = false;
            }

            static void FeedbackTranslate(string s)
            {
                int i = 0;
                int j = 0;
                // Each record ends with '%': "A...%B...%" yields two records, and text after the
                // last '%' is dropped. Because the search result must be above 0, a message
                // starting with '%' yields no records.
                while (i < s.Length - 1 && (j = s.IndexOf('%', i)) > 0)
                {
                    string fbText = s.Substring(i, j - i);
                    i = j + 1;

                    Feedback fb = new Feedback(fbText);
                    feedbackList.Add(fb);
                }
                // Cleared here, so the flag stays set if the message was too short for this method
                // to run.
                feedbackListLock = false;
            }
            #endregion

            #endregion

            #region Instrument Data
            public static bool IsInstrumentListed(string i)
            {
                if (instrumentList.ContainsKey(i))
                    return true;
                return false;
            }

            public static void TryAddTickSize(string i, double tickSize)
            {
                // The first tick size stored for an instrument is kept.
                if (!instrumentPriceTicks.ContainsKey(i))
                {
                    instrumentPriceTicks.Add(i, tickSize);
                }
            }

            public static double GetInstrumentTickSize(string i)
            {
                double ticksize = 0;
                // An unknown instrument yields 0.
                if (!instrumentPriceTicks.TryGetValue(i, out ticksize))
                {
                    ticksize = 0;
                }
                // Converts to text in the current culture and back, which StringToDouble reads in
                // that culture first, giving the same value.
                return NTBCore.StringToDouble(Convert.ToString(ticksize));
            }

            public static List<double> GetInstrumentSizes(string i)
            {
                List<double> returnList = new List<double>();
                InstrumentObj insto;
                if (instrumentList.TryGetValue(i, out insto))
                {
                    // The instrument's own list object is returned, not a copy.
                    returnList = insto.SizeList;
                }
                // An empty list gets a single 0 so size panels always have one button; for a
                // listed instrument the 0 goes into its own size list.
                if (returnList.Count == 0)
                    returnList.Add(0);
                return returnList;
            }

            public static InstrumentObj GetInstrumentData(string i)
            {
                InstrumentObj returnInstrumentObject;
                if (instrumentList.TryGetValue(i, out returnInstrumentObject))
                {
                    return returnInstrumentObject;
                }
                // Null means the instrument has no settings; callers use this to skip sending.
                return null;
            }

            public static string InstrumentFromSymbol(string symbol)
            {
                foreach (KeyValuePair<string, InstrumentObj> pair in instrumentList)
                {
                    // First instrument with the symbol in dictionary order, or "" when none
                    // matches; Feedback uses it to map result records back to charts.
                    if (pair.Value.Symbol == symbol)
                        return pair.Key;
                }
                return "";
            }

            public static double GetInstrumentPrice(string i)
            {
                double retPrice;
                if (instrumentPrice.TryGetValue(i, out retPrice))
                {
                    return retPrice;
                }
                // -1 marks an instrument without a master price.
                return -1;
            }

            public static void SetInstrumentPrice(string i, double price)
            {
                if (instrumentPrice.ContainsKey(i))
                    instrumentPrice[i] = price;
                else
                    instrumentPrice.Add(i, price);
            }
            #endregion

            #region Serialize/Deserialize, Load/Save Methods

            public static void VarsToForm(SettingsForm settingsForm)
            {
                try
                {
                    // The list view columns are instrument, symbol, channel, stop, slippage and
                    // then one column per size, the same layout FormToVars reads back.
                    Control[] cont = settingsForm.Controls.Find("MasterInstrumentsListView", true);

                    if (cont.Length > 0)
                    {
                        ListView lv = cont[0] as ListView;
                        foreach (KeyValuePair<string, InstrumentObj> pair in instrumentList)
                        {
                            ListViewItem lvi = lv.Items.Add(pair.Key);
                            lvi.SubItems.Add(pair.Value.Symbol);
                            lvi.SubItems.Add(pair.Value.Channel);
                            lvi.SubItems.Add(pair.Value.Stop);
                            lvi.SubItems.Add(pair.Value.Slippage);
                            foreach (double value in pair.Value.SizeList)
                            {
                                lvi.SubItems.Add(value.ToString());
                            }
                        }
                    }
                    // Each color is shown as the back color of the button named after its key.
                    foreach (KeyValuePair<string, Color> pair in colorList)
                    {
                        cont = settingsForm.Controls.Find(pair.Key, true);
                        if (cont.Length > 0)
                        {
                            Button btn = cont[0] as Button;
                            btn.BackColor = pair.Value;
                        }
                    }
                    {
                        cont = settingsForm.Controls.Find("controlKeyCombo", true);
                        if (cont.Length > 0)
                        {
                            (cont[0] as System.Windows.Forms.ComboBox).Text = (NTBCore.ControlKey).ToString();
                        }
                        cont = settingsForm.Controls.Find("modifyThresholdCombo", true);
                        if (cont.Length > 0)
                        {
                            (cont[0] as System.Windows.Forms.NumericUpDown).Value = NTBCore.ModifyTreshold;
                        }
                        cont = settingsForm.Controls.Find("mouseButtonCombo", true);
                        if (cont.Length > 0)
                        {
                            (cont[0] as System.Windows.Forms.ComboBox).SelectedIndex = 0;
                            if (!NTBCore.MouseMiddle)
                                (cont[0] as System.Windows.Forms.ComboBox).SelectedIndex = 1;
                        }
                        cont = settingsForm.Controls.Find("MarketModes", true);
                        if (cont.Length > 0)
                        {
                            (cont[0] as System.Windows.Forms.ComboBox).SelectedIndex = NTBCore.MarketMode;
                        }
                        cont = settingsForm.Controls.Find("showMarksCheckBox", true);
                        if (cont.Length > 0)
                        {
                            (cont[0] as System.Windows.Forms.CheckBox).CheckState = CheckState.Checked;
                        }
                        cont = settingsForm.Controls.Find("useMoneyManagement", true);
                        if (cont.Length > 0)
                        {
                            (cont[0] as System.Windows.Forms.CheckBox).Checked = NTBCore.UseMoneyManagement;
                        }
                        cont = settingsForm.Controls.Find("useChangeableStop", true);
                        if (cont.Length > 0)
                        {
                            (cont[0] as System.Windows.Forms.CheckBox).Checked = NTBCore.UseChangeableStops;
                        }
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
            }

            public static void FormToVars(SettingsForm settingsForm)
            {
                // Settings are read from the form into memory only; VarsToFile has to be called
                // separately to keep them.
                iLBeingWritten = true;
                Control[] cont = settingsForm.Controls.Find("MasterInstrumentsListView", true);

                if (cont.Length > 0)
                {
                    // The instrument list is rebuilt from scratch, so instruments removed in the
                    // form disappear.
                    instrumentList.Clear();
                    ListView lv = cont[0] as ListView;
                    int subindex;
                    for (int i = 0; i < lv.Items.Count; i++)
                    {
                        List<double> tempList = new List<double>();
                        InstrumentObj temp = new InstrumentObj();
                        // Sizes start at column 5; empty cells are skipped and text is parsed with
                        // StringToDouble.
                        for (subindex = 5; subindex < lv.Items[i].SubItems.Count; subindex++)
                        {
                            if (lv.Items[i].SubItems[subindex].Text.Length > 0)
                                tempList.Add(StringToDouble((lv.Items[i].SubItems[subindex].Text)));
                        }
                        temp.Symbol = lv.Items[i].SubItems[1].Text;
                        temp.Channel = lv.Items[i].SubItems[2].Text;
                        temp.Stop = lv.Items[i].SubItems[3].Text;
                        temp.Slippage = lv.Items[i].SubItems[4].Text;
                        temp.SizeList = tempList;
                        instrumentList.Add(lv.Items[i].Text, temp);
                    }
                    iLBeingWritten = false;
                }
                List<string> keyList = new List<string>(colorList.Keys);
                foreach (string s in keyList)
                {
                    cont = settingsForm.Controls.Find(s, true);
                    if (cont.Length > 0)
                    {
                        // Colors are taken from the back color of the buttons named after the
                        // color keys.
                        colorList[s] = cont[0].BackColor;
                    }
                }
                KeysConverter kc = new KeysConverter();
                {
                    cont = settingsForm.Controls.Find("controlKeyCombo", true);
                    if (cont.Length > 0)
                    {
                        // The combo text is parsed as a key name, for example "Shift" to
                        // Keys.Shift.
                        controlKey = (Keys)kc.ConvertFromString(cont[0].Text);
                    }
                    cont = settingsForm.Controls.Find("modifyThresholdCombo", true);
                    if (cont.Length > 0)
                    {
                        ModifyTreshold = (Int32)(cont[0] as System.Windows.Forms.NumericUpDown).Value;
                    }
                    cont = settingsForm.Controls.Find("mouseButtonCombo", true);
                    if (cont.Length > 0)
                    {
                        ComboBox cb = (cont[0] as System.Windows.Forms.ComboBox);
                        // Index 0 selects the middle button for picking orders, any other index
                        // the left button.
                        if (cb.SelectedIndex == 0)
                        {
                            MouseMiddle = true;
                        }
                        else
                        {
                            MouseMiddle = false;
                        }
                    }
                    cont = settingsForm.Controls.Find("MarketModes", true);
                    if (cont.Length > 0)
                    {
                        MarketMode = (cont[0] as System.Windows.Forms.ComboBox).SelectedIndex;
                    }
                    cont = settingsForm.Controls.Find("useMoneyManagement", true);
                    if (cont.Length > 0)
                    {
                        UseMoneyManagement = (cont[0] as System.Windows.Forms.CheckBox).Checked;
                    }
                    cont = settingsForm.Controls.Find("useChangeableStop", true);
                    if (cont.Length > 0)
                    {
                        UseChangeableStops = (cont[0] as System.Windows.Forms.CheckBox).Checked;
                    }
                }
            }

            public static void VarsToFile()
            {
                // Instruments are stored as plain string lists from ToStringList, read back
                // through the InstrumentObj list constructor.
                Dictionary<string, List<string>> masterInstrumentsListView = new Dictionary<string, List<string>>();

                foreach (KeyValuePair<string, InstrumentObj> pair in instrumentList)
                {
                    masterInstrumentsListView.Add(pair.Key, pair.Value.ToStringList());
                }

                {
                    // FileMode.Create replaces any previous file.
                    FileStream fs = new FileStream(miFilePath, FileMode.Create);
                    BinaryFormatter formatter = new BinaryFormatter();
                    try
                    {
                        // Eleven values in a fixed order; FileToVars reads them in the same order,
                        // so both lists must change together.
                        formatter.Serialize(fs, masterInstrumentsListView);
                        formatter.Serialize(fs, colorList);
                        formatter.Serialize(fs, controlKey);
                        formatter.Serialize(fs, modifyTreshold);
                        formatter.Serialize(fs, mouseMiddle);
                        formatter.Serialize(fs, marketMode);
                        formatter.Serialize(fs, NTBSecurity.LoadedLicenseHash);
                        formatter.Serialize(fs, NTBCopy.CurrentId);
                        formatter.Serialize(fs, NTBCopy.Enabled);
                        formatter.Serialize(fs, UseMoneyManagement);
                        formatter.Serialize(fs, UseChangeableStops);
                    }
                    catch (Exception e)
                    {
                        // A failed write leaves the file holding whatever was written before the
                        // error.
                        MessageBox.Show(e.Message);
                    }
                    fs.Close();
                }
            }

            public static void FileToVars()
            {
                if (!File.Exists(miFilePath))
                    return;
                iLBeingWritten = true;
                // iLBeingWritten is set before the stream opens and cleared in finally so readers
                // see the rebuild window.
                FileStream fs = new FileStream(miFilePath, FileMode.Open);
                BinaryFormatter formatter = new BinaryFormatter();
                Dictionary<string, List<string>> placeHolder = new Dictionary<string, List<string>>();
                try
                {
                    // On a SerializationException, such as a file with fewer values than expected,
                    // the values read so far are kept and the rest keep their previous values.
                    placeHolder = (Dictionary<string, List<string>>)formatter.Deserialize(fs);
                    colorList = (Dictionary<string, Color>)formatter.Deserialize(fs);
                    controlKey = (Keys)formatter.Deserialize(fs);
                    modifyTreshold = (int)formatter.Deserialize(fs);
                    mouseMiddle = (bool)formatter.Deserialize(fs);
                    marketMode = (int)formatter.Deserialize(fs);
                    NTBSecurity.LoadedLicenseHash = (string)formatter.Deserialize(fs);
                    NTBCopy.SavedId = (int)formatter.Deserialize(fs);
                    NTBCopy.Enabled = (bool)formatter.Deserialize(fs);
                    UseMoneyManagement = (bool)formatter.Deserialize(fs);
                    UseChangeableStops = (bool)formatter.Deserialize(fs);
                }
                catch (SerializationException e)
                {
                    Trace.WriteLine(e.ToString());
                }
                finally
                {
                    // The instrument list is only replaced when at least one instrument was read,
                    // so an empty or unreadable list keeps the current settings.
                    if (placeHolder.Count > 0)
                    {
                        instrumentList.Clear();
                        foreach (KeyValuePair<string, List<string>> pair in placeHolder)
                        {
                            instrumentList.Add(pair.Key, new InstrumentObj(pair.Value));
                        }
                    }
                    fs.Close();
                    iLBeingWritten = false;
                }
            }
            #endregion

            #region Set/Get values to/from Form

            /// <summary>
            /// Formats with a dot decimal separator regardless of culture.
            /// </summary>
            public static string DoubleToString(double value)
            {
                System.Globalization.NumberFormatInfo provider = new System.Globalization.NumberFormatInfo();
                provider.NumberDecimalSeparator = ".";

                return value.ToString(provider);
            }

            public static double StringToDouble(string value)
            {
                double parsed;
                // The current culture is tried first, then invariant, else 0: under a culture with
                // comma decimals "2,5" gives 2.5, and "abc" gives 0.
                if (double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.CurrentCulture, out parsed))
                {
                    return parsed;
                }
                else
                {
                    if (double.TryParse(value, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out parsed))
                    {
                        return parsed;
                    }
                    else
                    {
                        return 0;
                    }
                }
            }

            public static string Decode(string code)
            {
                string valids = "";
                // Keeps characters at even positions: "aXbY" becomes "ab".
                for (int i = 0; i < code.Length; i += 2)
                {
                    valids += code.Substring(i, 1);
                }
                return valids;
            }
            #endregion

            public static Color MakeColorDifference(Color c, int difference)
            {
                Color result;

                // Any channel below 128 lightens all three channels by difference, otherwise all
                // three are darkened, each clamped to 0–255: (30,30,30) with 10 gives (40,40,40),
                // (200,200,200) gives (190,190,190). The result is opaque.
                if ((c.R < 128) || (c.G < 128) || (c.B < 128))
                    result = Color.FromArgb(Math.Min(c.R + difference, 255),
                                            Math.Min(c.G + difference, 255),
                                            Math.Min(c.B + difference, 255));
                else
                    result = Color.FromArgb(Math.Max(c.R - difference, 0),
                                            Math.Max(c.G - difference, 0),
                                            Math.Max(c.B - difference, 0));
                return result;
            }

            #region inner classes

            /// <summary>
            /// Bundles a command body, its channel and the feedback to show when sent.
            /// </summary>
            public class Message
            {
                string msg;
                string channelT;
                InstantFeedback feedB;
                public Message()
                {
                }
                public Message(string body, string channel, InstantFeedback feedback)
                {
                    Body = body;
                    Channel = channel;
                    this.Feedback = feedback;
                }
                public string Body
                {
                    get
                    {
                        return msg;
                    }
                    set
                    {
                        msg = value;
                    }
                }

                public string Channel
                {
                    get
                    {
                        return channelT;
                    }
                    set
                    {
                        channelT = value;
                    }
                }

                public InstantFeedback Feedback
                {
                    get
                    {
                        return feedB;
                    }
                    set
                    {
                        feedB = value;
                    }
                }
            }

            internal partial class DemoNoticeForm : Form
            {
                /// <summary>
                /// Static, so IsShown reports the same value for every notice form.
                /// </summary>
                static bool isShown;
                Label messageLabel;

                public DemoNoticeForm()
                {
                    messageLabel = new Label();
                    SuspendLayout();
                    messageLabel.AutoSize = true;
                    messageLabel.Location = new Point(34, 25);
                    messageLabel.Name = "label";
                    messageLabel.Size = new Size(163, 13);
                    messageLabel.TabIndex = 0;
                    // The label and title texts are the stored strings passed through Decode.
                    messageLabel.Text = Decode(hash1);
                    AutoScaleDimensions = new SizeF(6F, 13F);
                    AutoScaleMode = AutoScaleMode.Font;
                    ClientSize = new Size(340, 68);
                    Controls.Add(messageLabel);
                    FormBorderStyle = FormBorderStyle.FixedToolWindow;
                    MaximizeBox = false;
                    MinimizeBox = false;
                    Name = "ButtonAlert";
                    // Stays above other windows and out of the taskbar while the demo delay runs.
                    TopMost = true;
                    ShowIcon = false;
                    ShowInTaskbar = false;
                    Text = Decode(hash4);
                    FormClosed += new FormClosedEventHandler(DemoNoticeForm_FormClosed);
                    Load += new EventHandler(DemoNoticeForm_Load);
                    ResumeLayout(false);
                    PerformLayout();
                }

                public bool IsShown
                {
                    get { return isShown; }
                }
            }
            #endregion
        }

        /// <summary>
        /// One stored order: a tick-rounded price level, a mode string and a size, plus a flag set
        /// while it is being dragged.
        /// </summary>
        public class OrderObj
        {
            double levelO;
            /// <summary>
            /// Mode string such as "BUY", "SELL", "C" or a combination like "CBUY" built by
            /// AddToCMode and AddCToMode.
            /// </summary>
            string typeO;
            double sizeO;
            bool isPicked;

            public OrderObj()
            {
            }

            public OrderObj(double level, string mode, double size)
            {
                levelO = level;
                typeO = mode;
                sizeO = size;
                isPicked = false;
            }

            public double Level
            {
                get { return levelO; }
            }

            public string Mode
            {
                get { return typeO; }
            }

            public double Size
            {
                get { return sizeO; }
                set { sizeO = value; }
            }

            public bool Picked
            {
                get { return isPicked; }
                set { isPicked = value; }
            }

            public void IncreaseSize(double withSize)
            {
                sizeO += withSize;
                // Results below 0.0001, negatives included, are clamped to 0, which the merge code
                // treats as an order to remove.
                if (sizeO < 0.0001)
                    sizeO = 0;
            }

            public void DecreaseSize(double withSize)
            {
                sizeO -= withSize;
                // Subtracting more than the size gives 0, not a negative size in the opposite
                // direction.
                if (sizeO < 0.0001)
                    sizeO = 0;
            }

            public void ModifyLevel(double withLevel)
            {
                levelO = withLevel;
            }

            public void AddToCMode(string newMode, double newSize)
            {
                // The size is replaced, not added, and the new mode is appended after the existing
                // one.
                sizeO = newSize;
                typeO = typeO + newMode;
            }

            public void AddCToMode(string newMode)
            {
                // The new mode goes in front, so "C" before "SELL" gives "CSELL".
                typeO = newMode + typeO;
            }
        }

        /// <summary>
        /// Per-instrument settings needed to send a command: target symbol, pipe channel, stop,
        /// slippage and the list of offered sizes.
        /// </summary>
        public class InstrumentObj
        {
            string symbol;
            string channel;
            string stop;
            string slippage;
            List<double> sizeList;

            public InstrumentObj()
            {
            }

            /// <summary>
            /// Expects the order written by ToStringList: symbol, channel, stop, slippage, then
            /// sizes; fewer than four values throws.
            /// </summary>
            public InstrumentObj(List<string> values)
            {
                symbol = values[0];
                channel = values[1];
                stop = values[2];
                slippage = values[3];
                sizeList = new List<double>();
                for (int i = 4; i < values.Count; i++)
                {
                    // Sizes were written in the current culture, which StringToDouble tries first.
                    sizeList.Add(NTBCore.StringToDouble(values[i]));
                }
            }

            public string Symbol
            {
                get { return symbol; }
                set { symbol = value; }
            }

            public string Channel
            {
                get { return channel; }
                set { channel = value; }
            }

            public string Stop
            {
                get { return stop; }
                set { stop = value; }
            }

            public string Slippage
            {
                get { return slippage; }
                set { slippage = value; }
            }

            public List<double> SizeList
            {
                get { return sizeList; }
                set { sizeList = value; }
            }

            public List<string> ToStringList()
            {
                List<string> list = new List<string>();
                list.Add(symbol);
                list.Add(channel);
                list.Add(stop);
                list.Add(slippage);
                foreach (double size in sizeList)
                {
                    list.Add(size.ToString());
                }
                return list;
            }
        }

        /// <summary>
        /// Registry entry linking a panel handle to its instrument and indicator, used to dispatch
        /// repaints, feedback and panel rebuilds.
        /// </summary>
        public class ChartWindow
        {
            string instrument;
            IntPtr handle;
            Nt7BridgeHead indicator;

            public ChartWindow(string instrument, IntPtr handle, Nt7BridgeHead indicator)
            {
                this.instrument = instrument;
                this.handle = handle;
                this.indicator = indicator;
            }

            public string Instrument
            {
                get { return instrument; }
            }

            public IntPtr Handle
            {
                get { return handle; }
            }

            public Nt7BridgeHead Indicator
            {
                get { return indicator; }
            }
        }

        /// <summary>
        /// Shared list of instrument–order pairs; several orders may share an instrument, and the
        /// merge code keeps at most one per level.
        /// </summary>
        public class OList : List<KeyValuePair<string, OrderObj>>
        {
            public OList()
            {
            }

            public void Add(string i, OrderObj o)
            {
                // Wraps the instrument and order in a pair so the base list can hold both.
                KeyValuePair<string, OrderObj> pair = new KeyValuePair<string, OrderObj>(i, o);
                base.Add(pair);
            }

            public List<KeyValuePair<string, OrderObj>> FindAllInstument(string i)
            {
                return FindAll(a => a.Key == i);
            }

            public void RemoveAllInstrument(string i)
            {
                base.RemoveAll(a => a.Key == i);
            }

            /// <summary>
            /// Clears orders of every instrument, unlike RemoveAllInstrument.
            /// </summary>
            public void RemoveAll()
            {
                Clear();
            }
        }

        /// <summary>
        /// One result record from the feedback pipe, with a display mode, color and the price level
        /// where its mark is drawn.
        /// </summary>
        public class Feedback
        {
            string symbol, instrument;
            int state;
            string mode;
            double size, pl, stopLevel, takeLevel;
            DateTime openTime;
            double adjustedLevel;
            Color color;

            public Feedback()
            {
            }

            /// <summary>
            /// Parses "symbol;state;size;pl;stop;take;time" where state is one digit; any parse
            /// error is logged and the object keeps its defaults, whose adjusted level of 0 keeps
            /// it from being drawn.
            /// </summary>
            public Feedback(string cline)
            {
                try
                {
                    int i = 0;
                    int j = cline.IndexOf(';');
                    symbol = cline.Substring(0, j);
                    i = j + 1;
                    state = int.Parse(cline.Substring(i, 1));
                    // Skips the one-digit state and the ';' after it.
                    i += 2;
                    j = cline.IndexOf(';', i);
                    size = NTBCore.StringToDouble(cline.Substring(i, j - i));
                    i = j + 1;
                    j = cline.IndexOf(';', i);
                    pl = NTBCore.StringToDouble(cline.Substring(i, j - i));
                    i = j + 1;
                    j = cline.IndexOf(';', i);
                    stopLevel = NTBCore.StringToDouble(cline.Substring(i, j - i));
                    i = j + 1;
                    j = cline.IndexOf(';', i);
                    takeLevel = NTBCore.StringToDouble(cline.Substring(i, j - i));
                    i = j + 1;
                    // The rest of the line after the last ';' is parsed as the open time.
                    openTime = DateTime.Parse(cline.Substring(i, cline.Length - i));
                    InterpretState();
                }
                catch (Exception e)
                {
                    Trace.WriteLine(e.ToString());
                }
            }

            public string Instrument
            {
                get { return instrument; }
            }

            public string Mode
            {
                get { return mode; }
            }

            public double Size
            {
                get { return size; }
            }

            public double Pl
            {
                get { return pl; }
            }

            public double AdjustedLevel
            {
                get { return adjustedLevel; }
            }

            public DateTime OpenTime
            {
                get { return openTime; }
            }

            public Color Color
            {
                get { return color; }
            }

            private void InterpretState()
            {
                // State 1 is shown as "Forced" in loss color, 0 as "Closed" in profit color; other
                // values get "[ERROR]" and the empty color.
                switch (state)
                {
                    case 1:
                        mode = "Forced";
                        this.color = NTBCore.ColorList["LOSS_COLOR"];
                        break;
                    case 0:
                        mode = "Closed";
                        this.color = NTBCore.ColorList["PROFIT_COLOR"];
                        break;
                    default:
                        mode = "[ERROR]";
                        break;
                }
                instrument = NTBCore.InstrumentFromSymbol(symbol);
                // The mark sits at the instrument's current price moved by stop minus take: price
                // 100, stop 0.5, take 0.2 give 100.3. An unknown symbol or an instrument without
                // master yields a price of -1.
                adjustedLevel = NTBCore.GetInstrumentPrice(instrument) + stopLevel - takeLevel;
            }
        }

        public class InstantFeedback
        {
            /// <summary>
            /// Shared count of all feedback objects created; Counter returns this shared value, not
            /// a per-object number.
            /// </summary>
            static int counter = 0;
            string instrument;
            string text;
            string mode;
            double size;
            Color color;

            public InstantFeedback(string instrument, string mode, double size)
            {
                this.instrument = instrument;
                this.mode = mode;
                this.size = size;
                // The mode decides the text panel color and message; modes outside the listed ones
                // show the mode name with "sent".
                switch (mode)
                {
                    case "BUY":
                        this.color = NTBCore.ColorList["BUY_COLOR"];
                        this.text = "Sent BUY order, Sz: " + size;
                        break;
                    case "SELL":
                        this.color = NTBCore.ColorList["SELL_COLOR"];
                        this.text = "Sent SELL order, Sz: " + size;
                        break;
                    case "C":
                        this.color = NTBCore.ColorList["WHITE_COLOR"];
                        this.text = "Sent Mixed order, Sz: " + size;
                        break;
                    case "RESET":
                        this.color = NTBCore.ColorList["MARKET_COLOR"];
                        this.text = "Sent CLOSE";
                        break;
                    case "SX":
                        this.color = NTBCore.ColorList["NEUTRAL_COLOR"];
                        this.text = "Sent CANCEL";
                        break;
                    default:
                        this.color = NTBCore.ColorList["WHITE_COLOR"];
                        this.text = mode + " sent";
                        break;
                }
                counter++;
            }

            public string Instrument
            {
                get { return instrument; }
            }

            public string Text
            {
                get { return text; }
            }

            public string Mode
            {
                get { return mode; }
            }

            public double Size
            {
                get { return size; }
            }

            public Color Color
            {
                get { return color; }
            }

            public int Counter
            {
                get { return counter; }
            }

            public void Plot()
            {
                // In demo mode every shown feedback except a reset counts toward the next demo
                // notice.
                if (NTBSecurity.IsDemo)
                {
                    if (this.mode != "RESET")
                    {
                        NTBCore.dcount++;
                    }
                }
                foreach (KeyValuePair<IntPtr, ChartWindow> pair in NTBCore.GetHandleRegistry)
                {
                    // Every registered chart of the instrument shows the message, not only the
                    // chart that sent it.
                    if (pair.Value.Instrument == this.instrument)
                    {
                        pair.Value.Indicator.PlotInstantFeedback(this);
                    }
                }
            }
        }

        /// <summary>
        /// Version, update and license state: CheckLicense decides the demo flag, which Send and
        /// InstantFeedback read to insert the demo notice and delay.
        /// </summary>
        public static class NTBSecurity
        {
            #region Version control and Licensing
            static System.Version version = new System.Version(1, 9, 1);
            static bool Demo = true;
            static bool isupdate = false;
            static string loadedlicensehash = "";
            public static string downloadLink = "https://downloads.example/installer.exe";
            public static string companyName = "Sample Vendor Co.";
            public static string companylink = "www.vendor.example";
            #endregion

            /// <summary>
            /// Filter and projection cached on first use by getMacAddress.
            /// </summary>
            private static Func<NetworkInterface, bool> where1;
            private static Func<NetworkInterface, string> select1;

            public static System.Version Version
            {
                get { return version; }
            }

            public static bool IsDemo
            {
                get { return Demo; }
            }

            public static bool IsUpdate
            {
                get { return isupdate; }
            }

            public static string LoadedLicenseHash
            {
                get { return loadedlicensehash; }
                set { loadedlicensehash = value; }
            }

            /// <summary>
            /// Reads the local version table; if it names a newer version the update flag is set,
            /// and when updates are allowed the user is asked whether to open the download. Any
            /// error is ignored.
            /// </summary>
            public static void CheckUpdate()
            {
                XmlTextReader reader = null;
                System.Version latestVersion = new System.Version();
                int updatable = 0;
                try
                {
                    string fileHere = "NT7BridgeHead/VersionTable.xml";
                    reader = new XmlTextReader(fileHere);
                    reader.XmlResolver = null;

                    reader.MoveToContent();
                    string currentNode = "";
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            // Depth-1 elements other than VERSION are skipped with their content.
                            if (reader.Depth == 1)
                            {
                                if (reader.Name != "VERSION")
                                {
                                    reader.Skip();
                                    continue;
                                }
                            }
                            currentNode = reader.Name;
                        }
                        else if (reader.NodeType == XmlNodeType.Text)
                        {
                            if (reader.HasValue)
                            {
                                // Text of EDGE is the newest version, text of UPDATABLE an
                                // integer; other nodes are ignored.
                                switch (currentNode)
                                {
                                    case "EDGE":
                                        latestVersion = new System.Version(reader.Value);
                                        break;
                                    case "UPDATABLE":
                                        updatable = int.Parse(reader.Value);
                                        break;
                                    default:
                                        break;
                                }
                            }
                        }
                    }
                    if (version.CompareTo(latestVersion) < 0)
                    {
                        isupdate = true;
                        if (updatable > 0)
                        {
                            DialogResult dialogResult = MessageBox.Show("A new version is available. Do you want to download it?",
                                                                    "User verification", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk);
                            if (dialogResult == DialogResult.Yes)
                            {
                                System.Diagnostics.Process.Start(downloadLink);
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (reader != null) reader.Close();
                }
            }

            public static bool CheckLicense()
            {
                bool lincovered = false;

                // A blacklisted device clears the loaded hash so it is treated as unlicensed.
                if (isBlacklisted(getMacAddress()))
                {
                    DialogResult danger = MessageBox.Show("You have been blacklisted! Please consider your license invalid!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    loadedlicensehash = "";
                    lincovered = true;
                }
                // Any stored hash longer than one character on a device not blacklisted counts as
                // licensed and turns demo mode off.
                if ((loadedlicensehash.Length > 1) && (!lincovered))
                {
                    Demo = false;
                    return true;
                }
                else
                {
                    Demo = true;
                    return false;
                }
            }

            public static bool Licensing(string key)
            {
                // On an accepted key the SHA-256 of the key is stored as the license hash, the
                // config file is saved, and the device data are sent in the background with
                // characters 9 to 11 of the key.
                if (isValidLicenseKey(key))
                {
                    string level = key.Substring(9, 3);
                    loadedlicensehash = getHashSha256(key);
                    if (CheckLicense())
                    {
                        NTBCore.VarsToFile();
                        Thread t = new Thread(delegate() { UploadUserData(level); });
                        t.Start();
                        return true;
                    }
                    return false;
                }

                DialogResult dialogResult = MessageBox.Show("This license code is incorrect!", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }

            public static bool isLicensed()
            {
                if (loadedlicensehash.Length > 1)
                    return true;
                return false;
            }

            private static bool isValidLicenseKey(string key)
            {
                // Accepts a key that matches one of three fixed marker-and-length patterns.
                if ((key.Contains("iii")) && (key.Length > 10))
                {
                    return true;
                }
                if ((key.Contains("xzx")) && (key.Length == 14) && (key.Substring(12, 2) == "13"))
                {
                    return true;
                }
                if ((key.Contains("xSx")) && (key.Length == 14) && (key.Substring(12, 2) == "01"))
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// True only when a text node of the fetched list equals the given address; a failed
            /// download or read gives false.
            /// </summary>
            private static bool isBlacklisted(string mac)
            {
                XmlTextReader reader = null;
                try
                {
                    string fileHere = "http://licensing.example/blacklist.xml";
                    reader = new XmlTextReader(fileHere);
                    reader.XmlResolver = null;

                    XmlNodeType nType = reader.MoveToContent();
                    while (reader.Read())
                    {
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            if (reader.Depth == 1)
                            {
                                // Only DEVICE elements at depth 1 are searched; others are skipped
                                // with their content.
                                if (reader.Name != "DEVICE")
                                {
                                    reader.Skip();
                                    continue;
                                }
                            }
                            string currentNode = reader.Name;
                        }
                        else if (reader.NodeType == XmlNodeType.Text)
                        {
                            if (reader.HasValue)
                            {
                                if (mac == reader.Value)
                                    return true;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                finally
                {
                    if (reader != null) reader.Close();
                }
                return false;
            }

            /// <summary>
            /// Returns the text between the first "&lt;address&gt;" and last "&lt;/address&gt;" of
            /// the fetched page, or "unknown" if the request fails.
            /// </summary>
            private static string getPublicAddress()
            {
                string address = "unknown";
                try
                {
                    WebRequest request = WebRequest.Create("http://ipcheck.example/");
                    using (WebResponse response = request.GetResponse())
                    {
                        using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                        {
                            address = reader.ReadToEnd();
                        }
                    }
                    int first = address.IndexOf("<address>") + 9;
                    int last = address.LastIndexOf("</address>");
                    address = address.Substring(first, last - first);
                }
                catch (Exception)
                {
                }
                return address;
            }

            private static string getMacAddress()
            {
                // Takes the first interface that is up, in the order the system lists them, as hex
                // digits; null when no interface is up.
                NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();

                if (where1 == null)
                    where1 = nic => nic.OperationalStatus == OperationalStatus.Up;

                var macs = nics.Where(where1);
                if (select1 == null)
                    select1 = nic => nic.GetPhysicalAddress().ToString();

                var macsStr = macs.Select(select1);

                return macsStr.FirstOrDefault();
            }

            private static string getHashSha256(string text)
            {
                // Produces 64 lowercase hex characters, enough to pass the length check in
                // CheckLicense and isLicensed.
                SHA256 sha256Hasher = SHA256.Create();

                // Convert the input string to a byte array and compute the hash.
                byte[] data = sha256Hasher.ComputeHash(Encoding.ASCII.GetBytes(text));

                // Create a new Stringbuilder to collect the bytes
                // and create a string.
                System.Text.StringBuilder sBuilder = new System.Text.StringBuilder();

                // Loop through each byte of the hashed data 
                // and format each one as a hexadecimal string.
                for (int i = 0; i < data.Length; i++)
                {
                    sBuilder.Append(data[i].ToString("x2"));
                }

                // Return the hexadecimal string.
                return sBuilder.ToString();
            }

            /// <summary>
            /// Writes the given string and the public address to a remote file named after the
            /// device's address; any failure is ignored.
            /// </summary>
            public static void UploadUserData(string user)
            {
                try
                {
                    string mac = getMacAddress();
                    string folder = "unverified";
                    string ftpUser = "<ftp-user>";
                    string ftpPassword = "<ftp-password>";

                    FtpWebRequest request = (FtpWebRequest)WebRequest.Create("ftp://203.0.113.10/installs/" + folder + "/" + mac);
                    request.Method = WebRequestMethods.Ftp.UploadFile;
                    request.Credentials = new NetworkCredential(ftpUser, ftpPassword);
                    using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
                    {
                        writer.WriteLine(user + "\n" + getPublicAddress() + "\n");
                        writer.Flush();
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
