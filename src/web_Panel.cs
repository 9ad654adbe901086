/*
 * A panel that turns on double buffering and all-in-WM_PAINT painting, which reduces flicker when
 * it redraws.
 */
using System.Windows.Forms;

namespace aIE
{
    /// <summary>
    /// 每个标签的浏览器所在的面板
    /// </summary>
    public class web_Panel : Panel
    {
        public web_Panel()
        {
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.DoubleBuffer, true);
        }
    }
}
