/*
 * Builds a modal dialog from a plain Form instead of the Windows message box: the buttons choice
 * becomes an array of answers, a matching system icon is drawn if there is one, and a label sized
 * for a proposed width of 400 and one button per answer are laid out. A Windows Forms timer
 * started just before ShowDialog sets the form's DialogResult to the default answer on its first
 * tick, which ends the modal loop unless a button press ended it first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NinjaMT4serverDLL
{
    /// <summary>
    /// A modal message box like MessageBox.Show that closes itself after a timeout.
    /// </summary>
    static class MessageBoxEx
    {
        /// <summary>
        /// Shows the box; a button the user presses is the answer, and when timeout milliseconds
        /// pass first, the box closes and answers as its default button.
        /// </summary>
        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon,
            MessageBoxDefaultButton defaultButton, uint timeout)
        {
            DialogResult[] answers;
            // OK and any value not listed give a single OK; the array order is the button order,
            // left to right.
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    answers = new[] { DialogResult.OK, DialogResult.Cancel };
                    break;
                case MessageBoxButtons.AbortRetryIgnore:
                    answers = new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                    break;
                case MessageBoxButtons.YesNoCancel:
                    answers = new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                    break;
                case MessageBoxButtons.YesNo:
                    answers = new[] { DialogResult.Yes, DialogResult.No };
                    break;
                case MessageBoxButtons.RetryCancel:
                    answers = new[] { DialogResult.Retry, DialogResult.Cancel };
                    break;
                default:
                    answers = new[] { DialogResult.OK };
                    break;
            }
            // Button1 and other values give 0; the clamp makes Button3 with OKCancel Min(2, 1) =
            // 1, which is Cancel.
            int defaultIndex = defaultButton == MessageBoxDefaultButton.Button3 ? 2 : defaultButton == MessageBoxDefaultButton.Button2 ? 1 : 0;
            defaultIndex = Math.Min(defaultIndex, answers.Length - 1);

            Icon image = null;
            // Hand, Stop, Asterisk and Exclamation share values with Error, Information and
            // Warning, so they match too; None draws no picture.
            switch (icon)
            {
                case MessageBoxIcon.Information:
                    image = SystemIcons.Information;
                    break;
                case MessageBoxIcon.Warning:
                    image = SystemIcons.Warning;
                    break;
                case MessageBoxIcon.Question:
                    image = SystemIcons.Question;
                    break;
                case MessageBoxIcon.Error:
                    image = SystemIcons.Error;
                    break;
            }

            using (Form box = new Form())
            using (Timer timer = new Timer())
            {
                box.Text = caption;
                box.FormBorderStyle = FormBorderStyle.FixedDialog;
                box.MinimizeBox = false;
                box.MaximizeBox = false;
                box.ShowInTaskbar = false;
                box.TopMost = true;
                box.StartPosition = FormStartPosition.CenterScreen;

                int left = 12;
                if (image != null)
                {
                    PictureBox picture = new PictureBox();
                    picture.Image = image.ToBitmap();
                    picture.SetBounds(12, 12, 32, 32);
                    box.Controls.Add(picture);
                    left = 56;
                }
                Label label = new Label();
                label.Text = text;
                label.Location = new Point(left, 16);
                label.Size = label.GetPreferredSize(new Size(400, 0));
                box.Controls.Add(label);

                // The buttons go 16 pixels below the label or the icon's bottom at 44, whichever
                // is lower: a label ending at 30 gives 60.
                int top = Math.Max(label.Bottom, 44) + 16;
                // Each button needs 75 pixels plus a 6-pixel gap, 81 in all, and the row needs 12
                // more: three buttons need at least 255.
                int width = Math.Max(label.Right + 12, answers.Length * 81 + 12);
                for (int i = 0; i < answers.Length; i++)
                {
                    Button button = new Button();
                    button.Text = answers[i].ToString();
                    button.DialogResult = answers[i];
                    // The buttons are right-aligned: two answers in width 174 put i = 0 at 12 and
                    // i = 1 at 93.
                    button.SetBounds(width - (answers.Length - i) * 81, top, 75, 23);
                    box.Controls.Add(button);
                    if (i == defaultIndex)
                    {
                        box.AcceptButton = button;
                        box.ActiveControl = button;
                    }
                }
                box.ClientSize = new Size(width, top + 35);

                DialogResult answer = answers[defaultIndex];
                // Interval takes only a positive int: a timeout of 0 becomes 1 ms, and one above
                // int.MaxValue is capped there.
                timer.Interval = (int)Math.Max(1, Math.Min(timeout, int.MaxValue));
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    // Stopping first keeps the timer from ticking again; setting DialogResult
                    // closes the modal form with that answer.
                    box.DialogResult = answer;
                };
                timer.Start();
                return box.ShowDialog();
            }
        }
    }
}
