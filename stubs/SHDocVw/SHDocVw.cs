// Stand-in for Internet Explorer's SHDocVw interop types: only the members aIE names. Under Mono
// there is no ActiveX object, so nothing ever implements them; the program's casts fail and its
// own try/catch goes on.
namespace SHDocVw
{
    public delegate void DWebBrowserEvents_NewWindowEventHandler(string URL, int Flags, string TargetFrameName, ref object PostData, string Headers, ref bool Processed);
    public delegate void DWebBrowserEvents2_NewWindow3EventHandler(ref object ppDisp, ref bool Cancel, uint dwFlags, string bstrUrlContext, string bstrUrl);

    public enum OLECMDID { OLECMDID_PROPERTIES = 10, OLECMDID_OPTICAL_ZOOM = 63 }
    public enum OLECMDEXECOPT { OLECMDEXECOPT_DODEFAULT = 0, OLECMDEXECOPT_PROMPTUSER = 1, OLECMDEXECOPT_DONTPROMPTUSER = 2 }

    public interface IWebBrowser2
    {
        bool Silent { get; set; }
        void ExecWB(OLECMDID cmdID, OLECMDEXECOPT cmdexecopt, ref object pvaIn, ref object pvaOut);
    }

    public interface WebBrowser_V1
    {
        event DWebBrowserEvents_NewWindowEventHandler NewWindow;
    }

    public interface WebBrowser : IWebBrowser2
    {
        event DWebBrowserEvents2_NewWindow3EventHandler NewWindow3;
    }
}
