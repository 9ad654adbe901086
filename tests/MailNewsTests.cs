/*
 * Runs loopback servers for the program's mail and news code. Responder accepts connections one at
 * a time on a background thread and hands each one to a handler. Pop3Responder answers POP3
 * commands from its Mails array and logs what it hears. The news tests put a GB2312 HTTP server in
 * place as WebRequest.DefaultWebProxy, so requests to the absolute addresses reach it. MailTests
 * cover header decoding, the mailbox polling that GetBindEmailMsg starts, the popup and the domain
 * map, and NewsTests cover list parsing and timer rounds of News against a live MainForm.
 */
#pragma warning disable 618 // System.Web.Mail.MailMessage, as the program uses it
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web.Mail;
using System.Windows.Forms;
using Xunit;

namespace aIE.Tests
{
    static class Responder
    {
        // 127.0.0.1 上的测试应答端：每个连接交给 handle，返回端口 (0 为任选)
        public static int Listen(Action<TcpClient> handle, int port = 0)
        {
            // With port 0 the OS picks a free port, and the real one is read back from
            // LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                // A single thread serves clients in turn, so a second client waits until the first
                // handler returns.
                while (true)
                    using (TcpClient c = listener.AcceptTcpClient())
                        handle(c);
            }) { IsBackground = true }.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }
    }

    // 测试用的 POP3 服务器：照 Mails (每封信的信头) 回答，收到的命令记在 Log
    class Pop3Responder
    {
        /// <summary>
        /// The test swaps the whole array between polling rounds while the server thread reads it.
        /// Serve copies the reference once per command, so each reply comes from a single array.
        /// </summary>
        public volatile string[] Mails;
        public List<string> Log = new List<string>();
        public int Port;

        public Pop3Responder(params string[] mails) : this(0, mails) { }

        public Pop3Responder(int port, params string[] mails)
        {
            Mails = mails;
            Port = Responder.Listen(Serve, port);
        }

        /// <summary>
        /// The log is shared with the server thread, so it is copied under the same lock it is
        /// written under.
        /// </summary>
        public string[] Commands() { lock (Log) return Log.ToArray(); }

        void Serve(TcpClient c)
        {
            StreamReader r = new StreamReader(c.GetStream());
            StreamWriter w = new StreamWriter(c.GetStream()) { NewLine = "\r\n", AutoFlush = true };
            w.WriteLine("+OK ready");
            string line;
            while ((line = r.ReadLine()) != null)
            {
                lock (Log) Log.Add(line);
                string[] a = line.Split(' ');
                string[] mails = Mails;
                // Only the password pw is accepted, and any other gets an -ERR [AUTH] line. STAT
                // gives the message count, and TOP n returns mail n (counting from 1) as headers,
                // a blank line and the closing dot.
                if (a[0] == "PASS" && a[1] != "pw") w.WriteLine("-ERR [AUTH] Authentication failed.");
                else if (a[0] == "STAT") w.WriteLine("+OK " + mails.Length + " 999");
                else if (a[0] == "TOP") w.Write("+OK\r\n" + mails[int.Parse(a[1]) - 1] + "\r\n\r\n.\r\n");
                else w.WriteLine("+OK");
                // QUIT gets its +OK before the connection closes.
                if (a[0] == "QUIT") break;
            }
        }
    }

    public class MailTests
    {
        static string Mail(string from, string to, string subject)
        {
            return "From: " + from + "\r\nTo: " + to + "\r\nSubject: " + subject;
        }

        [Fact]
        public void GetNewMessages_ReadsTheHeadersOfEveryMessage()
        {
            Pop3Responder pop = new Pop3Responder(
                "Received: x\r\nFrom: =?gb2312?B?1cXI/Q==?= <zhang@example.test>\r\nTO: Alice <alice@example.test>\r\nSubject: =?utf-8?Q?=E4=BD=A0=E5=A5=BD_a?=\r\n =?gb2312?B?ysC95w==?=",
                "X-Other: From: nobody\r\nSubject: =?no-such-charset?B?eA==?=");
            ArrayList list = new POP3("127.0.0.1", "alice", "pw").GetNewMessages(pop.Port);

            // Each message gets one TOP n 0, which asks for headers only, and QUIT follows.
            Assert.Equal(new[] { "USER alice", "PASS pw", "STAT", "TOP 1 0", "TOP 2 0", "QUIT" }, pop.Commands());
            // Encoded words in gb2312 and utf-8 are decoded, the folded Subject line is joined,
            // and the header name TO matches. The second mail has From only inside another
            // header's value, so From and To stay empty, and an unknown charset leaves its encoded
            // word as it is.
            MailMessage m1 = (MailMessage)list[0], m2 = (MailMessage)list[1];
            Assert.Equal("张三 <zhang@example.test>", m1.From);
            Assert.Equal("Alice <alice@example.test>", m1.To);
            Assert.Equal("你好 a世界", m1.Subject);
            Assert.Equal(new[] { "", "", "=?no-such-charset?B?eA==?=" }, new[] { m2.From, m2.To, m2.Subject });
        }

        [Fact]
        public void GetNewMessages_WrongPasswordThrowsAfterPass()
        {
            Pop3Responder pop = new Pop3Responder(Mail("a@b", "c@d", "s"));
            // The error is a plain Exception carrying the server's line, and it is thrown before
            // STAT or QUIT is sent.
            Exception e = Assert.Throws<Exception>(() => new POP3("127.0.0.1", "alice", "bad").GetNewMessages(pop.Port));
            Assert.Contains("-ERR [AUTH]", e.Message);
            Assert.Equal(new[] { "USER alice", "PASS bad" }, pop.Commands());
        }

        /// <summary>
        /// The path is built from the program's startup folder, as the program reads it.
        /// </summary>
        static string EmailBin = Path.Combine(Application.StartupPath, "userSet", "email.bin");

        // userSet\email.bin 只在 GetBindEmailMsg 创建时读一次
        static void Bind(string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(EmailBin));
            File.WriteAllText(EmailBin, text);
            // The file is deleted straight after the constructor. The poller keeps the values it
            // read, and later tests see no binding.
            new GetBindEmailMsg();
            File.Delete(EmailBin);
        }

        // 30 秒一轮：第一轮只记下已有的信，第二轮里第一封新的、收件人是本账户的信弹出提示
        [Fact]
        public void BoundMailbox_PopsUpTheFirstNewMessageForTheAccount()
        {
            string old = Mail("Old <old@example.test>", "alice@example.test", "旧信");
            Pop3Responder pop = new Pop3Responder(old);
            // The fields are account|password|server|port. USER sends the part before @ with its
            // case kept.
            Bind("Alice@Example.test|pw|127.0.0.1|" + pop.Port);
            // The first round only records the mails it sees, and it ends with QUIT.
            Assert.True(AppWindow.Pump(() => Array.IndexOf(pop.Commands(), "QUIT") >= 0, 10000));
            Assert.Equal("USER Alice", pop.Commands()[0]);
            // In the second round the old mail counts as seen and the mail to someone else is
            // skipped. The next mail is to the account, whose case differs, and it is the one
            // shown. The last is also new, but only the first new match pops up.
            pop.Mails = new[] { old,
                Mail("Carol <carol@example.test>", "Someone <someone@example.test>", "别人的信"),
                Mail("Bob <bob@example.test>", "Alice <alice@example.test>", "新信一"),
                Mail("dave@example.test", "alice@example.test", "新信二") };

            // 40 seconds covers one 30-second round.
            Assert.True(AppWindow.Pump(() => FindShowMsg() != null, 40000));
            ShowMsg sg = FindShowMsg();
            // The sender shows as the bare address without its display name.
            Assert.Contains("发件人：bob@example.test", Texts(sg));
            Assert.Contains("主题：新信一", Texts(sg));
            sg.Close();
        }

        [Fact]
        public void BoundMailbox_WrongPasswordEndsOnlyThePolling()
        {
            Pop3Responder pop = new Pop3Responder(Mail("a@b", "alice@example.test", "s"));
            Bind("alice@example.test|bad|127.0.0.1|" + pop.Port);
            // After the failed PASS, half a second more brings no STAT and no retry, while the
            // program itself goes on.
            Assert.True(AppWindow.Pump(() => pop.Commands().Length == 2, 10000));
            Thread.Sleep(500);
            Assert.Equal(new[] { "USER alice", "PASS bad" }, pop.Commands());
        }

        // 只有账户一栏：服务器和密码取自应用程序设置 (这里指向本机)，以 admin 登录 110 端口
        [Fact]
        public void BoundAccountOnly_LogsInWithTheServerAndPasswordOfTheSettings()
        {
            // Settings is internal, so the Default instance is reached by reflection. The values
            // change in memory only.
            System.Configuration.SettingsBase settings = (System.Configuration.SettingsBase)typeof(POP3).Assembly
                .GetType("aIE.Properties.Settings").GetProperty("Default").GetValue(null);
            settings["bindEmailPop3"] = "127.0.0.1";
            settings["bindEmailPwd"] = "pw";
            // Binding the account alone makes the program use port 110, so the responder has to
            // take that port.
            Pop3Responder pop = new Pop3Responder(110, Mail("a@b", "alice@example.test", "s"));
            Bind("alice@example.test");
            Assert.True(AppWindow.Pump(() => Array.IndexOf(pop.Commands(), "QUIT") >= 0, 10000));
            // The login is admin whatever the bound account.
            Assert.Equal(new[] { "USER admin", "PASS pw", "STAT", "TOP 1 0", "QUIT" }, pop.Commands());
        }

        static ShowMsg FindShowMsg()
        {
            return Application.OpenForms.OfType<ShowMsg>().FirstOrDefault();
        }

        internal static List<string> Texts(Control c)
        {
            return c.Controls.Cast<Control>().Select(x => x.Text).ToList();
        }

        [Fact]
        public void ShowMsg_SplitsFromAndSubjectAtBottomRightAndClosesOnClick()
        {
            // Only the first '|' splits, so the rest, bar included, becomes the subject.
            ShowMsg sg = new ShowMsg("bob@example.test|主题|带竖线");
            sg.Show();
            Assert.Equal(new List<string> { "新邮件", "×", "发件人：bob@example.test", "主题：主题|带竖线" }, Texts(sg));
            Rectangle area = Screen.PrimaryScreen.WorkingArea;
            // The popup lies inside the working area and within 10 pixels of its bottom-right
            // corner.
            Assert.True(area.Contains(sg.Bounds) && sg.Right > area.Right - 10 && sg.Bottom > area.Bottom - 10);
            // The second control is the × label. Its protected OnClick is found because Call also
            // searches non-public members.
            AppWindow.Call(sg.Controls[1], "OnClick", EventArgs.Empty);
            Assert.True(sg.IsDisposed);
        }

        [Theory]
        [InlineData("163.com", "pop.163.com|110|false")]
        [InlineData("vip.qq.com", "pop.qq.com|110|false")]
        [InlineData("QQ.com", "")]
        [InlineData(null, "")]
        public void PopEmail_MapsAKnownDomainExactly(string domain, string result)
        {
            // Matching is exact, so QQ.com and null both give the empty string. A known domain
            // gives server|port|flag.
            Assert.Equal(result, pop_Email.popEmail(domain));
        }
    }

    public class NewsTests
    {
        // 测试用的 HTTP 代理：按完整地址回答 Pages 里的 GB2312 页面
        static Dictionary<string, string> Pages = new Dictionary<string, string>();
        /// <summary>
        /// Through a proxy the request line carries the full URL, which is used as the key. Headers
        /// are read up to the blank line, and unknown URLs get a 404 with an empty body.
        /// </summary>
        static int Port = Responder.Listen(c =>
        {
            StreamReader r = new StreamReader(c.GetStream());
            string url = r.ReadLine().Split(' ')[1], body;
            while (r.ReadLine() != "") { }
            lock (Pages) Pages.TryGetValue(url, out body);
            byte[] data = System.Text.Encoding.GetEncoding("gb2312").GetBytes(body ?? "");
            byte[] head = System.Text.Encoding.ASCII.GetBytes((body == null ? "HTTP/1.0 404 NF" : "HTTP/1.0 200 OK")
                + "\r\nContent-Type: text/html; charset=gb2312\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n");
            c.GetStream().Write(head, 0, head.Length);
            c.GetStream().Write(data, 0, data.Length);
        });

        static void SetLists(string li, string feed)
        {
            lock (Pages)
            {
                // The list page has a headline block, one a02 list with the given items, and then,
                // after the line02 div, another list whose item must be ignored.
                Pages["http://sc.sina.com.cn/browser/list.xml"] = "<headline>\r\n <title>头条 新闻/一</title>\r\n <link>http://n.example/1</link>\r\n</headline>\r\n"
                    + "<ul class=\"a02\">" + li + "</ul>\r\n<div class=\"line02\"></div><ul class=\"a02\"><li><a href=\"http://n.example/x\">列表外</a></li></ul>";
                // The feed holds records of title$url separated by '|'.
                Pages["http://feed.example/AIE/aie/default2.aspx"] = feed;
            }
        }

        static void Run(Action f)
        {
            // The old proxy comes back even if f throws, so other tests go direct again.
            IWebProxy old = WebRequest.DefaultWebProxy;
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", Port);
            try { f(); }
            finally { WebRequest.DefaultWebProxy = old; }
        }

        static string Show(ArrayList list)
        {
            return string.Join("\n", list.Cast<Mnews>().Select(n => n.title + " " + n.url));
        }

        // 弹窗：带着新闻地址标签的 PictureBox
        static List<PictureBox> Popups(MainForm form)
        {
            // A popup is any PictureBox holding a label whose Tag is a news address.
            return form.Controls.OfType<PictureBox>().Where(c => c.Controls.OfType<Label>().Any(x => ("" + x.Tag).StartsWith("http://n.example/"))).ToList();
        }

        [Fact]
        public void GetNews_ReadsHeadlineListAndFeedRecords()
        {
            SetLists("<li><a href=\"http://n.example/2\">列表 二</a></li>\r\n<li><a href=\"http://n.example/3\">列表三</a></li>",
                "<!-- 没有美元符的记录 -->|\r\n快讯一$http://n.example/4|  |\r\n快讯 二$http://n.example/5|");
            ArrayList list = null;
            // getNews works with no form.
            Run(() => list = new News(null).getNews());
            // Headline and list titles lose spaces and the slash, so "头条 新闻/一" becomes 头条新闻一. Feed
            // titles keep their inner spaces, and feed records without $ or with only blanks are
            // skipped.
            Assert.Equal("头条新闻一 http://n.example/1\n列表二 http://n.example/2\n列表三 http://n.example/3\n快讯一 http://n.example/4\n快讯 二 http://n.example/5", Show(list));
        }

        // 每 5 分钟一轮：第一条没见过的标题滑出弹窗，正文取标记后去掉标签和空白的前 50 个字
        [Fact]
        public void Poll_ShowsTheFirstUnseenTitleWithFiftyCharactersOfItsPage()
        {
            MainForm form = AppWindow.Open();
            try
            {
                News news = new News(form);
                SetLists("<li><a href=\"http://n.example/2\">列表二</a></li>", "快讯一$http://n.example/4|");
                // This baseline stands for the previous round's titles.
                Run(() => news.ArrayList_New = news.getNews());
                SetLists("<li><a href=\"http://n.example/6\">新的一条</a></li><li><a href=\"http://n.example/2\">列表二</a></li>",
                    "快讯新$http://n.example/7|快讯一$http://n.example/4|");
                // The page body is taken from the div with this margin style. Tags, &nbsp;, line
                // breaks, the tab and spaces are stripped, leaving 正文 and 开头 (4 characters), 10
                // digits and 36 of the 字, which makes 50. Four spaces go in front.
                lock (Pages) Pages["http://n.example/6"] = "<p>前言</p><div style=\"margin: 5px 10px 0;\">\r\n　<b>正文</b>&nbsp;开头 0123456789\t"
                    + new string('字', 40) + "</div>" + new string('x', 4000);
                Run(() => AppWindow.Call(news, "_Timer_Tick", null, EventArgs.Empty));

                PictureBox pop = Assert.Single(Popups(form));
                List<string> texts = MailTests.Texts(pop);
                Assert.Contains("新的一条", texts);
                Assert.Contains("    正文开头0123456789" + new string('字', 36), texts);
                // ArrayList_New becomes the latest list, with the new title in its page order.
                Assert.Equal("头条新闻一 http://n.example/1\n新的一条 http://n.example/6\n列表二 http://n.example/2\n快讯新 http://n.example/7\n快讯一 http://n.example/4",
                    Show(news.ArrayList_New));
                // The popup slides open until it is 150 pixels tall.
                Assert.True(AppWindow.Pump(() => pop.Height == 150, 5000));

                // 再取一次没有新标题：不再弹出
                Run(() => AppWindow.Call(news, "_Timer_Tick", null, EventArgs.Empty));
                Assert.Single(Popups(form));

                // 点标题：在新标签打开，弹窗关闭
                int tabs = form.CC_WebBrowser.C_ArrayList.Count;
                // The handler takes the clicked label as sender, and the label's Tag holds the
                // address to open.
                AppWindow.Call(news, "_Label2_Click", pop.Controls[texts.IndexOf("新的一条")], EventArgs.Empty);
                Assert.Equal(tabs + 1, form.CC_WebBrowser.C_ArrayList.Count);
                Assert.True(pop.IsDisposed);
            }
            finally
            {
                form.Close();
            }
        }
    }
}
