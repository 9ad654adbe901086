/*
 * Form holding one browser, opened for a URL and sized to three quarters of the main window. Its
 * caption follows the page title once loaded.
 */
using System;
using System.Windows.Forms;

namespace aIE
{
    /// <summary>
    /// 独立窗口：标签拖出后打开，窗口里只有一个浏览器
    /// </summary>
    public class Nwebbrowser : Form
    {
        private MainForm C_MainForm;
        private WebBrowser _WebBrowser;

        public Nwebbrowser(MainForm _MainForm, string url)
        {
            C_MainForm = _MainForm;
            this.Text = url;
            this.Icon = Properties.Resources.default_ico;
            // Sizes derive from the main window with integer division, so 1000×800 gives 750×600.
            this.Width = C_MainForm.Width * 3 / 4;
            this.Height = C_MainForm.Height * 3 / 4;

            _WebBrowser = new WebBrowser();
            _WebBrowser.Dock = DockStyle.Fill;
            _WebBrowser.ScriptErrorsSuppressed = true;
            // Page script in this window can call MainForm's public methods through
            // window.external, as in the main browser.
            _WebBrowser.ObjectForScripting = C_MainForm;
            _WebBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(_WebBrowser_DocumentCompleted);
            this.Controls.Add(_WebBrowser);
            _WebBrowser.Navigate(url);
        }

        void _WebBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // The URL stays as the caption when the page has no title.
            if (!string.IsNullOrEmpty(_WebBrowser.DocumentTitle))
                this.Text = _WebBrowser.DocumentTitle;
        }
    }
}
