/*
 * Downloads the page at Url with a WebClient, passes the body through an XSLT stylesheet and
 * writes the result into a hosted WebBrowser. Reload starts each download and queues at most one
 * more while the client is busy. The completion handler writes the new text, or the previous page
 * if the download failed, and then runs the queued reload. A thread-pool timer requests a reload
 * every ReloadEverySeconds through Invoke on the UI thread, and the first paint arms it.
 * Navigation away from the written page is cancelled and handed to the shell instead.
 */
#region Using directives

using System;
using System.Windows.Forms;
using Microsoft.Dynamics.Framework.UI.WinForms;
using Microsoft.Dynamics.Framework.UI.WinForms.Extensibility;
using Microsoft.Dynamics.Framework.UI.WinForms.Controls;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Text;
using System.Threading;
using System.Text.RegularExpressions;
using System.Net;

#endregion

namespace Ralberel.Zalsalor.ClientAddin
{
    //see http://msdn.microsoft.com/en-us/library/system.windows.forms.containercontrol.aspx

    public class CompactBrowserControl : ContainerControl, ILayoutElement
    {
        #region Constructors


        /// <summary>
        /// Navigating to about:blank gives the browser a Document for SetContents to write into;
        /// m_webBrowser_Navigating lets this navigation through because no document exists yet.
        /// </summary>
        public CompactBrowserControl()
        {
            Controls.Add(m_webBrowser);



            m_wc.Headers[HttpRequestHeader.UserAgent] = "Mozilla/4.0 (compatible; MSIE 7.0; Windows NT 6.1; Trident/5.0; SLCC2; .NET CLR 2.0.50727; .NET CLR 3.5.30729; .NET CLR 3.0.30729; Media Center PC 6.0; .NET4.0C; InfoPath.3; Tablet PC 2.0; MALC)";
            // Requesting gzip and deflate works because DecompressingWebClient unpacks such
            // responses before the completion handler sees the bytes.
            m_wc.Headers[HttpRequestHeader.AcceptEncoding] = "gzip, deflate";
            m_wc.Headers[HttpRequestHeader.Accept] = "*/*";
            m_wc.DownloadDataCompleted += new DownloadDataCompletedEventHandler(m_wc_DownloadDataCompleted);

            m_webBrowser.Navigating += new WebBrowserNavigatingEventHandler(m_webBrowser_Navigating);
            m_webBrowser.Navigate("about:blank");

            // Due time and period are both Timeout.Infinite, so the timer stays silent until
            // ReloadEverySeconds gives it an interval.
            m_timer = new System.Threading.Timer(new TimerCallback(timer_Tick), null, Timeout.Infinite, Timeout.Infinite);

            this.Paint += new PaintEventHandler(CompactBrowserControl_Paint);

            MaxLength = Properties.Settings.Default.BodyLength;
        }

        public int MaxLength { get; set; }

        /// <summary>
        /// A different address reloads with the loading splash, and the same address again does
        /// nothing. Text that Uri can't parse throws inside the try, and the catch stops periodic
        /// reloading by setting ReloadEverySeconds to 0.
        /// </summary>
        public string Url
        {
            get { return m_location.ToString(); }
            set
            {
                try
                {
                    if (m_location != new Uri(value))
                    {
                        m_location = new Uri(value);
                        Reload(true);
                    }
                }
                catch
                {
                    ReloadEverySeconds = 0;
                }
            }
        }

        /// <summary>
        /// Zero or a negative value maps to Timeout.Infinite, which stops the timer. For example,
        /// 30 gives Change(30000, 30000), so the first reload comes 30 seconds after the change and
        /// one follows every 30 seconds. The timer is changed only while visible is set.
        /// </summary>
        public int ReloadEverySeconds
        {
            get { return m_reloadEverySeconds; }
            set
            {
                m_reloadEverySeconds = value;

                if (visible)
                {
                    int interval = m_reloadEverySeconds > 0 ? m_reloadEverySeconds * 1000 : Timeout.Infinite;
                    m_timer.Change(interval, interval);
                }
            }
        }

