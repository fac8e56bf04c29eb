// Stand-in for System.Windows.Forms.WebBrowser in the NAV add-ins (ClientAddin): Mono has no browser engine
// here. It is built into the add-in assembly, in its namespace, where it wins over the framework's
// class. It keeps the document written into it, shows the document's text and links, and raises
// Navigating as Internet Explorer does when a document is opened, navigated to or a link clicked;
// it fetches no page.
using System;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Ralberel.Zalsalor.ClientAddin
{
    public class WebBrowser : Control
    {
        private static readonly Regex s_link = new Regex("<a\\s[^>]*href=\"(?'href'[^\"]*)\"[^>]*>(?'text'.*?)</a>", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex s_tag = new Regex("<[^>]*>");
        private readonly FlowLayoutPanel m_page = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };

        public WebBrowser()
        {
            Controls.Add(m_page);
        }

        public event WebBrowserNavigatingEventHandler Navigating;

        public bool AllowWebBrowserDrop { get; set; }
        public bool IsWebBrowserContextMenuEnabled { get; set; }
        public bool ScriptErrorsSuppressed { get; set; }

        /// <summary>The open document; null until the first navigation.</summary>
        public HtmlDocument Document { get; private set; }

        public string DocumentText
        {
            get { return Document == null ? "" : Document.Text.ToString(); }
        }

        public void Navigate(string urlString)
        {
            Navigate(new Uri(urlString));
        }

        /// <summary>Raises Navigating; unless it is cancelled, opens an empty document.</summary>
        private bool Navigate(Uri url)
        {
            WebBrowserNavigatingEventArgs e = new WebBrowserNavigatingEventArgs(url, null);
            if (Navigating != null)
                Navigating(this, e);
            if (e.Cancel)
                return false;

            Document = new HtmlDocument(this);
            Render();
            return true;
        }

        /// <summary>Shows the document's text, each link as a link that navigates when clicked.</summary>
        private void Render()
        {
            m_page.Controls.Clear();
            string html = DocumentText;
            int at = 0;
            foreach (Match m in s_link.Matches(html))
            {
                Uri url;
                if (!Uri.TryCreate(WebUtility.HtmlDecode(m.Groups["href"].Value), UriKind.Absolute, out url))
                    continue;
                AddText(html.Substring(at, m.Index - at));
                LinkLabel link = new LinkLabel { Text = WebUtility.HtmlDecode(s_tag.Replace(m.Groups["text"].Value, "")), AutoSize = true };
                link.LinkClicked += (s, e) => Navigate(url);
                m_page.Controls.Add(link);
                at = m.Index + m.Length;
            }
            AddText(html.Substring(at));
        }

        private void AddText(string html)
        {
            string text = WebUtility.HtmlDecode(s_tag.Replace(html, " ")).Trim();
            if (text != "")
                m_page.Controls.Add(new Label { Text = text, AutoSize = true });
        }

        public class HtmlDocument
        {
            private readonly WebBrowser m_browser;

            public HtmlDocument(WebBrowser browser)
            {
                m_browser = browser;
            }

            public StringBuilder Text { get; private set; } = new StringBuilder();

            /// <summary>Opens the document anew for writing, a navigation to about:blank.</summary>
            public HtmlDocument OpenNew(bool replaceInHistory)
            {
                m_browser.Navigate(new Uri("about:blank"));
                return m_browser.Document;
            }

            public void Write(string text)
            {
                Text.Append(text);
                if (m_browser.Document == this)
                    m_browser.Render();
            }
        }
    }
}
