/*
 * Fetches the From, To and Subject headers of every message in a POP3 mailbox. GetNewMessages
 * connects, logs in with USER and PASS, reads the count from STAT, asks TOP n 0 for each message
 * and ends with QUIT. Command sends a line and checks the one-line reply. ReadLines collects the
 * rest of a multi-line reply. GetMessage parses the header text, and Decode turns RFC 2047 encoded
 * words into text. The reader and writer fields are shared by these methods and are only valid
 * during a GetNewMessages call.
 */
using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Web.Mail;

namespace aIE
{
    /// <summary>
    /// POP3 收信
    /// </summary>
    public class POP3
    {
        //POP3 服务器
        private string server;
        //用户名
        private string user;
        //密码
        private string password;

        private StreamReader _StreamReader;
        private StreamWriter _StreamWriter;

        public POP3(string server, string user, string password)
        {
            this.server = server;
            this.user = user;
            this.password = password;
        }

        /// <summary>
        /// 取信箱里每封信的信头 (From, To, Subject)。连不上或服务器回答 -ERR (如密码错误) 时抛出异常。
        /// </summary>
        public ArrayList GetNewMessages(int port)
        {
            ArrayList list = new ArrayList();
            // The constructor connects at once; a connect failure throws before the try, so there
            // is nothing to close.
            TcpClient _TcpClient = new TcpClient(server, port);
            try
            {
                NetworkStream _NetworkStream = _TcpClient.GetStream();
                // Replies are read in the system default code page, while commands go out as
                // ASCII.
                _StreamReader = new StreamReader(_NetworkStream, Encoding.Default);
                _StreamWriter = new StreamWriter(_NetworkStream, Encoding.ASCII);
                // POP3 lines end in CRLF, and AutoFlush sends each command before the following
                // ReadLine waits for the reply.
                _StreamWriter.NewLine = "\r\n";
                _StreamWriter.AutoFlush = true;

                // The server's greeting must also start with +OK, or the call throws before
                // logging in.
                Command(null); //欢迎信息
                Command("USER " + user);
                Command("PASS " + password);
                //+OK 信件数 总字节数
                int count = Convert.ToInt32(Command("STAT").Split(' ')[1]);
                // POP3 numbers messages from 1 to the count.
                for (int i = 1; i <= count; i++)
                {
                    //只取信头
                    Command("TOP " + i + " 0");
                    // Command has read the "+OK" status line of TOP, so ReadLines picks up the
                    // header lines that follow.
                    list.Add(GetMessage(ReadLines()));
                }
                Command("QUIT");
            }
            finally
            {
                // Runs on success and on any exception; after an error QUIT is never sent, only
                // the socket is closed.
                _TcpClient.Close();
            }
            return list;
        }

        /// <summary>
        /// 发一条命令 (null 只读回答)，回答不是 +OK 就抛出异常
        /// </summary>
        private string Command(string cmd)
        {
            if (cmd != null)
                _StreamWriter.WriteLine(cmd);
            string line = _StreamReader.ReadLine();
            // A null line means the server closed the connection; it throws like an -ERR reply,
            // with the line in the message.
            if (line == null || !line.StartsWith("+OK"))
                throw new Exception("POP3 " + server + ": " + line);
            return line;
        }

        /// <summary>
        /// 读多行回答，到单独一行 "." 为止
        /// </summary>
        private string ReadLines()
        {
            StringBuilder sb = new StringBuilder();
            string line;
            // The reply ends at a line holding only ".", which is not included.
            while ((line = _StreamReader.ReadLine()) != ".")
            {
                if (line == null)
                    throw new IOException("POP3 " + server + ": 连接已断开");
                // Dot-stuffing is undone: a data line sent as "..abc" becomes ".abc".
                if (line.StartsWith(".."))
                    line = line.Substring(1);
                sb.Append(line).Append("\r\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 从信头取 From, To, Subject，没有的为空串
        /// </summary>
        internal static MailMessage GetMessage(string head)
        {
            MailMessage message = new MailMessage();
            message.From = "";
            message.To = "";
            message.Subject = "";
            //折行接回上一行
            head = Regex.Replace(head, "\r\n[ \t]+", " ");
            foreach (string line in head.Split(new string[] { "\r\n" }, StringSplitOptions.None))
            {
                //空行后是信体
                if (line == "")
                    break;
                int i = line.IndexOf(':');
                // Lines with no colon, or a colon as the first character, are skipped.
                if (i < 1)
                    continue;
                string value = Decode(line.Substring(i + 1).Trim());
                // Names match in any letter case; when a header repeats, the last one wins.
                switch (line.Substring(0, i).Trim().ToLower())
                {
                    case "from":
                        message.From = value;
                        break;
                    case "to":
                        message.To = value;
                        break;
                    case "subject":
                        message.Subject = value;
                        break;
                }
            }
            return message;
        }

        /// <summary>
        /// 解 RFC 2047 编码字 =?字符集?B?...?= 和 =?字符集?Q?...?=，解不了的照原样
        /// </summary>
        private static string Decode(string text)
        {
            //相连的编码字之间的空白不算
            text = Regex.Replace(text, @"\?=\s+=\?", "?==?");
            // Each encoded word is replaced by its text: B takes base64, Q turns '_' into a space
            // and =XX into the byte XX (so "=41" gives 'A'), then the bytes are decoded with the
            // named charset.
            return Regex.Replace(text, @"=\?([^?]+)\?([BbQq])\?([^?]*)\?=", delegate(Match m)
            {
                try
                {
                    byte[] bytes;
                    if (m.Groups[2].Value.ToUpper() == "B")
                        bytes = Convert.FromBase64String(m.Groups[3].Value);
                    else
                        bytes = Encoding.GetEncoding("iso-8859-1").GetBytes(Regex.Replace(m.Groups[3].Value.Replace('_', ' '), "=([0-9A-Fa-f]{2})",
                            delegate(Match h) { return ((char)Convert.ToByte(h.Groups[1].Value, 16)).ToString(); }));
                    // An unknown charset or bad base64 lands in the catch, which keeps the encoded
                    // word unchanged.
                    return Encoding.GetEncoding(m.Groups[1].Value).GetString(bytes);
                }
                catch
                {
                    return m.Value;
                }
            });
        }
    }
}
