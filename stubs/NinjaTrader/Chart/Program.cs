// Stand-in for NinjaTrader 7 (the host program, not rebuilt): opens one chart with the indicator.
// Usage: NinjaTraderChart.exe "<instrument full name>" <tick size> [history prices...] [Property=value...]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NinjaTrader.Cbi;
using NinjaTrader.Indicator;

namespace NinjaTraderChart
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: NinjaTraderChart.exe \"ES 12-26\" 0.25 [prices...] [Settings=true] [ShowMarks=false]");
                return 2;
            }
            // NT7 runs in its bin folder.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);

            Instrument instrument = new Instrument(args[0], double.Parse(args[1], CultureInfo.InvariantCulture));
            Nt7BridgeHead indicator = new Nt7BridgeHead();
            List<double> history = new List<double>();
            for (int i = 2; i < args.Length; i++)
            {
                int eq = args[i].IndexOf('=');
                if (eq < 0)
                {
                    history.Add(double.Parse(args[i], CultureInfo.InvariantCulture));
                    continue;
                }
                // as the indicator dialog of NT7 sets a property
                PropertyInfo property = indicator.GetType().GetProperty(args[i].Substring(0, eq));
                property.SetValue(indicator, Convert.ChangeType(args[i].Substring(eq + 1), property.PropertyType, CultureInfo.InvariantCulture), null);
            }

            Application.EnableVisualStyles();
            ChartForm chart = new ChartForm(instrument, indicator, history);
            Thread input = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    string typed = line;
                    // Each console line reaches Input on the chart's thread, so typed prices take
                    // the place of the ticks that NinjaTrader gets from a data connection.
                    chart.Invoke((Action)(() => chart.Input(typed)));
                }
            });
            input.IsBackground = true;
            chart.Load += (sender, e) => input.Start();
            Application.Run(chart);
            return 0;
        }
    }
}
