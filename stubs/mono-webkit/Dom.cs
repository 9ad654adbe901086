// Stand-in for Internet Explorer's rendering engine under Mono: no layout, no scripts.
using System;
using System.Net;
using System.Text.RegularExpressions;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    // What every node has: no tree to walk, events that never fire.
    public abstract class Node : INode
    {
        internal WebBrowser Browser;

#pragma warning disable 67
        public event NodeEventHandler Click, DoubleClick, KeyDown, KeyPress, KeyUp, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseOver, MouseUp, OnFocus, OnBlur;
#pragma warning restore 67

        /// <summary>
        /// Changing the tree throws NotSupportedException, where a real DOM would insert, replace
        /// or remove the node.
        /// </summary>
        public INode InsertBefore(INode newChild, INode refChild) { throw WebBrowser.NS(); }
        public INode ReplaceChild(INode newChild, INode oldChild) { throw WebBrowser.NS(); }
        public INode RemoveChild(INode child) { throw WebBrowser.NS(); }
        public INode AppendChild(INode child) { throw WebBrowser.NS(); }
        public void FireEvent(string name) { }
        public void AttachEventHandler(string name, EventHandler handler) { }
        public void DetachEventHandler(string name, EventHandler handler) { }
        public void AttachEventHandler(string name, Delegate handler) { }
        public void DetachEventHandler(string name, Delegate handler) { }
        public IAttributeCollection Attributes { get { throw WebBrowser.NS(); } }
        public INodeList ChildNodes { get { throw WebBrowser.NS(); } }
        public INode FirstChild { get { return null; } }
        public INode LastChild { get { return null; } }
        public INode Next { get { return null; } }
        public INode Previous { get { return null; } }
        public INode Parent { get { return null; } }
        public IDocument Owner { get { return Browser.Document; } }
        public abstract string LocalName { get; }
        public abstract NodeType Type { get; }
        public string Value { get { return null; } set { } }
        public IntPtr AccessibleObject { get { return IntPtr.Zero; } }
    }

    // A fetched page: its address, its text and the title found in it.
    public class Document : Node, IDocument
    {
        public string Html;
        string url, title, charset;
        Element root, body;

        public Document(WebBrowser browser, string url, string html, string charset)
        {
            Browser = browser;
            this.url = url;
            this.charset = charset;
            root = new Element(this, "HTML");
            body = new Element(this, "BODY");
            SetHtml(html);
        }

        internal void SetHtml(string html)
        {
            Html = html ?? "";
            // The title is the first <title> match in the raw text, HTML-decoded and trimmed, so a
            // <title> inside a comment or script counts too; no match gives an empty title.
            Match m = Regex.Match(Html, "<title[^>]*>(.*?)</title>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            title = m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value).Trim() : "";
        }

#pragma warning disable 67
        public event EventHandler LoadStopped;
#pragma warning restore 67

        public override string LocalName { get { return "#document"; } }
        public override NodeType Type { get { return NodeType.Document; } }
        public string Url { get { return url; } }
        public string Title { get { return title; } set { title = value ?? ""; } }
        public string Domain
        {
            get { Uri u; return Uri.TryCreate(url, UriKind.Absolute, out u) && !u.IsFile ? u.Host : ""; }
        }
        public IElement Body { get { return body; } }
        public IElement DocumentElement { get { return root; } }
        public IElement Active { get { return body; } }
        public IWindow Window { get { return Browser.Window; } }
        public string Charset { get { return charset; } set { charset = value; } }
        /// <summary>
        /// Cookie reads empty and drops what is set, so no cookie is kept between pages.
        /// </summary>
        public string Cookie { get { return ""; } set { } }
        public string ActiveLinkColor { get { return ""; } set { } }
        public string Background { get { return ""; } set { } }
        public string BackColor { get { return ""; } set { } }
        public string ForeColor { get { return ""; } set { } }
        public string LinkColor { get { return ""; } set { } }
        public string VisitedLinkColor { get { return ""; } set { } }
        public IDocumentType DocType { get { return null; } }
        /// <summary>
        /// InvokeScript runs nothing and gives null.
        /// </summary>
        public string InvokeScript(string script) { return null; }
        public void Write(string text) { SetHtml(Html + text); }

        public IElementCollection Anchors { get { throw NS(); } }
        public IElementCollection Applets { get { throw NS(); } }
        public IElementCollection Forms { get { throw NS(); } }
        public IElementCollection Images { get { throw NS(); } }
        public IElementCollection Links { get { throw NS(); } }
        public IDOMImplementation Implementation { get { throw NS(); } }
        public IStylesheetList Stylesheets { get { throw NS(); } }
        public IAttribute CreateAttribute(string name) { throw NS(); }
        public IElement CreateElement(string tag) { throw NS(); }
        public IElement GetElementById(string id) { return null; }
        public IElement GetElement(int x, int y) { return null; }
        public IElementCollection GetElementsByTagName(string tag) { throw NS(); }
        static Exception NS() { return WebBrowser.NS(); }
    }

    // The <html> and <body> elements: both hold the whole text of the page, as fetched.
    public class Element : Node, IElement
    {
        Document doc;
        string tag;

        public Element(Document doc, string tag) { this.doc = doc; this.tag = tag; Browser = doc.Browser; }

        public override string LocalName { get { return tag.ToLowerInvariant(); } }
        public override NodeType Type { get { return NodeType.Element; } }
        public string TagName { get { return tag; } }
        /// <summary>
        /// Setting OuterHTML or InnerHTML of either element replaces the whole page text and takes
        /// the title again.
        /// </summary>
        public string OuterHTML { get { return doc.Html; } set { doc.SetHtml(value); } }
        public string InnerHTML { get { return doc.Html; } set { doc.SetHtml(value); } }
        public string InnerText
        {
            // InnerText strips every tag by regex, so the contents of script and style blocks stay
            // in the text.
            get { return WebUtility.HtmlDecode(Regex.Replace(doc.Html, "<[^>]*>", "")); }
            set { doc.SetHtml(WebUtility.HtmlEncode(value)); }
        }
        public string OuterText { get { return InnerText; } set { InnerText = value; } }
        public void Focus() { }
        public void Blur() { }
        public void ScrollIntoView(bool alignWithTop) { }
        /// <summary>
        /// Every size is the browser's, not the element's own layout.
        /// </summary>
        public int ClientWidth { get { return Browser.Width; } }
        public int ClientHeight { get { return Browser.Height; } }
        public int ScrollWidth { get { return Browser.Width; } }
        public int ScrollHeight { get { return Browser.Height; } }
        public int OffsetWidth { get { return Browser.Width; } }
        public int OffsetHeight { get { return Browser.Height; } }
        public int ScrollLeft { get { return 0; } set { } }
        public int ScrollTop { get { return 0; } set { } }
        public int OffsetLeft { get { return 0; } }
        public int OffsetTop { get { return 0; } }
        public IElement OffsetParent { get { return null; } }
        public string Style { get { return ""; } set { } }
        public int TabIndex { get { return 0; } set { } }
        public bool Disabled { get { return false; } set { } }
        public bool HasAttribute(string name) { return false; }
        public string GetAttribute(string name) { return ""; }
        public void SetAttribute(string name, string value) { }

        public IElement AppendChild(IElement child) { throw WebBrowser.NS(); }
        public IElementCollection All { get { throw WebBrowser.NS(); } }
        public IElementCollection Children { get { throw WebBrowser.NS(); } }
        public IElementCollection GetElementsByTagName(string name) { throw WebBrowser.NS(); }
        public System.IO.Stream ContentStream { get { throw WebBrowser.NS(); } }
    }

    // The one window: it shows the browser's current document and status text.
    public class Window : IWindow
    {
        WebBrowser browser;

        public Window(WebBrowser browser) { this.browser = browser; }

#pragma warning disable 67
        public event EventHandler Load, Unload, OnFocus, OnBlur, Error, Scroll;
#pragma warning restore 67

        public IDocument Document { get { return browser.Document; } }
        public string StatusText { get { return browser.Status; } }
        public string Name { get; set; }
        public IWindow Parent { get { return this; } }
        public IWindow Top { get { return this; } }
        public void Focus() { }
        public void ScrollTo(int x, int y) { }
        public void AttachEventHandler(string name, EventHandler handler) { }
        public void DetachEventHandler(string name, EventHandler handler) { }
        /// <summary>
        /// Open navigates this browser and adds to its history, instead of opening a new window.
        /// </summary>
        public void Open(string url) { browser.Go(url); }
        public IWindowCollection Frames { get { throw WebBrowser.NS(); } }
        public IHistory History { get { throw WebBrowser.NS(); } }
    }
}
