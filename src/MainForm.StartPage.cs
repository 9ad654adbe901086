/*
 * Checks once a second for a due shutdown time and any due alarms, and exposes start-page
 * operations that page script calls through window.external. The check is a Windows Forms timer
 * whose tick passes the time as text to doShutDownAndClock. That method acts at most once per
 * minute, using the clockTime field. It compares the shutdown setting, then hands each alarm list
 * to doClock, which plays a track and shows a message for every matching entry. The
 * window.external methods do no work of their own: each forwards to StartPageDate, and those
 * touching shutdown or alarms pass the shared registry helper C_RWReg.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace aIE
{
    public partial class MainForm : Form
    {
        //已检查过的时间（h:mm），同一分钟只动作一次
        private string clockTime = "";

        /// <summary>
        /// 定时关机与闹钟：每秒比较当前时间与注册表中的关机时间和闹钟
        /// </summary>
        public void checkShutDownAndClock()
        {
            // The timer is a Windows Forms timer, so ticks run on the UI thread and can show
            // message boxes directly; it is never stopped, so checks continue for the form's
            // lifetime.
            Timer _Timer = new Timer();
            _Timer.Interval = 1000;
            _Timer.Tick += new EventHandler(_Clock_Tick);
            _Timer.Start();
        }

        void _Clock_Tick(object sender, EventArgs e)
        {
            // The hour has no padding and the minute has two digits, so 7:05 gives "7:05" and
            // 14:30 gives "14:30"; comparisons below are exact string equality, so stored times
            // only match in this form.
            doShutDownAndClock(DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString("00"));
        }

        void doShutDownAndClock(string now)
        {
            // With a one-second interval a minute sees up to 60 ticks; only the first one whose
            // text differs from the last checked minute gets past here, and the first tick always
            // passes because clockTime starts empty.
            if (now == clockTime)
                return;
            // Recorded before acting, so ticks that arrive while an alarm's MessageBox is open in
            // the same minute return at the guard instead of firing again.
            clockTime = now;

            //关机
            if (StartPageDate.getShutDown(C_RWReg) == now)
            {
                // A failure to start the shutdown command is swallowed so the alarm checks below
                // still run; "-s -t 60" asks Windows to shut down after 60 seconds.
                try
                {
                    Process.Start("shutdown.exe", "-s -t 60");
                }
                catch { }
            }

            //闹钟：Clock1 只响一次，Clock0 每天都响
            doClock(StartPageDate.getClock1(C_RWReg), now, "1");
            // The one-time list is handled before the daily list, so if both hold an entry for
            // this minute both fire, one-time first.
            doClock(StartPageDate.getClock0(C_RWReg), now, "0");
        }

        void doClock(string regValue, string now, string isone)
        {
            // The string "null" marks an empty alarm list.
            if (regValue == "null")
                return;
            // The value holds entries separated by '|', each "time*music*message"; for example
            // "7:30*C:\m\a.mp3*起床" fires at 7:30 with that file and text.
            string[] _Clocks = regValue.Split('|');
            for (int i = 0; i < _Clocks.Length; i++)
            {
                // Splitting into at most 3 parts keeps any '*' inside the message; entries with
                // fewer than three parts or another time are skipped.
                string[] _Clock = _Clocks[i].Split(new char[] { '*' }, 3);
                if (_Clock.Length != 3 || _Clock[0] != now)
                    continue;
                string music = _Clock[1];
                string msg = _Clock[2];
                if (isone == "1")
                {
                    // A one-time alarm is removed from storage, using the hour and minute taken
                    // from now, before it plays or shows anything.
                    StartPageDate.clearClock(C_RWReg, now.Split(':')[0], now.Split(':')[1], music, msg, isone);
                }
                if (music != "")
                {
                    try
                    {
                        // The track title is the last path segment after either slash, so
                        // "C:\m\a.mp3" becomes "a.mp3".
                        string[] _names = music.Split('/', '\\');
                        CC_Music.addMusicFromWebBrowser(music, _names[_names.Length - 1], "");
                        CC_Music.listenMusic();
                    }
                    catch { }
                }
                // Music errors are caught above, so the message is still shown when playback
                // fails; an empty music or message part just skips that step.
                if (msg != "")
                {
                    MessageBox.Show(this, msg, "闹钟");
                }
            }
        }

        //=================起始页 window.external=================
        public string getHistoryList()
        {
            return StartPageDate.S_getHistoryList(_list);
        }

        public string getNotClose()
        {
            // A non-null notCloseLast is returned as is; only otherwise is the list rebuilt from
            // notCloseList.
            return notCloseLast ?? StartPageDate.S_getNotClose(notCloseList);
        }

        public void createSCJFolder(string Name)
        {
            StartPageDate.CreateFolder(Name);
        }

        public void deleteSCJFolder(string Name)
        {
            StartPageDate.deleteFolder(Name);
        }

        public void renameSCJList(string folderName, string listName, string newName)
        {
            StartPageDate.renameList(folderName, listName, newName);
        }

        public void deleteSCJList(string folderName, string listName, string listUrl)
        {
            StartPageDate.deleteList(folderName, listName, listUrl);
        }

        public string checkSCJNewList()
        {
            return StartPageDate.checkNewList();
        }

        public string getSignValue()
        {
            return StartPageDate.getSignValue();
        }

        public void setSignValue(string value)
        {
            StartPageDate.setSignValue(value);
        }

        public string getShutDown()
        {
            return StartPageDate.getShutDown(C_RWReg);
        }

        public void setShutDown(string shi, string fen)
        {
            StartPageDate.setShutDown(C_RWReg, shi, fen);
        }

        public void clearShutDown()
        {
            StartPageDate.clearShutDown(C_RWReg);
        }

        public string getClock1()
        {
            return StartPageDate.getClock1(C_RWReg);
        }

        public string getClock0()
        {
            return StartPageDate.getClock0(C_RWReg);
        }

        public void setClock(string shi, string fen, string MusicFilePath, string msg, string isone)
        {
            StartPageDate.setClock(C_RWReg, shi, fen, MusicFilePath, msg, isone);
        }

        public void clearClock(string shi, string fen, string MusicFilePath, string msg, string isone)
        {
            StartPageDate.clearClock(C_RWReg, shi, fen, MusicFilePath, msg, isone);
        }
    }
}
