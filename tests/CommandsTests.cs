/*
 * Clicks tool icons on the main window through their private handlers. The cut test records the
 * cutpm-*.png files already in My Pictures, clicks the icon, and then polls until a new one
 * appears that can be opened. That image must be as large as the primary screen. The zoom test
 * left-clicks the zoom label and checks the step values and the wrap at the top.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using aIE;
using Xunit;

public class CommandsTests
{
    [Fact]
    public void CutToolIconWritesAndStartsTheCutProgram()
    {
        string pictures = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        // The folder may not exist on a fresh profile, and GetFiles would throw on a missing
        // folder.
        Directory.CreateDirectory(pictures);
        var before = Directory.GetFiles(pictures, "cutpm-*.png");
        MainForm form = AppWindow.Open();
        try
        {
            AppWindow.Call(form, "pictureBox1_Click", form.pictureBox1, EventArgs.Empty);
            System.Drawing.Size size = System.Drawing.Size.Empty;
            // Shot returns false until a new file exists and can be opened, so Pump keeps polling.
            // If time runs out, size stays Empty and the assert fails.
            AppWindow.Pump(() => Shot(pictures, before, ref size), 20000);
            Assert.Equal(Screen.PrimaryScreen.Bounds.Size, size);
        }
        finally
        {
            form.Close();
        }
    }

    static bool Shot(string pictures, string[] before, ref System.Drawing.Size size)
    {
        try
        {
            // Except drops the files that were there before the click. First throws when nothing
            // new exists yet, and the catch turns that into false.
            string shot = Directory.GetFiles(pictures, "cutpm-*.png").Except(before).First();
            using (var image = System.Drawing.Image.FromFile(shot))
                size = image.Size;
            return true;
        }
        catch (Exception)
        {
            return false;
        }
    }

    [Fact]
    public void ZoomStepsUpOnLeftClickAndWrapsToTheSmallest()
    {
        MainForm form = AppWindow.Open();
        try
        {
            var left = new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0);
            AppWindow.Call(form, "FD_MouseDown", form.FD, left);
            Assert.Equal("125%", form.FD.Text);
            // The first click moved from the default 100% to 125%. Three more clicks reach 400%,
            // and one more wraps to 50%.
            for (int i = 0; i < 3; i++)
                AppWindow.Call(form, "FD_MouseDown", form.FD, left);
            Assert.Equal("400%", form.FD.Text);
            AppWindow.Call(form, "FD_MouseDown", form.FD, left);
            Assert.Equal("50%", form.FD.Text);
        }
        finally
        {
            form.Close();
        }
    }
}
