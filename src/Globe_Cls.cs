using System.Windows.Forms;

namespace aIE
{
    public class Globe_Cls
    {
        /// <summary>
        /// 窗体内的文本框使用半角输入
        /// </summary>
        public static void SetIme(Control _Control)
        {
            foreach (Control _c in _Control.Controls)
            {
                if (_c is TextBox)
                    _c.ImeMode = ImeMode.Alpha;
                SetIme(_c);
            }
        }
    }
}
