/*
 * Builds a fixed-size dialog with no control box that shows a localized wait message above a
 * marquee bar, and tells subscribers when painting has settled. The constructor lays out the
 * controls. OnPaint counts paints, forces a second paint after the first, and raises SecondPaint
 * on that second pass.
 */
using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Common.Forms
{
    /// <summary>
    /// A "please wait" window with a marquee progress bar.
    /// </summary>
    public class FrmProgressForm : Form
    {
        /// <summary>
        /// Raised once, on the second paint, while the window is visible.
        /// </summary>
        public event EventHandler SecondPaint;

        private int paintCount = 0;

        public FrmProgressForm()
        {
            Trace.LogEnter("FrmProgressForm", "FrmProgressForm");
            ResourceManager resources = new ResourceManager("Zentevik.GALNENIA.SpeechExec.Common.Resources.Strings", typeof(FrmProgressForm).Assembly);

            Label label = new Label();
            label.Text = resources.GetString("PleaseWait");
            label.TextAlign = ContentAlignment.MiddleCenter;
            label.Dock = DockStyle.Top;
            label.Height = 40;

            ProgressBar progressBar = new ProgressBar();
            progressBar.Style = ProgressBarStyle.Marquee;
            progressBar.Dock = DockStyle.Bottom;

            Controls.Add(label);
            Controls.Add(progressBar);
            ClientSize = new Size(300, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
        }

        /// <summary>
        /// The first paint invalidates the window, so a second paint always follows. SecondPaint
        /// fires on that second pass only, and later paints just keep counting. A handler added
        /// after the second paint is therefore never called.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            paintCount++;
            if (paintCount == 1)
                Invalidate();
            else if (paintCount == 2 && SecondPaint != null)
                SecondPaint(this, EventArgs.Empty);
        }
    }
}
