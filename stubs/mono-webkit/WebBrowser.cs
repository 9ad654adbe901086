// Stand-in for Internet Explorer's rendering engine under Mono: no layout, no scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;
using Exception = System.Exception;

namespace Mono.WebKit
{
    // Mono's System.Windows.Forms.WebBrowser creates this class when MONO_BROWSER_ENGINE=webkit.
    // It fetches pages (http, https, file, res, about:blank) and raises the load events, but
    // lays out and draws nothing and runs no scripts.
    public class WebBrowser : IWebBrowser, INavigation
    {
        Control host;
        Document doc;
        Window window;
        List<string> history = new List<string>();
        int index = -1;
        int gen;
        internal string Status = "";
        internal int Width = 800, Height = 600;

        public WebBrowser()
        {
            doc = new Document(this, "about:blank", "", "utf-8");
            window = new Window(this);
        }

        internal static Exception NS() { return new NotSupportedException(); }

#pragma warning disable 67
        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;
#pragma warning restore 67

        // IWebBrowser
        public bool Initialized { get { return true; } }
        public IWindow Window { get { return window; } }
        public IDocument Document { get { return doc; } }
        public bool Offline { get; set; }
        public INavigation Navigation { get { return this; } }

        public bool Load(IntPtr handle, int width, int height)
        {
            try { host = Control.FromHandle(handle); } catch (Exception) { }
            Resize(width, height);
            return true;
        }

        public void Shutdown() { gen++; }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { if (width > 0) Width = width; if (height > 0) Height = height; }
        public void Render(byte[] data) { string cs; Render(Decode(data, null, out cs)); }
        public void Render(string html) { doc = new Document(this, doc.Url, html, "utf-8"); }
        public void Render(string html, string uri, string contentType) { doc = new Document(this, uri, html, "utf-8"); }
        public void ExecuteScript(string script) { }

        // INavigation: the history is a plain list of addresses.
        public bool CanGoBack { get { return index > 0; } }
        public bool CanGoForward { get { return index < history.Count - 1; } }
        public int HistoryCount { get { return history.Count; } }
        /// <summary>
        /// Back and Forward fetch the stored address again; no page is cached.
        /// </summary>
        public bool Back() { if (!CanGoBack) return false; Start(history[--index]); return true; }
        public bool Forward() { if (!CanGoForward) return false; Start(history[++index]); return true; }
        public void Home() { Go("about:blank"); }
        public void Reload() { Reload(ReloadOption.None); }
        public void Reload(ReloadOption option) { if (index >= 0) Start(history[index]); }
        /// <summary>
        /// Stop raises no LoadFinished: bumping gen only makes the pending steps of the current
        /// load return, and the last finished document stays shown.
        /// </summary>
        public void Stop() { gen++; LetHostShowDocument(); SetStatus(""); }
        public void Go(int offset) { Go(offset, true); }
        public void Go(int offset, bool relative)
        {
            int i = relative ? index + offset : offset;
            if (i >= 0 && i < history.Count) { index = i; Start(history[i]); }
        }
        public void Go(string url) { Go(url, LoadFlags.None); }
        public void Go(string url, LoadFlags flags)
        {
            url = Normalize(url);
            history.RemoveRange(index + 1, history.Count - index - 1);
            history.Add(url);
            index++;
            Start(url);
        }

        // Every load gets a number; Stop or a newer load makes an older one raise nothing more.
        void Start(string url)
        {
            int g = ++gen;
            SynchronizationContext ctx = SynchronizationContext.Current;
            Post(ctx, delegate
            {
                if (g != gen) return;
                LoadStartedEventArgs e = new LoadStartedEventArgs(url, "");
                if (LoadStarted != null) LoadStarted(this, e);
                if (e.Cancel || g != gen) return;
                SetStatus("Opening " + url);
                if (ProgressChanged != null) ProgressChanged(this, new ProgressChangedEventArgs(0, 100));
                if (url.StartsWith("about:", StringComparison.OrdinalIgnoreCase))
                    Finish(g, new Document(this, url, "", "utf-8"));
                else
                    ThreadPool.QueueUserWorkItem(delegate
                    {
                        Document d = Fetch(url, delegate(long done, long length)
                        {
                            Post(ctx, delegate { if (g == gen && ProgressChanged != null) ProgressChanged(this, new ProgressChangedEventArgs((int)(done * 100 / length), 100)); });
                        });
                        Post(ctx, delegate { Finish(g, d); });
                    });
            });
        }

        void Finish(int g, Document d)
        {
            if (g != gen) return;
            doc = d;
            LetHostShowDocument();
            if (LoadCommited != null) LoadCommited(this, new LoadCommitedEventArgs(d.Url));
            if (g != gen) return;
            if (ProgressChanged != null) ProgressChanged(this, new ProgressChangedEventArgs(100, 100));
            if (g != gen) return;
            SetStatus("");
            if (g != gen) return;
            if (LoadFinished != null) LoadFinished(this, new LoadFinishedEventArgs(d.Url));
        }

