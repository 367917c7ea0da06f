/*
 * Keeps isShown in step with the notice being on screen: loading the form sets it and the
 * FormClosed event clears it, so it reads false again only once the form has closed.
 */
using System;
using System.Windows.Forms;

namespace NinjaTrader.Indicator
{
    public partial class Nt7BridgeHead
    {
        public static partial class NTBCore
        {
            internal partial class DemoNoticeForm
            {
                /// <summary>
                /// Keeps the flag that IsShown reports to Send and SendMessage.
                /// </summary>
                private void DemoNoticeForm_Load(object sender, EventArgs e)
                {
                    isShown = true;
                }

                private void DemoNoticeForm_FormClosed(object sender, FormClosedEventArgs e)
                {
                    isShown = false;
                }
            }
        }
    }
}
