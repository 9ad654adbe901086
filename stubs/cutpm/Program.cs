// Stands in for the bundled screen-cut tool cutpm.exe: copies the whole screen to the clipboard and saves it as a PNG, then exits.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

static class Cutpm
{
    [STAThread]
    static void Main()
    {
        Rectangle bounds = Screen.PrimaryScreen.Bounds;
        using (Bitmap shot = new Bitmap(bounds.Width, bounds.Height))
        {
            using (Graphics g = Graphics.FromImage(shot))
                g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);

            // My Pictures, made if missing; the current directory where there is none.
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
            if (dir == "")
                dir = Environment.CurrentDirectory;
            Directory.CreateDirectory(dir);
            shot.Save(Path.Combine(dir, "cutpm-" + DateTime.Now.ToString("yyyyMMdd-HHmmss") + ".png"), ImageFormat.Png);

            Clipboard.SetImage(shot);
        }
    }
}
