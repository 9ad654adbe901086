using System;
using System.Text;

namespace aIE
{
    public class Int_10_to_16_And_16_0
    {
        public static string GetJinZiShu(string Str16,int shu)
        {
            // With shu 16 the input is read as decimal and written as upper-case hex, so "255"
            // gives "FF". A parse failure is swallowed, and since shu is not 10 the method returns
            // an empty string.
            if (shu == 16)
            {
                try
                {
                    int i_16 = int.Parse(Str16);
                    return int.Parse(Str16).ToString("X");
                }
                catch
                {
                }
            }
            // With shu 10 the input is read as hex digits without a 0x prefix, so "FF" gives
            // "255", and "FFFFFFFF" gives "-1" because the result is a signed int. A bad input
            // here throws to the caller; any other shu returns empty.
            if (shu == 10)
            {
                int i_10 = int.Parse(Str16, System.Globalization.NumberStyles.AllowHexSpecifier);
                return i_10.ToString();
            }


            return "";
        }


        /// <summary>  
        /// 中文转Unicode  
        /// </summary>    
        /// <returns></returns>    
        public static string GBToUnicode(string text)
        {
            byte[] bts = Encoding.Unicode.GetBytes(text);
            string r = "";
            string tmp;
            tmp = "";
            for (int i = 0; i < bts.Length; i++)
            {
                if (i % 2 == 0)
                {
                    tmp = Convert.ToString(bts[i], 16);
                    if (tmp.Length < 2) tmp = "0" + tmp;
                }
                else
                {
                    string tmp1 = Convert.ToString(bts[i], 16);
                    if (tmp1.Length < 2) tmp1 = "0" + tmp1;
                    r += @"\u" + tmp1 + tmp;
                }

            }
            return r;
        }

        /// <summary>  
        /// Unicode转中文  
        /// </summary>  
        /// <returns></returns>  
        public string UnicodeToGB(string text)
        {
            System.Text.RegularExpressions.MatchCollection mc = System.Text.RegularExpressions.Regex.Matches(text, "([\\w]+)|(\\\\u([\\w]{4}))");
            if (mc != null && mc.Count > 0)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                foreach (System.Text.RegularExpressions.Match ma in mc)
                {
                    var temp = ma.Value;
                    // 不是 \uXXXX 的字母、数字原样留下
                    if (!ma.Groups[2].Success)
                    {
                        sb.Append(temp);
                        continue;
                    }
                    var t1 = temp.Substring(2);
                    var b = new byte[2];
                    var n = Convert.ToInt32(t1.Substring(0, 2), 16);
                    var n1 = Convert.ToInt32(t1.Substring(2), 16);
                    b[0] = (byte)n1;
                    b[1] = (byte)n;
                    sb.Append(Encoding.Unicode.GetString(b));
                }
                return sb.ToString();
            }
            else
            {
                return text;
            }
        }

        /// <summary>
        /// 把中文转为UrlEncode编码，url传参中文编码不一致问题
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string GBToUTF8(string text)
        {
            byte[] bts = Encoding.GetEncoding("utf-8").GetBytes(text);
            string r = "";
            // Every UTF-8 byte is written as % and two upper-case hex digits, ASCII letters
            // included, so "A" gives "%41".
            foreach (byte b in bts) r += string.Format("%{0:X2}", b);
            return r;

        }

        /// <summary>
        /// UTF-8编码转GB2312编码
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string UTF8ToGB2312(string str)
        {
            try
            {
                // Converts the string's UTF-8 bytes into GB2312 bytes and decodes those as GB2312.
                // Any exception, such as an encoding GetEncoding cannot supply, returns empty
                // text.
                System.Text.Encoding utf8 = System.Text.Encoding.GetEncoding(65001);
                System.Text.Encoding gb2312 = System.Text.Encoding.GetEncoding("gb2312");
                byte[] _utf8 = utf8.GetBytes(str);
                byte[] _gb2312 = System.Text.Encoding.Convert(utf8, gb2312, _utf8);
                return gb2312.GetString(_gb2312);
            }
            catch
            { return ""; }
        }
        /// <summary>
        /// GB2312编码转UTF-8编码
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string GB2312ToUTF8(string str)
        {
            try
            {

                // Mirror of UTF8ToGB2312: GB2312 bytes are converted to UTF-8 and decoded as
                // UTF-8, with empty text on any exception.
                System.Text.Encoding utf8 = System.Text.Encoding.GetEncoding(65001);
                System.Text.Encoding gb2312 = System.Text.Encoding.GetEncoding("gb2312");
                byte[] _gb2312 = gb2312.GetBytes(str);
                byte[] _utf8 = System.Text.Encoding.Convert(gb2312, utf8, _gb2312);
                return utf8.GetString(_utf8);
            }
            catch
            { return ""; }
        }
    }

}
