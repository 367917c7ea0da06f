// Stand-in for NinjaTrader 7 (a whole host program, not rebuilt): the chart control and the draw
// objects that the indicator calls. The chart stand-in (Chart/) paints them.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NinjaTrader.Gui.Chart
{
    public class ChartControl
    {
        /// <summary>
        /// Width of the price scale, right of the canvas.
        /// </summary>
        internal const int PriceScaleWidth = 70;

        Panel chartPanel;

        internal ChartControl(Panel chartPanel)
        {
            this.chartPanel = chartPanel;
        }

        public Panel ChartPanel
        {
            get { return chartPanel; }
        }

        /// <summary>
        /// Right edge of the area where prices are drawn; the price scale lies right of it.
        /// </summary>
        public int CanvasRight
        {
            get { return chartPanel.ClientSize.Width - PriceScaleWidth; }
        }

        public int CanvasTop
        {
            get { return 0; }
        }

        public double MaxMinusMin(double max, double min)
        {
            return max - min;
        }
    }

    /// <summary>
    /// A line drawn on the chart between two bars.
    /// </summary>
    public interface ILine
    {
        string Tag { get; }
        int StartBarsAgo { get; }
        double StartY { get; }
        int EndBarsAgo { get; }
        double EndY { get; }
        Pen Pen { get; }
    }

    internal class Line : ILine
    {
        string tag;
        int startBarsAgo;
        double startY;
        int endBarsAgo;
        double endY;
        Pen pen;

        internal Line(string tag, int startBarsAgo, double startY, int endBarsAgo, double endY, Color color, DashStyle dashStyle, int width)
        {
            this.tag = tag;
            this.startBarsAgo = startBarsAgo;
            this.startY = startY;
            this.endBarsAgo = endBarsAgo;
            this.endY = endY;
            this.pen = new Pen(color, width);
            this.pen.DashStyle = dashStyle;
        }

        public string Tag { get { return tag; } }
        public int StartBarsAgo { get { return startBarsAgo; } }
        public double StartY { get { return startY; } }
        public int EndBarsAgo { get { return endBarsAgo; } }
        public double EndY { get { return endY; } }
        public Pen Pen { get { return pen; } }
    }
}

namespace NinjaTrader.Gui.Design
{
    /// <summary>
    /// The name that the indicator dialog shows for a property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DisplayNameAttribute : Attribute
    {
        string displayName;

        public DisplayNameAttribute(string displayName)
        {
            this.displayName = displayName;
        }

        public string DisplayName
        {
            get { return displayName; }
        }
    }
}
