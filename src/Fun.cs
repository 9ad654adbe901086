using System.Drawing;

namespace aIE
{
    public class Fun
    {
        /// <summary>
        /// 取文件的图标
        /// </summary>
        public static Icon ExtractIcon(string path, int index)
        {
            return Icon.ExtractAssociatedIcon(path);
        }
    }
}
