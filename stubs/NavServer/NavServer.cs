// Stand-in for the Dynamics NAV server of the law office: its SOAP web services (every port of
// the NAVSvcClient assembly, one endpoint per company in the data file) and the file store that
// SavingFile's URL points at (HTTP PUT of the file's bytes, GET of the stored file).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Threading;
using Ralberel.UserSettings;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient;

namespace NavServer
{
    public class NavServer : IDisposable
    {
        public static readonly Type[] Ports =
        {
            typeof(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter.SearchMatter_Port),
            typeof(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MatterMetaData.MatterMetaData_Port),
            typeof(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SaveFile.SaveFile_Port),
            typeof(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.ExternalCheckOut.ExternalCheckOut_Port),
            typeof(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MailContacts.MailContacts_Port),
            typeof(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.LegalOfficeFunctions.LegalOfficeFunctions_Port),
            typeof(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.DocumentExport.DocumentExport_Port),
            typeof(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Employees.Employee_Port),
            typeof(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment.Appointment_Port),
            typeof(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.TimeRegistration.TimeRegistration_Port),
            typeof(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.TimeRegistrationMk2.TimeReg_Port),
            typeof(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.WorkTypes.WorkType_Port),
            typeof(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.FileStoreInfo.FileStoreInfo_Port),
        };

        private readonly ServiceHost m_host;
        private readonly HttpListener m_uploads = new HttpListener();
        public readonly NavService Service;

        /// <summary>
        /// Serves the data file's companies on 127.0.0.1:port; the journal and the uploads/ folder
        /// go to outDir.
        /// </summary>
        public NavServer(int port, string dataFile, string outDir)
        {
            var root = "http://127.0.0.1:" + port + "/";
            Directory.CreateDirectory(Path.Combine(outDir, "uploads"));
            Service = new NavService(dataFile, root, outDir);
            // Each endpoint holds a pool thread while it waits for requests; the requests themselves
            // must not wait for the pool to grow.
            ThreadPool.SetMinThreads(4 * Ports.Length * Service.Companies.Count, 4 * Ports.Length * Service.Companies.Count);
            m_host = new ServiceHost(Service, new Uri(root));
            // A binding of its own and an address relative to the host for each endpoint: with one
            // shared binding and absolute addresses, Mono's endpoints did not answer here.
            foreach (var company in Service.Companies)
                foreach (var port_ in Ports)
                    m_host.AddServiceEndpoint(port_, new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue }, company.NavBaseAddress[0].Substring(root.Length) + Channel.ServicePath(port_));
            m_host.Open();
            // Mono readies the endpoints after Open, and a request that comes too early is lost:
            // each endpoint is asked until it answers (with a fault, as the request is empty).
            foreach (var endpoint in m_host.Description.Endpoints)
                WaitUntilAnswered(endpoint.Address.Uri);
            // The file store is on the next port: a kept-alive connection that an upload used went
            // on to the upload listener, and the web service request sent on it was lost.
            m_uploads.Prefixes.Add("http://127.0.0.1:" + (port + 1) + "/upload/");
            m_uploads.Start();
            new Thread(Serve) { IsBackground = true, Name = "uploads" }.Start();
        }

        private static void WaitUntilAnswered(Uri address)
        {
            for (int i = 0; ; i++)
            {
                var request = (HttpWebRequest)WebRequest.Create(address);
                request.Method = "POST";
                request.ContentType = "text/xml";
                request.Headers.Add("SOAPAction", "\"\"");
                request.Timeout = 2000;
                try
                {
                    using (var body = request.GetRequestStream())
                    {
                        var envelope = System.Text.Encoding.UTF8.GetBytes("<s:Envelope xmlns:s=\"http://schemas.xmlsoap.org/soap/envelope/\"><s:Body/></s:Envelope>");
                        body.Write(envelope, 0, envelope.Length);
                    }
                    request.GetResponse().Close();
                    return;
                }
                catch (WebException e)
                {
                    if (e.Response != null)
                    {
                        e.Response.Close();
                        return;
                    }
                    if (i == 30)
                        throw;
                }
            }
        }

        /// <summary>PUT upload/...: the body becomes the file uploads/... of outDir; GET gives it back.</summary>
        private void Serve()
        {
            while (m_uploads.IsListening)
            {
                HttpListenerContext context;
                try { context = m_uploads.GetContext(); }
                catch (Exception) { return; }
                var response = context.Response;
                try
                {
                    var path = Service.UploadPath(context.Request.Url.AbsoluteUri);
                    var method = context.Request.HttpMethod;
                    if (method != "PUT" && method != "GET")
                        response.StatusCode = 405;
                    else if (path == null || method == "GET" && !File.Exists(path))
                        response.StatusCode = 404;
                    else if (method == "GET")
                    {
                        var bytes = File.ReadAllBytes(path);
                        response.ContentLength64 = bytes.Length;
                        response.OutputStream.Write(bytes, 0, bytes.Length);
                    }
                    else
                    {
                        Directory.CreateDirectory(Path.GetDirectoryName(path));
                        using (var file = File.Create(path))
                            context.Request.InputStream.CopyTo(file);
                        Service.Record("-", "Upload", context.Request.Url.AbsoluteUri + " -> " + path + " (" + new FileInfo(path).Length + " bytes)");
                        response.StatusCode = 201;
                    }
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    response.StatusCode = 500;
                }
                response.Close();
            }
        }

        public void Dispose()
        {
            m_uploads.Close();
            m_host.Close();
        }

        /// <summary>
        /// NavServer.exe [port, 7047] [output folder, NavServer.out beside the exe] [--register]:
        /// --register points the user's NavBaseAddress setting at the first company.
        /// </summary>
        public static void Main(string[] args)
        {
            var plain = args.Where(a => !a.StartsWith("--")).ToArray();
            var exeDir = AppDomain.CurrentDomain.BaseDirectory;
            int port = plain.Length > 0 ? int.Parse(plain[0]) : 7047;
            var outDir = Path.GetFullPath(plain.Length > 1 ? plain[1] : Path.Combine(exeDir, "NavServer.out"));
            using (var server = new NavServer(port, Path.Combine(exeDir, "navdata.xml"), outDir))
            {
                foreach (var company in server.Service.Companies)
                    Console.WriteLine("NAV company " + company.Name + ": " + company.NavBaseAddress[0]);
                if (args.Contains("--register"))
                {
                    UserSetting.Set(UserSetting.NavBaseAddress, server.Service.Companies[0].NavBaseAddress[0]);
                    Console.WriteLine("NavBaseAddress of this user set to " + server.Service.Companies[0].NavBaseAddress[0]);
                }
                Console.WriteLine("Journal: " + server.Service.JournalPath + "; uploads: " + Path.Combine(outDir, "uploads") + ". Ctrl+C ends.");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
