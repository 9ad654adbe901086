/*
 * Watches a mailbox and pops up a notice when new mail arrives. The constructor reads account
 * settings from email.bin beside the executable, then starts a background thread running Do and a
 * one-second UI timer. Every 30 seconds Do builds a fresh POP3 object and asks getMailList for
 * "sender|subject" strings addressed to the configured account. It compares them with the previous
 * poll, and when it finds an unseen entry it stores it in newMsgg and raises tishi. The timer tick
 * then shows that entry in a ShowMsg window and clears the flag.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections;
using System.Threading;
using System.Web.Mail;  //.NET 1.1 
using System.Net;         //Net Tools 
using System.IO;
using System.Text.RegularExpressions; //正则表达式
using System.Net.NetworkInformation; //网络
using System.Runtime.InteropServices; //DLLIMPORT
namespace aIE
{
    public class GetBindEmailMsg
    {
        /// <summary>
        /// Read once in the constructor as ASCII text with '|' separated fields; the path is fixed
        /// from the executable's folder when the object is created.
        /// </summary>
        String userinfo = Application.StartupPath+ "\\userSet\\email.bin";

        public GetBindEmailMsg()
        {
            string bindEmailInfoStr = "";
            int bindEmailInfoCount = 0;

            try
            {
                //读入文件
                bindEmailInfoStr = System.IO.File.ReadAllText(userinfo, System.Text.Encoding.ASCII); 

                // One or two fields mean only the account is given, and the server and password of
                // the application settings are used. Four or more mean account|password|server|port.
                // Exactly three sets nothing, yet polling still starts. An empty file splits into one empty field.
                bindEmailInfoCount = bindEmailInfoStr.Split('|').Length;//==1 //==3 //==4

                //从服务器获得配置信息
                if (bindEmailInfoCount > 0 && bindEmailInfoCount < 3)
                {
                    //Email : 1 字段  邮箱账户
                    userName = "admin";
                    user = bindEmailInfoStr.Split('|')[0].ToString();
                    pwd = Properties.Settings.Default.bindEmailPwd;
                    pop3 = Properties.Settings.Default.bindEmailPop3;
                    port = 110;
                }
                //从本地文件获得配置信息
                else if (bindEmailInfoCount > 3)
                {
                    //Email : 1 字段  邮箱账户
                    userName = bindEmailInfoStr.Split('|')[0].ToString().Split('@')[0];
                    user = bindEmailInfoStr.Split('|')[0].ToString();
                    pwd = bindEmailInfoStr.Split('|')[1].ToString();
                    pop3 = bindEmailInfoStr.Split('|')[2].ToString();
                    port = Convert.ToInt32(bindEmailInfoStr.Split('|')[3].ToString());
                }
            }
            catch
            {
                // Any failure in reading or parsing, such as a missing file or a non-numeric
                // fourth field, returns before the thread and timer start, so no mail is ever
                // polled.
                return; 
            }


            //启动一个新线程，专门检查新信件。
            Thread thread = new Thread(new ThreadStart(Do));
            // As a background thread, the endless polling loop does not keep the process alive
            // once the foreground threads end.
            thread.IsBackground = true;
            thread.Start();

            // A Windows Forms timer raises Tick through the message loop of the thread that
            // created it, so ShowMsg is built there and not on the polling thread, which only sets
            // fields.
            System.Windows.Forms.Timer _Timer = new System.Windows.Forms.Timer();
            _Timer.Interval = 1000;
            _Timer.Tick += new EventHandler(_Timer_Tick);
            _Timer.Start();
        }

        void _Timer_Tick(object sender, EventArgs e)
        {
            // tishi and newMsgg are written by Do on the polling thread. One popup is shown per
            // raised flag, and a flag raised twice between ticks shows only the latest newMsgg.
            if (tishi)
            {
                ShowMsg sg = new ShowMsg(newMsgg);
                sg.Show();
                tishi = false;
            }
        }

        //服务器账号和密码
        private string userName;
        //邮箱账号
        private string user;
        //密码
        private string pwd;
        //端口
        private int port;
        //POP3 服务器
        private string pop3;

        /// <summary>
        /// POP3认证处理类
        /// </summary>
        private POP3 _pop3;

        /// <summary>
        /// Entries of the previous poll. This stays null until the first poll completes, so the
        /// first list only sets the baseline and raises nothing.
        /// </summary>
        private ArrayList NewMessages_ArrayList = null;
        private string newMsgg = "";
        private bool tishi = false;

        private void Do()
        {
            while (true)
            {
                // A new POP3 object is made each cycle and is given userName, not user; user is
                // used only to filter recipients in getMailList.
                _pop3 = new POP3(pop3, userName, pwd);

                ArrayList NowMessages_ArrayList;
                try
                {
                    NowMessages_ArrayList = getMailList();
                }
                catch
                {
                    // An exception from the POP3 call (no connection, a wrong password) ends this
                    // thread only; uncaught it would end the whole process since .NET 2.0.
                    return;
                }

                if (null != NewMessages_ArrayList)
                {
                    // Example: previous ["a|Hi"] and current ["a|Hi", "c|New", "d|X"] set newMsgg
                    // to "c|New" and stop the loop. "d|X" becomes part of the baseline below and
                    // is not reported on a later poll.
                    for (int i = 0; i < NowMessages_ArrayList.Count; i++)
                    {
                        bool isNew = true;
                        String str = NowMessages_ArrayList[i].ToString();
                        for (int j = 0; j < NewMessages_ArrayList.Count; j++)
                        {
                            String old = NewMessages_ArrayList[j].ToString();
                            if (old == str)
                            {
                                isNew = false;
                                break;
                            }
                        }
                        if (isNew)
                        {
                            newMsgg = str;
                            tishi = true;
                            break;
                        }
                    }
                }

                NewMessages_ArrayList = NowMessages_ArrayList;

                // The thirty seconds are counted after the comparison, not from the start of the
                // last poll.
                Thread.Sleep(30000);
            }
        }

        private System.Collections.ArrayList getMailList()
        {
            
            // Exceptions from the POP3 call are not caught here; Do ends the polling thread on them.
            ArrayList list = _pop3.GetNewMessages(port);
            ArrayList list_allMsgs = new ArrayList();
            for (int i = 0; i < list.Count; i++)
            {
                MailMessage message1 = (MailMessage)list[i];


                string _to = string.Empty;

                if (message1.To.ToString().Contains("<"))
                {
                    _to = message1.To.ToString().Split('<', '>')[1];
                }
                else
                {
                    _to = message1.To.ToString();
                }


                string _from = string.Empty;

                if (message1.From.ToString().Contains("<"))
                {
                    _from = message1.From.ToString().Split('<', '>')[1];
                }
                else
                {
                    _from = message1.From.ToString();
                }

                string _subject = message1.Subject.ToString();

              

                // Only messages whose To address equals the account, ignoring case, are kept. Each
                // entry has the form sender|subject, which is what Do compares and ShowMsg
                // receives.
                if (_to.ToLower() == user.ToLower())
                {
                    list_allMsgs.Add(_from + "|" + _subject); 

                }

            }

            return  list_allMsgs;
        }
    }
}
