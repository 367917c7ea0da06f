/*
 * Exercises the DLL entry points and the indicator's sending side end to end: a self-closing
 * message box, a pipe read, a message from the indicator reaching its channel, and feedback
 * reaching an open chart. Readers run on thread-pool tasks because readPipe waits for a writer.
 * Form work goes through Ui.Run on the shared UI thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using NinjaMT4serverDLL;
using Xunit;
using static NinjaTrader.Indicator.Nt7BridgeHead;

namespace Nt7Bridge.Tests
{
    public class DllTests
    {
        [Fact]
        public void MBox_ClosesItselfAfterTimeout_OnlyRetryGivesTrue()
        {
            Ui.Run(() =>
            {
                Stopwatch watch = Stopwatch.StartNew();
                // A timeout argument of 1 must close the box by itself, and an unanswered box
                // gives false. The 900 to 4000 ms range shows it stayed open about a second.
                Assert.False(NtMtBridge.mBox("Title", "Text", 1, 2));
                Assert.InRange(watch.ElapsedMilliseconds, 900, 4000);
                Assert.False(NtMtBridge.mBox("Title", "Text", 1, 0));

                // the user presses Retry before the timeout
                Func<bool> pressed = Ui.CloseBoxWhenShown("Retry?", box => box.Controls.OfType<Button>().Single(b => b.Text == "Retry").PerformClick());
                // The Ui timer polls on this same thread while the box waits, so it clicks Retry
                // long before the 30 timeout.
                Assert.True(NtMtBridge.mBox("Retry?", "Text", 30, 2));
                Assert.True(pressed());
            });
        }

        [Fact]
        public void ReadPipe_ReturnsWhatAWriterSentOnItsChannel_LinesJoined()
        {
            // Channel 12 is the pipe Channel_12. Disposing the writer closes the pipe and ends the
            // read; the result shows the line break dropped and nothing put in its place.
            Task<string> read = Task.Run(() => NtMtBridge.readPipe("12"));
            using (NamedPipeClientStream writer = new NamedPipeClientStream(".", "Channel_12", PipeDirection.Out))
            {
                writer.Connect(5000);
                using (StreamWriter sw = new StreamWriter(writer))
                    sw.Write("ES;BUY;D;1;8;0\n;more");
            }
            Assert.True(read.Wait(5000));
            Assert.Equal("ES;BUY;D;1;8;0;more", read.Result);
        }

        [Fact]
        public void IndicatorSend_ArrivesWholeAtReadPipeOfItsChannel()
        {
            Task<string> read = Task.Run(() => NtMtBridge.readPipe("21"));
            string message = null;
            Ui.Run(() =>
            {
                message = NTBCore.PrepareMessage("ES", "C", 2, "8", "1");
                NTBCore.Send(message, "21", null);
            });
            Assert.True(read.Wait(15000));
            Assert.Equal(message, read.Result);
        }

        [Fact]
        public void WritePipe_FeedbackReachesTheIndicator_ConnectionErrorWhenNobodyListens()
        {
            Ui.Run(() =>
            {
                NTBCore.GetInstrumentList["ES 12-26"] = new InstrumentObj(new List<string> { "ES", "1", "8", "0", "1" });
                var chart = Ui.OpenChart("ES 12-26", 0.25, 4500);
                try
                {
                    // Records split on % and fields on ;. Traced through the asserts: ES maps back
                    // to the listed ES 12-26, a second field of 1 gives Forced and 0 gives Closed,
                    // the third field is the size, the fourth the P/L.
                    Assert.Equal("ok", NtMtBridge.writePipe("ES;1;2;15.5;0;0.5;2026.12.14 10:00%ES;0;1;-3;0.25;0;2026.12.14 10:05%"));
                    Assert.True(Ui.Until(() => NTBCore.GetFeedbackList.Count == 2 && !NTBCore.FeedbackListLock));
                    Feedback forced = NTBCore.GetFeedbackList[0];
                    Feedback closed = NTBCore.GetFeedbackList[1];
                    Assert.Equal(new object[] { "ES 12-26", "Forced", 2.0, 15.5 }, new object[] { forced.Instrument, forced.Mode, forced.Size, forced.Pl });
                    Assert.Equal(new object[] { "ES 12-26", "Closed", 1.0, -3.0 }, new object[] { closed.Instrument, closed.Mode, closed.Size, closed.Pl });
                }
                finally
                {
                    chart.Close();
                }

                // with no chart left, the receiver stops after the message it waits for
                string answer = "ok";
                // The loop stops at the first answer other than ok.
                for (int i = 0; i < 10 && answer == "ok"; i++)
                {
                    answer = NtMtBridge.writePipe("");
                    Ui.Until(() => false, 300);
                }
                Assert.True(answer == "Connection Error", answer);
            });
        }
    }
}
