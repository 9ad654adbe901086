/*
 * Builds a 179x26 tab strip with a 16-pixel icon, a label whose text starts as the url, and a
 * close picture that starts hidden. The child controls are public fields. A SizeChanged handler
 * keeps the label width and the close picture tied to the right edge when the tab is resized.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace aIE
{
	public class C_Panel : Panel
	{
		public PictureBox _PictureBox = null;
		public System.Windows.Forms.Label _Label = null;
		public string url = "";
		public PictureBox _PictureBox_Close = null;

		public C_Panel(string Url)
		{
			url = Url;

			this.Width = 179;
			this.Height = 26;
			this.BackgroundImage = aIE.Properties.Resources.tabBack;
			this.SizeChanged += new EventHandler(C_Panel_SizeChanged);
			
			_PictureBox = new PictureBox();
			_PictureBox.Width = 16;
			_PictureBox.Height = 16;
			_PictureBox.Left = 5;
			_PictureBox.Top = 5;
			_PictureBox.BackColor = Color.Transparent;
			_PictureBox.Image = aIE.Properties.Resources.default_ico.ToBitmap();

			_Label = new System.Windows.Forms.Label();
			_Label.Text = url;
			// Label runs from x 23 to two pixels short of the right edge, so it is 179 - 25 = 154
			// wide at the default width.
			_Label.Width = this.Width - 25; 
			_Label.Left = 23;
			_Label.Top = 0;
			_Label.Padding = new System.Windows.Forms.Padding(0, 8, 0, 0);
			_Label.AutoSize = false;
			_Label.AutoEllipsis = true;
			_Label.BackColor = Color.Transparent;

			_PictureBox_Close = new PictureBox();
			_PictureBox_Close.Width = 13;
			_PictureBox_Close.Height = 13;
			// The close picture sits 18 pixels from the right edge, at x 161 by default;
			// C_Panel_SizeChanged repeats both formulas.
			_PictureBox_Close.Left = this.Width - 18;
			_PictureBox_Close.Top = 7;
			_PictureBox_Close.Visible = false;
			_PictureBox_Close.BackColor = Color.Transparent;
			_PictureBox_Close.Image = aIE.Properties.Resources.closeTab1;
			
			this.Controls.Add(_PictureBox);
			this.Controls.Add(_PictureBox_Close);
			this.Controls.Add(_Label);
		}

		private void C_Panel_SizeChanged(object sender, System.EventArgs e)
		{
			 _Label.Width = this.Width - 25;
 			_PictureBox_Close.Left = this.Width - 18;
		}

		/// <summary>
		/// Finalizer disposes the three child controls. Under Mono that can throw on the finalizer
		/// thread, which would end the process, so a failure is ignored.
		/// </summary>
		~C_Panel()
		{
			try
			{
				_Label.Dispose();
				_PictureBox.Dispose();
				_PictureBox_Close.Dispose();
			}
			catch
			{
			}
		}
	}
}