        /// <summary>
        /// For a Content-Type of "text/xml; charset=utf-8" the encoding group is "utf-8"; the match
        /// runs up to the next whitespace.
        /// </summary>
        private static readonly Regex m_enc = new Regex("charset=(?'encoding'[^\\s]+)", RegexOptions.ExplicitCapture | RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        private static readonly Uri m_blank = new Uri("about:blank");

        /// <summary>
        /// No splash is shown, so the old page stays visible until the new text is written; the
        /// timer uses this overload.
        /// </summary>
        public void Reload()
        {
            Reload(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_timer.Dispose();
                m_wc.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        private class DecompressingWebClient : WebClient
        {
            protected override WebRequest GetWebRequest(Uri address)
            {
                HttpWebRequest r = base.GetWebRequest(address) as HttpWebRequest;
                r.AutomaticDecompression = DecompressionMethods.Deflate | DecompressionMethods.GZip;
                return r;
            }
        }

        /// <summary>
        /// A cancelled or failed download writes back the text that Reload saved, which replaces
        /// any splash with the previous page. Otherwise the bytes are decoded and run through the
        /// stylesheet. Any exception, including one from Invoke on a disposed control, is
        /// swallowed.
        /// </summary>
        private void m_wc_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            try
            {
                string html;
                if (e.Cancelled || e.Error != null)
                {
                    html = m_oldContents;
                }
                else
                {
                    html = GetString(m_wc.ResponseHeaders, e.Result);
                    html = FormatFeed(html);
                }

                Invoke(new Action(() => SetContents(html)));
                m_oldContents = null;

                // A reload asked for during the download runs now that the client is free.
                Action pending = m_pendingReload;
                m_pendingReload = null;
                if (pending != null)
                {
                    Invoke(pending);
                }
            }
            catch { }
        }

        /// <summary>
        /// The handler unsubscribes itself, so it runs on the first paint only. Reassigning
        /// ReloadEverySeconds pushes the current interval into the timer.
        /// </summary>
        private void CompactBrowserControl_Paint(object sender, PaintEventArgs e)
        {
            this.Paint -= CompactBrowserControl_Paint;
            visible = true;
            ReloadEverySeconds = ReloadEverySeconds;
        }

        /// <summary>
        /// Timer callbacks run on a thread-pool thread, so the reload is marshalled to the UI
        /// thread; an Invoke that fails before the handle exists or after disposal is ignored.
        /// </summary>
        private void timer_Tick(object state)
        {
            try
            {
                Invoke(new Action(() => Reload()));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Navigation passes while no document exists yet or while SetContents is writing. Any
        /// other navigation, such as a clicked link, is cancelled and handed to LaunchBrowser.
        /// </summary>
        private void m_webBrowser_Navigating(object sender, WebBrowserNavigatingEventArgs e)
        {

            try
            {
                e.Cancel = m_webBrowser.Document != null && !m_refreshing;
                if (e.Cancel)
                {
                    LaunchBrowser(e.Url);
                }
            }
            catch
            {
            }
        }



        /// <summary>
        /// Only http, https and mailto addresses reach the shell, which opens them with the
        /// system's default handler; null and other schemes such as file are ignored.
        /// </summary>
        private void LaunchBrowser(Uri location)
        {
            if (location == null ||
                (location.Scheme != Uri.UriSchemeHttp && location.Scheme != Uri.UriSchemeHttps && location.Scheme != Uri.UriSchemeMailto))
            {
                return;
            }

            Process.Start(
                new ProcessStartInfo
                {
                    Verb = "open",
                    UseShellExecute = true,
                    FileName = location.ToString()
                });
        }

        /// <summary>
        /// The saved DocumentText lets a failed download restore the page after a splash.
        /// m_pendingReload holds a single action, so several reloads requested during one download
        /// collapse into the last one.
        /// </summary>
        private void Reload(bool displaySplash)
        {
            Action reload = () =>
            {
                m_oldContents = m_webBrowser.DocumentText;
                if (displaySplash)
                {
                    SetContents(Properties.Resources.Loading);
                }
                m_wc.DownloadDataAsync(m_location);
            };

            // While a download is still running, the reload waits until it has completed, because
            // WebClient allows only one request at a time.
            if (m_wc.IsBusy)
            {
                m_pendingReload = reload;
            }
            else
            {
                reload();
            }
        }

        /// <summary>
        /// m_refreshing marks the write so that m_webBrowser_Navigating doesn't cancel the
        /// navigation it causes, and the finally clears it even if writing throws.
        /// </summary>
        private void SetContents(string html)
        {
            m_refreshing = true;
            try
            {
                m_webBrowser.Document.OpenNew(true);
                m_webBrowser.Document.Write(html);
            }
            finally
            {
                m_refreshing = false;
            }

        }

        /// <summary>
        /// The stylesheet is loaded from the embedded Feed resource on first use and kept. If the
        /// input isn't well-formed XML or the transform fails, the catch returns the input
        /// unchanged, because xml is replaced only after a complete transform.
        /// </summary>
        private string FormatFeed(string xml)
        {
            if (m_xslt == null)
            {
                m_xslt = new XslCompiledTransform();
                using (MemoryStream ms = new MemoryStream(Properties.Resources.Feed))
                using (XmlReader rdr = XmlReader.Create(ms))
                {
                    m_xslt.Load(rdr);
                }
            }

            try
            {
                StringBuilder sb = new StringBuilder();
                using (XmlWriter wtr = XmlWriter.Create(sb, new XmlWriterSettings { Encoding = m_xslt.OutputSettings.Encoding, OmitXmlDeclaration = true, Indent = false }))
                {
                    using (StringReader s = new StringReader(xml))
                    using (XmlReader r = XmlReader.Create(s))
                    {
                        XsltArgumentList args = new XsltArgumentList();
                        args.AddParam("maxlen", string.Empty, MaxLength);
                        m_xslt.Transform(r, args, wtr);
                    }

                    wtr.Flush();
                    xml = sb.ToString();
                }
            }
            catch { }

            return xml;
        }


        /// <summary>
        /// The encoding is chosen in this order: the Content-Encoding header if it is non-empty,
        /// else the Content-Type charset, then the encoding the XML reader finds in the body, and
        /// finally StreamReader's byte-order-mark detection. A missing header or an unknown name
        /// makes GetEncoding throw, which only leaves enc null.
        /// </summary>
        private static string GetString(WebHeaderCollection responseHeaders, byte[] data)
        {
            string body;

            Encoding enc = null;
            try
            {
                string v = responseHeaders[HttpResponseHeader.ContentEncoding];
                if (string.IsNullOrEmpty(v))
                {
                    v = m_enc.Match(responseHeaders[HttpResponseHeader.ContentType]).Groups["encoding"].Value;
                }
                enc = Encoding.GetEncoding(v);
            }
            catch { }

            // if we didn't get a header encoding, look for an XML encoding first!
            if (enc == null)
            {
                try
                {
                    // use an xml text reader to parse out the encoding
                    using (MemoryStream ms = new MemoryStream(data))
                    using (XmlTextReader txt = new XmlTextReader(ms))
                    {
                        // DTDs are skipped and no resolver is set, so reading the declaration
                        // fetches nothing external.
                        txt.DtdProcessing = DtdProcessing.Ignore;
                        txt.XmlResolver = null;
                        // Moving to the first content node makes the reader consume the XML
                        // declaration, and Encoding then reflects it.
                        txt.MoveToContent();
                        enc = txt.Encoding;
                    }
                }
                catch { }
            }
            using (MemoryStream ms = new MemoryStream(data))
            using (StreamReader sr = enc != null ? new StreamReader(ms, enc) : new StreamReader(ms, true))
            {
                body = sr.ReadToEnd();
            }

            return body;
        }

        #region ILayoutElement Members

        protected override Padding DefaultMargin
        {
            get { return Padding.Empty; }
        }

        protected override Padding DefaultPadding
        {
            get { return Padding.Empty; }
        }

        /// <summary>
        /// Minimum and initial sizes are scaled for screen DPI, and FillMode.Both lets the host
        /// stretch the control in both directions.
        /// </summary>
        public override System.Drawing.Size MinimumSize
        {
            get { return new System.Drawing.Size(DrawingHelper.ScaleDpiX(150), DrawingHelper.ScaleDpiY(100)); }
        }

        public override System.Drawing.Size MaximumSize
        {
            get { return new System.Drawing.Size(32767, 32767); }
        }

        public FillMode FillMode
        {
            get { return FillMode.Both; }
        }

        public System.Drawing.Size InitialSize
        {
            get { return new System.Drawing.Size(DrawingHelper.ScaleDpiX(300), DrawingHelper.ScaleDpiY(200)); }
        }

        public System.Drawing.Size PreferredMinimumSize
        {
            get { return MinimumSize; }
        }

        public System.Drawing.Size PreferredMaximumSize
        {
            get { return MaximumSize; }
        }

        #endregion


        private System.Xml.Xsl.XslCompiledTransform m_xslt;
        private readonly WebClient m_wc = new DecompressingWebClient();
        private System.Threading.Timer m_timer;
        /// <summary>
        /// Reload writes this on the UI thread, and the completion handler reads it.
        /// </summary>
        private volatile string m_oldContents;
        /// <summary>
        /// Set only while the client is busy, and cleared when the completion handler runs it.
        /// </summary>
        private Action m_pendingReload;
        private bool m_refreshing;
        private Uri m_location = m_blank;
        int m_reloadEverySeconds = Properties.Settings.Default.ReloadEverySeconds;
        bool visible = true;

        WebBrowser m_webBrowser = new WebBrowser
        {
            Dock = DockStyle.Fill,
            AllowWebBrowserDrop = false,
            IsWebBrowserContextMenuEnabled = true,
            ScriptErrorsSuppressed = true
        };



    }
}
