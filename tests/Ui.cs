using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using NinjaTrader.Cbi;
using NinjaMT4serverDLL;
using NinjaTrader.Indicator;
using static NinjaTrader.Indicator.Nt7BridgeHead;
using NinjaTraderChart;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Nt7Bridge.Tests
{
    /// <summary>
    /// One UI thread with a message loop for every test, as the chart's; the indicator's user
    /// folder is a fresh temporary one, set before the indicator reads it. A control used from
    /// another thread throws, as under the debugger.
    /// </summary>
    static class Ui
    {
        static Control invoker;

        static Ui()
        {
            // NT7 runs in its bin folder, where the version table lies.
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            Core.UserDataDir = Path.Combine(Path.GetTempPath(), "nt7bridge-tests-" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(Core.UserDataDir + "templates/Indicator/Nt7BridgeHead/");
            Control.CheckForIllegalCrossThreadCalls = true;
            ManualResetEvent ready = new ManualResetEvent(false);
            Control created = null;
            Thread thread = new Thread(() =>
            {
                created = new Control();
                IntPtr handle = created.Handle;
                ready.Set();
                Application.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            invoker = created;
        }

        public static string UserDataDir
        {
            get { return Core.UserDataDir; }
        }

        /// <summary>
        /// Runs the action on the UI thread and rethrows what it throws.
        /// </summary>
        public static void Run(Action action)
        {
            Exception error = null;
            invoker.Invoke((Action)(() =>
            {
                try { action(); }
                catch (Exception e) { error = e; }
            }));
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        /// <summary>
        /// On the UI thread: opens a chart of the instrument with the indicator on it, as the chart
        /// stand-in's start does.
        /// </summary>
        public static ChartForm OpenChart(string instrument, double tickSize, params double[] history)
        {
            ChartForm chart = new ChartForm(new Instrument(instrument, tickSize), new Nt7BridgeHead(), new List<double>(history));
            bool painted = false;
            chart.ChartControl.ChartPanel.Paint += (sender, e) => painted = true;
            chart.Show();
            Until(() => painted);
            return chart;
        }

        /// <summary>
        /// On the UI thread: the user closes the first box with this caption that opens; the
        /// function tells whether one did.
        /// </summary>
        public static Func<bool> CloseBoxWhenShown(string caption, Action<Form> close = null)
        {
            bool seen = false;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == caption);
                if (box == null)
                    return;
                timer.Dispose();
                seen = true;
                (close ?? (f => f.Close()))(box);
            };
            timer.Start();
            return () => seen;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// A mouse button pressed (or released) on the control, as the window system reports it.
        /// </summary>
        public static void Mouse(Control target, MouseButtons button, int clicks, int y, bool up = false, int x = 100)
        {
            typeof(Control).GetMethod(up ? "OnMouseUp" : "OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(target, new object[] { new MouseEventArgs(button, clicks, x, y, 0) });
        }

        /// <summary>
        /// The next order message on the channel, as the MT4 side reads it.
        /// </summary>
        public static Task<string> Read(string channel)
        {
            return Task.Run(() => NtMtBridge.readPipe(channel));
        }

        /// <summary>
        /// On the UI thread: the instrument's row in the instrument list, as Save Symbol makes it.
        /// </summary>
        public static void Configure(string instrument, string symbol, string channel, string stop, params string[] sizes)
        {
            NTBCore.GetInstrumentList[instrument] = new InstrumentObj(new List<string> { symbol, channel, stop, "0" }.Concat(sizes).ToList());
        }

        public static void Click(Control parent, string name)
        {
            Find<Button>(parent, name).PerformClick();
        }

        /// <summary>
        /// On the UI thread: handles its messages until the condition holds or the time is up.
        /// </summary>
        public static bool Until(Func<bool> condition, int milliseconds = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }
    }
}
