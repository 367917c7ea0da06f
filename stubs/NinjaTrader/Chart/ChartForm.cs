// Stand-in for the NinjaTrader 7 chart window (the host program's part, not rebuilt): a 1-tick chart
// of one instrument that starts the indicator, feeds it real-time ticks, paints it and ends it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NinjaTrader.Cbi;
using NinjaTrader.Gui.Chart;
using NinjaTrader.Indicator;

namespace NinjaTraderChart
{
    public class ChartForm : Form
    {
        const int BarWidth = 8;
        const int BottomMargin = 20;

        Instrument instrument;
        Indicator indicator;
        List<double> history;
        Panel chartPanel;
        ChartControl chartControl;

        public ChartForm(Instrument instrument, Indicator indicator, List<double> history)
        {
            this.instrument = instrument;
            this.indicator = indicator;
            this.history = history;
            Text = instrument.FullName + " - Chart";
            ClientSize = new Size(1000, 600);
            chartPanel = new ChartPanel();
            chartPanel.Dock = DockStyle.Fill;
            chartPanel.BackColor = Color.White;
            chartPanel.Paint += PaintChart;
            Controls.Add(chartPanel);
            chartControl = new ChartControl(chartPanel);

            // An NT7 user folder with this indicator installed holds its templates folder.
            Directory.CreateDirectory(Core.UserDataDir + "templates/Indicator/Nt7BridgeHead/");
        }

        internal ChartControl ChartControl
        {
            get { return chartControl; }
        }

        internal Indicator Indicator
        {
            get { return indicator; }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            indicator.Start(chartControl, instrument);
            foreach (double price in history)
                indicator.AddBar(price, true);
            // Connected is raised once here, after the history bars, with no connection behind it;
            // NinjaTrader raises this event as a real connection changes state.
            Globals.Connections.RaiseStatus(ConnectionStatus.Connected);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            indicator.Terminate();
            base.OnFormClosed(e);
        }

        /// <summary>
        /// One line of input: a price is a real-time tick, "buy N" or "sell N" fills N on Sim101.
        /// </summary>
        internal void Input(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            double price;
            int quantity;
            if (words.Length == 1 && double.TryParse(words[0], NumberStyles.Float, CultureInfo.InvariantCulture, out price))
            {
                indicator.AddBar(price, false);
                chartPanel.Refresh();
            }
            else if (words.Length == 2 && (words[0] == "buy" || words[0] == "sell") && int.TryParse(words[1], out quantity))
            {
                Globals.Accounts.First(a => a.Name == "Sim101").Fill(instrument, words[0] == "buy" ? quantity : -quantity);
            }
            else
            {
                Console.WriteLine("? a price, buy N or sell N");
            }
        }

        void PaintChart(object sender, PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            int right = chartControl.CanvasRight;
            Rectangle bounds = new Rectangle(0, chartControl.CanvasTop, right, chartPanel.ClientSize.Height - chartControl.CanvasTop - BottomMargin);
            List<double> closes = indicator.Close.Values;
            g.DrawLine(Pens.Gray, right, 0, right, bounds.Bottom);
            if (closes.Count == 0 || bounds.Height <= 0)
            {
                g.DrawString("No data: type a price", Font, Brushes.Gray, 10, 50);
                return;
            }

            int visible = Math.Min(closes.Count, Math.Max(1, (right - 20) / BarWidth));
            List<double> shown = closes.Skip(closes.Count - visible).ToList();
            double low = shown.Min();
            double high = shown.Max();
            double pad = Math.Max((high - low) * 0.2, 10 * instrument.MasterInstrument.TickSize);
            double min = low - pad;
            double max = high + pad;
            Func<double, int> y = p => (int)((max - p) / (max - min) * bounds.Height + bounds.Top);
            Func<int, int> x = barsAgo => right - 20 - barsAgo * BarWidth;

            // price line of the bars
            Point[] points = shown.Select((p, i) => new Point(x(visible - 1 - i), y(p))).ToArray();
            if (points.Length > 1)
                g.DrawLines(Pens.Black, points);
            else
                g.DrawLine(Pens.Black, points[0].X - BarWidth, points[0].Y, points[0].X, points[0].Y);

            // price scale
            for (int k = 1; k < 8; k++)
            {
                double level = instrument.MasterInstrument.Round2TickSize(min + (max - min) * k / 8);
                g.DrawLine(Pens.Gray, right, y(level), right + 4, y(level));
                g.DrawString(level.ToString(CultureInfo.InvariantCulture), Font, Brushes.Black, right + 6, y(level) - 7);
            }
            int last = y(closes[closes.Count - 1]);
            g.FillRectangle(Brushes.Black, right + 1, last - 8, ChartControl.PriceScaleWidth - 2, 16);
            g.DrawString(closes[closes.Count - 1].ToString(CultureInfo.InvariantCulture), Font, Brushes.White, right + 6, last - 7);

            foreach (ILine line in indicator.DrawObjects)
                g.DrawLine(line.Pen, x(line.StartBarsAgo), y(line.StartY), x(line.EndBarsAgo), y(line.EndY));

            indicator.Plot(g, bounds, min, max);
        }

        class ChartPanel : Panel
        {
            public ChartPanel()
            {
                DoubleBuffered = true;
                ResizeRedraw = true;
            }
        }
    }
}
