using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using NinjaMT4serverDLL;
using Xunit;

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
                Assert.False(NtMtBridge.mBox("Title", "Text", 1, 2));
                Assert.InRange(watch.ElapsedMilliseconds, 900, 4000);
                Assert.False(NtMtBridge.mBox("Title", "Text", 1, 0));

                // the user presses Retry before the timeout
                Func<bool> pressed = Ui.CloseBoxWhenShown("Retry?", box => box.Controls.OfType<Button>().Single(b => b.Text == "Retry").PerformClick());
                Assert.True(NtMtBridge.mBox("Retry?", "Text", 30, 2));
                Assert.True(pressed());
            });
        }
    }
}
