/*
 * Browser control that turns on double-buffered painting and passes four message numbers straight
 * to DefWndProc instead of the control's own handler. Once the native IWebBrowser2 is attached, it
 * sets Silent on it so the browser shows no dialog boxes.
 */
using System.Windows.Forms;
using SHDocVw;
namespace aIE
{
    public class WebBrowser : System.Windows.Forms.WebBrowser
    {
        private IWebBrowser2 Iwb2;
        public WebBrowser()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            DoubleBuffered = true;
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg)
            {
                case 33:
                case 513:
                case 516:
                case 519:
                    DefWndProc(ref m);
                    break;
                default:
                    base.WndProc(ref m);
                    break;
            }
        }

        protected override void AttachInterfaces(object nativeActiveXObject)
        {
            Iwb2 = (IWebBrowser2)nativeActiveXObject;
            Iwb2.Silent = true;
            // Silent is set before the base class attaches its own interfaces; DetachInterfaces
            // drops the reference before the base releases them.
            base.AttachInterfaces(nativeActiveXObject);
        }

        protected override void DetachInterfaces()
        {
            Iwb2 = null;
            base.DetachInterfaces();
        }
    }
}
