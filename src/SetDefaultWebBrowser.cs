/*
 * Reads and rewrites the command that the http class under HKEY_CLASSES_ROOT uses to open web
 * links. InitDefaultBrowser takes the command from GetDefaultBrowerName and pulls out the first
 * quoted path with GetText to get the program name. SetDefaultBrowser and ResetIEDefaultBrowser
 * each write both the open command and the DDE application name. Errors become an empty string or
 * false instead of an exception.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace aIE
{
    public class SetDefaultWebBrowser
    {
        /// <summary>
        /// 获得目前默认浏览器名称
        /// </summary>
        /// <returns></returns>
        public static string InitDefaultBrowser()
        {
            string exename = "";
            string str_exe = GetDefaultBrowerName();


            try
            {
                // The lazy group stops at the next quote, so only the first quoted part is taken.
                // An unquoted or empty command yields "", FileInfo then throws, and the result is
                // empty.
                string str_exePath = GetText(str_exe, "\"(?<key>.*?)\"", 1);

                System.IO.FileInfo fi = new System.IO.FileInfo(str_exePath);

                // Removes the extension at the end of the name. For example,
                // "C:\dir\firefox.exe" gives "firefox".
                string exeName = System.IO.Path.GetFileNameWithoutExtension(fi.Name);


                exename = exeName;
            }
            catch { }

            return exename;
        }

        /// <summary>
        /// 正则表达式获得匹配值
        /// </summary>
        /// <param name="sInput"></param>
        /// <param name="sRegex"></param>
        /// <param name="iGroupIndex"></param>
        /// <returns></returns>
        public static string GetText(string sInput, string sRegex, int iGroupIndex)
        {

            // IgnorePatternWhitespace makes spaces in sRegex layout rather than part of the match,
            // so a pattern that needs a literal space must escape it.
            Regex r = new Regex(sRegex, RegexOptions.IgnoreCase | RegexOptions.Multiline | RegexOptions.IgnorePatternWhitespace);
            System.Text.RegularExpressions.Match m = r.Match(sInput);


            if (m.Success)
            {
                // An index of 0 or less returns the whole match. An index beyond the pattern's
                // groups gives an unsuccessful group whose Value is empty.
                if (iGroupIndex > 0)
                    return m.Groups[iGroupIndex].Value;
                else
                    return m.Value;
            }
            else
                return "";
        }

        /// <summary>
        /// 获得目前默认浏览器对应的Exe在注册表的位置
        /// </summary>
        /// <returns></returns>
        public static string GetDefaultBrowerName()
        {
            string nl_open = @"http\shell\open\command";
            string str_exe = string.Empty;

            try
            {
                // A missing key makes OpenSubKey return null, and a missing default value makes
                // GetValue return null. Either way the exception lands in the catch and the result
                // is empty.
                using (RegistryKey rkHttpCommand = Registry.ClassesRoot.OpenSubKey(nl_open))
                {
                    str_exe = rkHttpCommand.GetValue("").ToString();
                }
            }
            catch
            {
                str_exe = "";
            }

            return str_exe;
        }

        /// <summary>
        /// 根据指定exe设为默认浏览器
        /// </summary>
        /// <param name="browserExePath"></param>
        /// <returns></returns>
        public static bool SetDefaultBrowser(string browserExePath)
        {
            string path_command = @"http\shell\open\command";
            string path_apppGet = @"http\shell\open\ddeexec\Application";

            bool flag = false;
            try
            {
                // The value looks like "C:\dir\app.exe" "%1", where %1 stands for the link passed
                // on launch.
                string regPath = string.Format("\"{0}\" \"%1\"", browserExePath);

                // The key is opened writable. Without rights or without the key this throws and
                // the method returns false; because the two keys are written one after the other,
                // a failure on the second leaves the first already changed.
                RegistryKey rkHttpCommand = Registry.ClassesRoot.OpenSubKey(path_command, true);
                rkHttpCommand.SetValue("", regPath);
                rkHttpCommand.Close();

                System.IO.FileInfo fi = new System.IO.FileInfo(browserExePath);
                string exeName = System.IO.Path.GetFileNameWithoutExtension(fi.Name);

                rkHttpCommand = Registry.ClassesRoot.OpenSubKey(path_apppGet, true);
                rkHttpCommand.SetValue("", exeName);
                rkHttpCommand.Close();

                flag = true;
            }
            catch
            {
            }

            return flag;

        }

        /// <summary>
        /// 恢复IE浏览器设为默认
        /// </summary>
        /// <returns></returns>
        public static bool ResetIEDefaultBrowser()
        {
            string path_command = @"http\shell\open\command";
            string path_apppGet = @"http\shell\open\ddeexec\Application";
            string ieFile = @"C:\Program Files\Internet Explorer\iexplore.exe";

            bool flag = false;
            try
            {
                // Same two writes as SetDefaultBrowser, but with a fixed program path, a -- before
                // %1 and the fixed DDE name IExplore.
                string regPath = string.Format("\"{0}\" -- \"%1\"", ieFile);

                RegistryKey rkHttpCommand = Registry.ClassesRoot.OpenSubKey(path_command, true);
                rkHttpCommand.SetValue("", regPath);
                rkHttpCommand.Close();

                rkHttpCommand = Registry.ClassesRoot.OpenSubKey(path_apppGet, true);
                rkHttpCommand.SetValue("", "IExplore");
                rkHttpCommand.Close();

                flag = true;
            }
            catch
            {
            }

            return flag;

        }
    }
}
