/*
 * Drives the music player through MainForm's entry points and checks the playlist file, the rows
 * the player shows, the playback state and the volume bar. Each test gets a new MainForm whose
 * music folder and list file point into a temporary folder of its own; the constructor creates
 * that folder and Dispose deletes it. Helpers write silent mp3 files and read row titles back.
 * Several checks build a second C_Music over the same MainForm, so they see what was saved to the
 * list file and not only what is on screen.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using aIE;
using Xunit;

// The music player as MainForm starts it (MusicClass) with its playlist in a temporary folder.
public class MusicTests : IDisposable
{
    string dir = Path.Combine(Path.GetTempPath(), "aIE-music-" + Guid.NewGuid().ToString("N"));
    MainForm f;

    public MusicTests()
    {
        Directory.CreateDirectory(dir);
        f = new MainForm();
        f.MusicFolder = dir + "/Music/";
        f.MusicList = dir + "/Music/List.xml";
        AppWindow.Call(f, "MusicClass");
        // Reading Handle makes WinForms create the player control's window now, before the form is
        // ever shown.
        IntPtr _h = f.CC_Music.Handle;
    }

    public void Dispose()
    {
        f.Dispose();
        // The recursive delete also removes the Music folder and list file made under this folder.
        Directory.Delete(dir, true);
    }

    // A constant bit rate mp3 of n silent frames, 26 ms each.
    string mp3(string name, int n)
    {
        string path = Path.Combine(dir, name);
        byte[] frame = new byte[417];
        frame[0] = 0xFF; frame[1] = 0xFB; frame[2] = 0x90; frame[3] = 0x44;
        using (FileStream s = File.Create(path))
            for (int i = 0; i < n; i++) s.Write(frame, 0, frame.Length);
        return path;
    }

    static string[] titles(C_Music m)
    {
        // A row's title is the Text of the first child control of each Label in M_P, in display
        // order.
        return m.M_P.Controls.Cast<Label>().Select(l => l.Controls[0].Text).ToArray();
    }

    [Fact]
    public void Playlist_SavedOnEachChange_LoadsBack()
    {
        XmlDocument doc = new XmlDocument();
        doc.Load(f.MusicList);
        // The list file already exists before anything is added, and its first element is des.
        Assert.Equal("des", doc.DocumentElement.FirstChild.Name);

        f.dealMP3("http://music.example/a/one.mp3", 0);
        // The title is given as four-hex-digit codes. The expected "It's" shows that the character
        // reference in it is resolved, and rows read "title - singer".
        f.addNetMusic("http://music.example/two.mp3", "F", MusicHex("It&#39;s"), "6B4C624B");
        Assert.Equal(new[] { "one.mp3", "It's - 歌手" }, titles(new C_Music(f)));
        // Adding tracks does not start playback by itself.
        Assert.NotEqual(3, f.CC_Music.M_AxWMP.playState);

        f.CC_Music.deleteListBy_Label(new ArrayList { f.CC_Music.M_P.Controls[0] });
        Assert.Equal(new[] { "It's - 歌手" }, titles(new C_Music(f)));

        // One label is passed, yet the whole list empties, leaving only des in the file.
        f.CC_Music.reMoveLists((Label)f.CC_Music.M_P.Controls[0]);
        doc.Load(f.MusicList);
        Assert.Equal(new[] { "des" }, doc.DocumentElement.ChildNodes.Cast<XmlNode>().Select(n => n.Name).ToArray());
        Assert.Empty(titles(new C_Music(f)));
    }

    static string MusicHex(string s)
    {
        return string.Concat(s.Select(c => ((int)c).ToString("X4")));
    }

    [Theory]
    [InlineData("00410042", "AB")]
    [InlineData("6B4C66F2", "歌曲")]
    [InlineData("0041004", "A")]
    [InlineData("", "")]
    public void Decode_FourHexDigitsAChar(string hex, string text)
    {
        // "0041004" gives "A": the last three digits make no full group and are dropped.
        Assert.Equal(text, MainForm.Decode(hex));
    }

    [Fact]
    public void MusicDialog_PlayNow_AddsAndPlays()
    {
        string path = mp3("play.mp3", 40);
        dealWebMusic d = new dealWebMusic(f, path);
        d.Show();
        d.Controls.OfType<Button>().First(b => b.Text == "直接播放").PerformClick();
        Assert.Equal(new[] { "play.mp3" }, titles(f.CC_Music));
        Assert.Equal(3, f.CC_Music.M_AxWMP.playState);
        Assert.Equal(path, f.CC_Music.M_AxWMP.URL);
        Assert.Equal("play.mp3", f.Music_text.Text);
    }

    // Mode menu items in order: 列表循环, 顺序播放, 单曲播放, 随机播放. The first track is
    // played by double click; expected is the track that starts when it ends ("" none, * any).
    [Theory]
    [InlineData(0, 2, "a.mp3")]
    [InlineData(1, 0, "b.mp3")]
    [InlineData(1, 2, "")]
    [InlineData(2, 1, "b.mp3")]
    [InlineData(3, 0, "*")]
    public void TrackEnd_NextFollowsPlayMode(int mode, int start, string expected)
    {
        foreach (string n in new[] { "a.mp3", "b.mp3", "c.mp3" })
            f.dealMP3(mp3(n, 4), 0);
        f.music_ModeMenu.Items[mode].PerformClick();
        ArrayList played = new ArrayList();
        // Records the shown title at each change to state 3. The first entry is the double-clicked
        // track; the second is whatever follows it.
        f.CC_Music.M_AxWMP.PlayStateChange += (s, e) => { if (e.newState == 3) played.Add(f.Music_text.Text); };

        f.CC_Music._L_bj_MouseDoubleClick(f.CC_Music.M_P.Controls[start], new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
        AppWindow.Pump(() => played.Count == 2, 2000);

        // Mode 1 from the last track (start 2) plays nothing more, so there is one entry. Mode 0
        // from there wraps to a.mp3, and mode 2 from b.mp3 repeats it.
        if (expected == "")
            Assert.Equal(1, played.Count);
        else if (expected == "*")
            Assert.Contains((string)played[1], new[] { "a.mp3", "b.mp3", "c.mp3" });
        else
            Assert.Equal(expected, played[1]);
    }

    // MainForm_MouseWheel with the pointer on the slid-in player moves the volume fill 10 px a
    // notch, kept within the track, and the volume is the fill's share of the track.
    [Theory]
    [InlineData(30, 120, 40)]
    [InlineData(55, 120, 60)]
    [InlineData(5, -120, 0)]
    public void Wheel_OverPlayer_SetsVolumeFromBarWidth(int width, int delta, int newWidth)
    {
        C_Music m = f.CC_Music;
        m.Top = 24;
        m.M_musicSoundProgress.Width = width;
        // Top 24 and a cursor inside the player send the wheel to its volume. In the second case
        // 55 + 10 stops at 60, so the track is 60 px, and a 40 px fill gives volume round(4000 /
        // 60) = 67.
        Cursor.Position = f.PointToScreen(new Point(m.Left + 5, m.Top + 5));
        AppWindow.Call(f, "MainForm_MouseWheel", f, new MouseEventArgs(MouseButtons.None, 0, 5, 5, delta));
        Assert.Equal(newWidth, m.M_musicSoundProgress.Width);
        Assert.Equal((int)Math.Round(newWidth * 100m / m.M_musicSoundProgress_b.Width), m.M_AxWMP.settings.volume);
        // The knob sits 5 px left of the end of the fill.
        Assert.Equal(m.M_musicSoundProgress.Left + newWidth - 5, m.M_musicSoundBar.Left);
    }
}
