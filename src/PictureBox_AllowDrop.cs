using System.Windows.Forms;

namespace aIE
{
	public class PictureBox_AllowDrop : PictureBox
	{
		bool pic_yes;
		/// <summary>
		/// Only stores the flag in a field; the base AllowDrop is never set.
		/// </summary>
		public override bool AllowDrop
		{ 
			set
			{
				pic_yes = value;
			}
			get
			{
				return pic_yes;
			}
		}
	}
}
