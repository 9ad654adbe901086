using System.Windows.Forms;

namespace aIE
{
	public class PictureBox_AllowDrop : PictureBox
	{
		bool pic_yes;
		/// <summary>
		/// Keeps the flag in a field and passes it to the base, which registers the drop target.
		/// </summary>
		public override bool AllowDrop
		{ 
			set
			{
				pic_yes = value;
				base.AllowDrop = value;
			}
			get
			{
				return pic_yes;
			}
		}
	}
}