        // Mono's WebBrowser hands out its Document only after LoadFinished, while the program
        // reads Document (and DocumentTitle) in Navigated as it may with Internet Explorer.
        void LetHostShowDocument()
        {
            try
            {
                if (host == null) return;
                FieldInfo ready = typeof(WebBrowserBase).GetField("documentReady", BindingFlags.Instance | BindingFlags.NonPublic);
                if (ready != null) ready.SetValue(host, true);
                if (host is System.Windows.Forms.WebBrowser) { object unused = ((System.Windows.Forms.WebBrowser)host).Document; }
            }
            catch (Exception) { }
        }

        void SetStatus(string text)
        {
            Status = text;
            if (StatusChanged != null) StatusChanged(this, new StatusChangedEventArgs(text, 0));
        }

        // Runs a on the thread that started the load (its WinForms context, or the control's thread).
        void Post(SynchronizationContext ctx, Action a)
        {
            if (ctx == null || ctx.GetType() == typeof(SynchronizationContext)) ctx = null;
            // Without a WinForms context or a created handle, the action runs at once on the
            // calling thread, so a Go made then raises LoadStarted and, for about: pages,
            // LoadFinished before it returns.
            if (ctx == null && (host == null || !host.IsHandleCreated)) { a(); return; }
            try
            {
                if (ctx != null) ctx.Post(delegate { a(); }, null);
                else host.BeginInvoke(a);
            }
            catch (Exception) { } // the control is gone: nothing is left to tell
        }

        static string Normalize(string url)
        {
            url = (url ?? "").Trim();
            if (url == "") return "about:blank";
            if (url.StartsWith("res:", StringComparison.OrdinalIgnoreCase) || url.StartsWith("about:", StringComparison.OrdinalIgnoreCase)) return url;
            Uri u;
            if (Uri.TryCreate(url, UriKind.Absolute, out u)) return u.AbsoluteUri;
            return "http://" + url;
        }

        // Reads the page; an address that cannot be read gives an empty document. While an http
        // page comes in, progress tells the bytes read against the length the server gives.
        Document Fetch(string url, Action<long, long> progress)
        {
            // Any failure, from a bad address to a network error, leaves html empty, so the load
            // still ends with LoadFinished on a blank page rather than an error page.
            string html = "", charset = "utf-8";
            try
            {
                if (url.StartsWith("res://", StringComparison.OrdinalIgnoreCase))
                    html = Decode(File.ReadAllBytes(ResPath(url)), null, out charset);
                else
                {
                    Uri u = new Uri(url);
                    if (u.IsFile)
                        html = Decode(File.ReadAllBytes(u.LocalPath), null, out charset);
                    else
                        using (WebClient wc = new WebClient())
                        {
                            if (NoProxy(u.Host)) wc.Proxy = null;
                            MemoryStream data = new MemoryStream();
                            using (Stream st = wc.OpenRead(u))
                            {
                                long length;
                                long.TryParse(wc.ResponseHeaders[HttpResponseHeader.ContentLength], out length);
                                byte[] buffer = new byte[4096];
                                for (int n; (n = st.Read(buffer, 0, buffer.Length)) > 0; )
                                {
                                    data.Write(buffer, 0, n);
                                    // Progress is reported only when the server sends a positive
                                    // Content-Length; otherwise it jumps from 0 to 100.
                                    if (length > 0) progress(data.Length, length);
                                }
                            }
                            html = Decode(data.ToArray(), wc.ResponseHeaders[HttpResponseHeader.ContentType], out charset);
                        }
                }
            }
            catch (Exception) { html = ""; }
            return new Document(this, url, html, charset);
        }

        // Mono takes the proxy from http_proxy but reads only the "*" patterns of no_proxy.
        static bool NoProxy(string host)
        {
            string list = Environment.GetEnvironmentVariable("no_proxy") ?? Environment.GetEnvironmentVariable("NO_PROXY") ?? "";
            foreach (string item in list.Split(','))
            {
                // A no_proxy entry "*.local" becomes "local", matching "pc.local" and "local"; a
                // lone "*" matches every host.
                string e = item.Trim().TrimStart('*').TrimStart('.').ToLowerInvariant();
                if (item.Trim() == "*" || (e != "" && (host == e || host.EndsWith("." + e)))) return true;
            }
            return false;
        }

        // res://<dir>\res.dll/<A>/<B> is the file <dir>/res.dll/<A>/<B>.
        static string ResPath(string url)
        {
            string s = Uri.UnescapeDataString(url.Substring(6)).Replace('\\', '/');
            int q = s.IndexOfAny(new char[] { '?', '#' });
            return q >= 0 ? s.Substring(0, q) : s;
        }

        // The charset comes from the Content-Type header or a meta tag; UTF-8 otherwise.
        static string Decode(byte[] data, string contentType, out string charset)
        {
            string head = (contentType ?? "") + " " + Encoding.ASCII.GetString(data, 0, Math.Min(data.Length, 2048));
            Match m = Regex.Match(head, "charset\\s*=\\s*[\"']?([\\w.:-]+)", RegexOptions.IgnoreCase);
            Encoding enc = Encoding.UTF8;
            // An unknown charset name keeps UTF-8; a byte-order mark in the data still wins in the
            // StreamReader, while charset names the encoding found in the text.
            if (m.Success) try { enc = Encoding.GetEncoding(m.Groups[1].Value); } catch (Exception) { }
            charset = enc.WebName;
            using (StreamReader r = new StreamReader(new MemoryStream(data), enc, true)) return r.ReadToEnd();
        }
    }
}
