/*
 * Acts as a screen color picker. The constructor copies the primary screen into bmp while the form
 * is still hidden, then shows that copy as the background of a borderless, topmost, maximized
 * form. A left click reads the pixel under the cursor from the copy and passes the color to
 * C_Color.doColor. Any click or Escape then closes and disposes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace aIE
{
    public class getColorClass : Form
    {
        private System.ComponentModel.IContainer components = null;
        private Bitmap bmp = null;
        private C_Color CC_Color;

        private string result = "";

        public getColorClass(C_Color _C_Color)
        {
            CC_Color = _C_Color;
            // Taken before the form appears, so the copy shows only what was on screen before the
            // picker.
            GetScreenBmp();
            InitializeComponent();
            CustomInitialize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The form owns the screenshot, so it is released with the form.
            if (disposing && (bmp != null))
            {
                bmp.Dispose();
            }
            base.Dispose(disposing);
        }

        private void GetScreenBmp()
        {
            Screen sc = Screen.PrimaryScreen;
            if (bmp == null)
            {
                bmp = new Bitmap(sc.Bounds.Width, sc.Bounds.Height);
            }
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.CopyFromScreen(Point.Empty, Point.Empty, sc.Bounds.Size);
                g.DrawImage(bmp, Point.Empty);
            }
            this.BackgroundImage = bmp;
        }

        private void CustomInitialize()
        {

            this.WindowState = FormWindowState.Maximized;
            this.FormBorderStyle = FormBorderStyle.None;
            this.TopMost = true;
            this.ShowInTaskbar = false;
            this.ControlBox = false;
            this.Cursor = System.Windows.Forms.Cursors.Hand;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MouseDown += new MouseEventHandler(Form_Color_taking_MouseDown);

        }

        private void Form_Color_taking_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // The form fills the primary screen without a border, so client coordinates line
                // up with pixels of the copy.
                Point p = this.PointToClient(Control.MousePosition);
                Color c = bmp.GetPixel(p.X, p.Y);
                result = c.ToString();
                CC_Color.doColor(c);
            }

            // Any button closes the picker; only the left button picks a color.
            Close();
            this.Dispose();
        }

        /// <summary>
        /// Escape cancels without calling doColor.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == System.Windows.Forms.Keys.Escape)
            {
                Close();
                this.Dispose();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        private void toolStripMenuItem_quit_Click(object sender, EventArgs e)
        {
            Close();
            this.Dispose();
        }

        private void toolStripMenuItem_show_Click(object sender, EventArgs e)
        {
            this.Visible = true;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // getColorClass
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(287, 266);
            this.Name = "getColorClass";
            this.Text = "getColorClass";
            this.ResumeLayout(false);
        }
    }
}
