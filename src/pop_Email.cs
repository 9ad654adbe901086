/*
 * Maps a mail domain to a settings string with three '|'-separated fields: a host name, a number
 * and a text flag.
 */
using System.Windows.Forms;

namespace aIE
{
    public class pop_Email
    {

        /// <summary>
        /// Matching is exact and case-sensitive. Any other domain, including null, returns an empty
        /// string, which callers must check before splitting.
        /// </summary>
        public static string popEmail(string txtName)
        {
            string result = string.Empty;
            switch (txtName)
            {
                case "163.com":
                    result = "pop.163.com|110|false";
                    break;
                case "126.com":
                    result = "pop.126.com|110|false";
                    break;
                case "yeah.net":
                    result = "pop3.yeah.net|110|false";
                    break;
                case "sohu.com":
                    result = "pop3.sohu.com|110|false";
                    break;
                case "sina.com.cn":
                    result = "pop3.sina.com.cn|110|false";
                    break;
                case "tom.com":
                    result = "pop.tom.com|110|false";
                    break;
                case "sogou.com":
                    result = "pop3.sogou.com|110|false";
                    break;
                case "139.com":
                    result = "pop.139.com|110|false";
                    break;
                case "qq.com":
                    result = "pop.qq.com|110|false";
                    break;
                // This subdomain shares the host of its parent domain.
                case "vip.qq.com":
                    result = "pop.qq.com|110|false";
                    break;

            }
            return result;
        }
    }
}
