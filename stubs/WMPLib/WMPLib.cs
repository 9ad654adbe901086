// Stand-in for Windows Media Player (AxWMPLib's control, WMPLib's types): only the members aIE
// calls. It plays no sound: it keeps the URL, volume and state, and raises PlayStateChange
// (10 ready, 3 playing, 2 paused, 1 stopped, 8 media ended) as the URL and Ctlcontrols change it;
// a track ends when its duration is over. The duration of a local .mp3 is its size over the bit
// rate of its first frame (constant bit rate); anything else lasts 30 s.
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace WMPLib
{
    public interface IWMPSettings
    {
        bool autoStart { get; set; }
        int volume { get; set; }
    }

    public interface IWMPControls
    {
        void play();
        void pause();
        void stop();
    }
}

namespace AxWMPLib
{
    public class _WMPOCXEvents_PlayStateChangeEvent
    {
        public int newState;

        public _WMPOCXEvents_PlayStateChangeEvent(int newState)
        {
            this.newState = newState;
        }
    }

    public delegate void _WMPOCXEvents_PlayStateChangeEventHandler(object sender, _WMPOCXEvents_PlayStateChangeEvent e);

    public class AxWindowsMediaPlayer : Control, WMPLib.IWMPSettings, WMPLib.IWMPControls
    {
        public event _WMPOCXEvents_PlayStateChangeEventHandler PlayStateChange;

        private string _URL = "";
        private int _playState = 0;
        private double duration = 0;
        private double position = 0;
        private Stopwatch _Stopwatch = new Stopwatch();
        private Timer _Timer = new Timer();

        public AxWindowsMediaPlayer()
        {
            volume = 50;
            autoStart = true;
            _Timer.Tick += new EventHandler(_Timer_Tick);
        }

        public WMPLib.IWMPSettings settings { get { return this; } }
        public WMPLib.IWMPControls Ctlcontrols { get { return this; } }
        public bool autoStart { get; set; }
        public int volume { get; set; }

        // WMPLib.WMPPlayState as its number.
        public int playState { get { return _playState; } }

        public string URL
        {
            get { return _URL; }
            set
            {
                _Timer.Stop();
                _Stopwatch.Reset();
                position = 0;
                _URL = value;
                duration = getDuration(value);
                setState(10);
                if (autoStart)
                {
                    play();
                }
            }
        }

        public void play()
        {
            if (_URL == "" || _playState == 3)
            {
                return;
            }
            _Timer.Interval = Math.Max(1, (int)((duration - position) * 1000));
            _Stopwatch.Restart();
            _Timer.Start();
            setState(3);
        }

        public void pause()
        {
            if (_playState != 3)
            {
                return;
            }
            _Timer.Stop();
            position += _Stopwatch.Elapsed.TotalSeconds;
            setState(2);
        }

        public void stop()
        {
            _Timer.Stop();
            position = 0;
            setState(1);
        }

        void _Timer_Tick(object sender, EventArgs e)
        {
            _Timer.Stop();
            position = 0;
            setState(8);
        }

        private void setState(int state)
        {
            _playState = state;
            if (PlayStateChange != null)
            {
                PlayStateChange(this, new _WMPOCXEvents_PlayStateChangeEvent(state));
            }
        }

        private static double getDuration(string url)
        {
            try
            {
                if (url.ToLower().EndsWith(".mp3") && File.Exists(url))
                {
                    byte[] b = File.ReadAllBytes(url);
                    int i = 0;
                    // An ID3v2 tag comes first; its size is kept in four 7-bit bytes.
                    if (b.Length > 10 && b[0] == 'I' && b[1] == 'D' && b[2] == '3')
                    {
                        i = 10 + ((b[6] & 0x7F) << 21 | (b[7] & 0x7F) << 14 | (b[8] & 0x7F) << 7 | (b[9] & 0x7F));
                    }
                    int[] mpeg1 = { 0, 32, 40, 48, 56, 64, 80, 96, 112, 128, 160, 192, 224, 256, 320, 0 };
                    int[] mpeg2 = { 0, 8, 16, 24, 32, 40, 48, 56, 64, 80, 96, 112, 128, 144, 160, 0 };
                    for (; i + 3 < b.Length; i++)
                    {
                        if (b[i] == 0xFF && (b[i + 1] & 0xE0) == 0xE0)
                        {
                            int kbps = (((b[i + 1] >> 3) & 3) == 3 ? mpeg1 : mpeg2)[b[i + 2] >> 4];
                            if (kbps > 0)
                            {
                                return (b.Length - i) * 8.0 / (kbps * 1000);
                            }
                        }
                    }
                }
            }
            catch { }
            return 30;
        }
    }
}
