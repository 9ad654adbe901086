/*
 * Draws a progress bar from two crops of the bar image: a 100x14 frame as the background, and an
 * 11-pixel-high fill in a child panel whose width equals Value.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace aIE
{
	public class C_progressBar : Panel
    {
        public MainForm C_MainForm;
        public Panel _Panel;
		private int now_Width2 = 0;
		public C_progressBar(MainForm _MainForm)
		{
            C_MainForm = _MainForm;
			this.Width = 100; 
			this.Height = 14;
			this.BackColor = Color.Transparent;
            this.BackgroundImage = C_MainForm.getImage(Properties.Resources.bar, 0, 0, 100, 14);

            _Panel = new System.Windows.Forms.Panel();
            _Panel.BackColor = Color.Transparent;
            _Panel.BackgroundImage = C_MainForm.getImage(Properties.Resources.bar, 0, 17, 100, 11);
            _Panel.Top = 1;
            _Panel.Left = 1;
            _Panel.Height = 11;
            _Panel.Width = now_Width2;

            this.Controls.Add(_Panel);
		}
		public int Value
		{
			get
			{
				return now_Width2;
			}
			set
			{
				// Clamped at 98, so the fill, which starts at x 1, ends at x 99 inside the
				// one-pixel frame.
				if (value > 98)
				{
					value = 98;
				}
				now_Width2 = value;
				_Panel.Width = now_Width2;
			}
		}
	}
}
