using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Diagnostics;
using System.Threading;
namespace aIE
{
    //菜单信息
    public class ml
    {
        /// <summary>
        /// 地址
        /// </summary>
        public string url = "";
        /// <summary>
        /// 名称
        /// </summary>
        public string name = "";
        /// <summary>
        /// 个数
        /// </summary>
        public string geshou = "";
        /// <summary>
        /// 时间
        /// </summary>
        public string time = "";
        /// <summary>
        /// 获取菜单信息
        /// </summary>
        /// <param name="_url"></param>
        /// <param name="_name"></param>
        /// <param name="_geshou"></param>
        /// <param name="_time"></param>
        public ml(string _url, string _name, string _geshou, string _time)
        {
            url = _url;
            name = _name;
            geshou = _geshou;
            time = _time;
        }
    }
    /// <summary>
    /// Only the first copy builds the window. Later copies leave their command line in the
    /// registry, signal ProgramStarted and exit.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// 关联文件url地址
        /// </summary>
        public static string pathC = "";
        /// <summary>
        /// Create a EventWaitHandle object. 
        /// </summary>
        public static EventWaitHandle ProgramStarted;
        /// <summary>
        /// Sent a message of a window to cycle 
        /// </summary>
        /// <param name="hWnd"></param>
        /// <param name="Msg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <returns></returns>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);
        /// <summary>
        /// Switch Windows
        /// </summary>
        /// <param name="hWnd"></param>
        /// <returns></returns>
        [DllImport("user32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);
        /// <summary>
        /// Program start entry
        /// </summary>
        [STAThread]
        static void Main()
        {
            bool createdNew;
            // The named event is shared by every copy in the session. createdNew is true only for
            // the copy that created it, and AutoReset releases one waiter per Set.
            ProgramStarted = new EventWaitHandle(false, EventResetMode.AutoReset, "MyStartEvent", out createdNew);
            if (!createdNew)
            {
                //保存命令行参数。
                string CommandLine = Environment.CommandLine;
                // The value is written before Set so it is already in place when the event is
                // signalled. The empty value name selects the key's default value.
                Registry.SetValue("HKEY_CURRENT_USER\\Software\\aIE", "", CommandLine);
                ProgramStarted.Set();
                System.Threading.Thread.Sleep(200); //防止同时读写注册表冲突
                //如果已有进程就直接结束该进程(自己)。
                Process[] pp1 = Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName);
                Process p1;
                for (int i = 0; i < pp1.Length; i++)
                {
                    p1 = pp1[i];
                    // This copy never calls Application.Run, so it has no main window of its own.
                    // The loop only brings forward copies that do.
                    if (p1.MainWindowHandle != IntPtr.Zero)
                    {
                        //切换到该窗口
                        SetForegroundWindow(p1.MainWindowHandle);
                    }
                }
            }
            else
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new MainForm());//向应用程序提供一个主窗体
            }
        }
    }
}
