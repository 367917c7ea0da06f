// Stand-in for NinjaTrader 7 (a whole host program, not rebuilt): the indicator base class with the
// members the indicator overrides and calls. The chart stand-in (Chart/) starts it, feeds it bars,
// paints it and ends it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using NinjaTrader.Cbi;
using NinjaTrader.Gui.Chart;

namespace NinjaTrader.Indicator
{
    /// <summary>
    /// Values of the chart's bars; index 0 is the newest bar.
    /// </summary>
    public class DataSeries
    {
        internal readonly List<double> Values = new List<double>();

        public double this[int barsAgo]
        {
            get { return Values[Values.Count - 1 - barsAgo]; }
        }
    }

    public class Bars
    {
        DataSeries close;

        internal Bars(DataSeries close)
        {
            this.close = close;
        }

        public int Count
        {
            get { return close.Values.Count; }
        }
    }

    public abstract class Indicator
    {
        DataSeries close = new DataSeries();
        Bars bars;
        bool historical = true;
        ChartControl chartControl;
        Instrument instrument;
        Dictionary<string, ILine> drawObjects = new Dictionary<string, ILine>();

        protected Indicator()
        {
            bars = new Bars(close);
            CalculateOnBarClose = true;
        }

        public bool AutoScale { get; set; }
        public bool DisplayInDataBox { get; set; }
        public bool PaintPriceMarkers { get; set; }
        public bool CalculateOnBarClose { get; set; }
        public bool Overlay { get; set; }
        public bool AllowRemovalOfDrawObjects { get; set; }

        public ChartControl ChartControl
        {
            get { return chartControl; }
        }

        public Instrument Instrument
        {
            get { return instrument; }
        }

        public bool Historical
        {
            get { return historical; }
        }

        public DataSeries Close
        {
            get { return close; }
        }

        public Bars Bars
        {
            get { return bars; }
        }

        protected virtual void Initialize()
        {
        }

        protected virtual void OnStartUp()
        {
        }

        protected virtual void OnBarUpdate()
        {
        }

        protected virtual void OnTermination()
        {
        }

        public virtual void Plot(Graphics graphics, Rectangle bounds, double min, double max)
        {
        }

        /// <summary>
        /// Writes to the output window, here the console.
        /// </summary>
        public void Print(string text)
        {
            Console.WriteLine(text);
        }

        /// <summary>
        /// Draws a line between two bars; a line with the same tag replaces the earlier one.
        /// </summary>
        public ILine DrawLine(string tag, bool autoScale, int startBarsAgo, double startY, int endBarsAgo, double endY, Color color, DashStyle dashStyle, int width)
        {
            ILine line = new Line(tag, startBarsAgo, startY, endBarsAgo, endY, color, dashStyle, width);
            lock (drawObjects)
            {
                drawObjects[tag] = line;
            }
            return line;
        }

        internal List<ILine> DrawObjects
        {
            get { lock (drawObjects) { return new List<ILine>(drawObjects.Values); } }
        }

        internal void Start(ChartControl chartControl, Instrument instrument)
        {
            this.chartControl = chartControl;
            this.instrument = instrument;
            Initialize();
            OnStartUp();
        }

        /// <summary>
        /// Adds a bar closing at the price and lets the indicator process it.
        /// </summary>
        internal void AddBar(double price, bool isHistorical)
        {
            historical = isHistorical;
            close.Values.Add(price);
            OnBarUpdate();
        }

        internal void Terminate()
        {
            OnTermination();
        }
    }
}
