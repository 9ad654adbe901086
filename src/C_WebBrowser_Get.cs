using System;
using System.Windows.Forms;
using SHDocVw;

namespace aIE
{
    public partial class C_WebBrowser
    {
        /// <summary>
        /// 挂接新标签的浏览器事件
        /// </summary>
        public WebBrowser getWebBrowser(WebBrowser _WebBrowser)
        {
            _WebBrowser.Navigated += new WebBrowserNavigatedEventHandler(_WebBrowser_Navigated);
            _WebBrowser.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(_WebBrowser_DocumentCompleted);
            _WebBrowser.ProgressChanged += new WebBrowserProgressChangedEventHandler(_WebBrowser_ProgressChanged);
            _WebBrowser.Navigating += new WebBrowserNavigatingEventHandler(_WebBrowser_Navigating);
            _WebBrowser.ObjectForScripting = C_MainForm;
            try
            {
                // 新窗口在标签中打开：IE 的 ActiveX 对象
                ((WebBrowser_V1)_WebBrowser.ActiveXInstance).NewWindow += new DWebBrowserEvents_NewWindowEventHandler(CreatWeb_NewWindow);
                ((SHDocVw.WebBrowser)_WebBrowser.ActiveXInstance).NewWindow3 += new DWebBrowserEvents2_NewWindow3EventHandler(C_WebBrowser_NewWindow3);
            }
            catch
            {
            }
            return _WebBrowser;
        }
    }
}
