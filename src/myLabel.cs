/*
 * Label that paints its own text with manual line wrapping, adding LineDistance pixels (6 by
 * default) between lines.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel; 
using System.Drawing;

namespace aIE
{
    public class myLabel : Label
    {
        private int lineDistance = 6;
        public int LineDistance
        {
            get { return lineDistance; }
            set { lineDistance = value; }
        }

        public myLabel()
        {
        }
        private void InitializeComponent()
        {
        }

        public myLabel(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
        }

        /// <summary>
        /// Does not call base.OnPaint, so the base Label text is not drawn and Paint handlers are
        /// not raised. Painting also resizes the control.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;
            string Text = this.Text;
            System.Drawing.Font MyFont = this.Font;
            System.Drawing.SolidBrush MyBrush = new SolidBrush(this.ForeColor);
            SizeF SourSize = g.MeasureString(this.Text, this.Font);

            // Estimates lines from the one-line width. Text measuring 600 px in a 250 px label
            // gives 2.4, which rounds to 2, plus 1 gives 3. Height is then 3 × (line height + 6).
            int TotalLines = Convert.ToInt16(SourSize.Width / this.Width) + 1;
            this.Height = Convert.ToInt16((SourSize.Height + lineDistance) * TotalLines);
            this.AutoSize = false;
            float xPoint = 0.0f;
            StringFormat format = new System.Drawing.StringFormat();
            int LastWidthPos = 1;
            // Text.Length is only an upper bound on passes; each pass removes one drawn line from
            // Text.
            TotalLines = Text.Length;
            for (int i = 0; i < TotalLines; i++)
            {
                int j = 0;
                for (; j < Text.Length; j++)
                {
                    string testString1 = Text.Substring(0, j);
                    string testString2 = Text.Substring(0, j + 1);
                    // Finds the j where the first j characters fit and j + 1 do not, giving the
                    // longest prefix that fits the width.
                    if (g.MeasureString(testString1, this.Font).Width <= this.Width && g.MeasureString(testString2, this.Font).Width > this.Width)
                    {
                        LastWidthPos = j;
                        break;
                    }
                }
                // If no break point is found, the remainder fits, so it is drawn as the last line
                // and painting stops.
                if (j == Text.Length)
                {
                    string testString3 = Text;
                    // Line i is drawn at i × line height + i × LineDistance.
                    e.Graphics.DrawString(testString3, MyFont, MyBrush, xPoint, Convert.ToInt16(SourSize.Height * i) + i * LineDistance, format);
                    MyBrush.Dispose(); format.Dispose();
                    return;
                }
                string DrawString = Text.Substring(0, LastWidthPos);
                Text = Text.Substring(LastWidthPos);
                e.Graphics.DrawString(DrawString, MyFont, MyBrush, xPoint, Convert.ToInt16(SourSize.Height * i) + i * LineDistance, format);
            }
            MyBrush.Dispose(); format.Dispose();

        }
    }
}
