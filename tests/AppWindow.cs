using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using aIE;

/// <summary>Opens the main window as Program.Main does and pumps its messages.</summary>
static class AppWindow
{
    public static MainForm Open(Action<MainForm> before = null)
    {
        if (Program.ProgramStarted == null)
            Program.ProgramStarted = new EventWaitHandle(false, EventResetMode.AutoReset);
        var form = new MainForm();
        if (before != null)
            before(form);
        form.Show();
        Pump(() => form.CC_WebBrowser != null && form.CC_WebBrowser.C_ArrayList.Count > 0, 5000);
        return form;
    }

    /// <summary>
    /// Pumps messages until done() holds or the time is up; returns done(). Timers of windows
    /// that earlier tests closed still tick here and may throw: the program would go on, so does this.
    /// </summary>
    public static bool Pump(Func<bool> done, int ms)
    {
        var end = DateTime.Now.AddMilliseconds(ms);
        while (!done() && DateTime.Now < end)
        {
            try
            {
                Application.DoEvents();
            }
            catch (Exception)
            {
            }
            Thread.Sleep(10);
        }
        return done();
    }

    /// <summary>Calls one of the form's own private handlers, as its control would.</summary>
    public static object Call(object target, string name, params object[] args)
    {
        return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
    }

    /// <summary>Types an address into the address box and presses Enter.</summary>
    public static void Go(MainForm form, string url)
    {
        form.TextBox_url.Text = url;
        Call(form, "TextBox_url_KeyPress", form.TextBox_url, new KeyPressEventArgs('\r'));
    }
}
