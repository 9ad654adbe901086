// Stand-in for SnapLibrary, which draws an Internet Explorer page into a bitmap. There is no IE
// page to draw here, so the snapshot is a blank bitmap of the asked size.
using System.Drawing;

namespace SnapLibrary
{
    public class Snapshot
    {
        public Bitmap TakeSnapshot(object pUnknown, Rectangle bmpRect)
        {
            Bitmap _Bitmap = new Bitmap(bmpRect.Width, bmpRect.Height);
            using (Graphics g = Graphics.FromImage(_Bitmap))
            {
                g.Clear(Color.White);
            }
            return _Bitmap;
        }
    }
}
