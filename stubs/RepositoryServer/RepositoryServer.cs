/*
 * Stand-in for the Zalsalor repository REST service (not part of this project): serves the WCF
 * contracts of ZalsalorRepository over HTTP from an in-memory store, with ServiceFault's
 * FaultingWebHttpBehavior on every endpoint, so failures reach clients as the service's HTTP 400
 * faults. Start: mono RepositoryServer.exe [base address], default http://127.0.0.1:32042/RepositoryDev/.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.Threading;
using Ralberel.Zalsalor.Repository;
using Ralberel.Zalsalor.ServiceFault;

namespace Ralberel.Zalsalor.Stubs
{
    /// <summary>
    /// The bytes behind the Links of documents and versions.
    /// </summary>
    [ServiceContract]
    public interface IContent
    {
        [OperationContract, WebGet(UriTemplate = "{documentId}")]
        Stream GetContent(string documentId);

        [OperationContract, WebGet(UriTemplate = "{documentId}/{versionLabel}")]
        Stream GetVersionContent(string documentId, string versionLabel);
    }

    public static class RepositoryServer
    {
        public const string DefaultBaseAddress = "http://127.0.0.1:32042/RepositoryDev/";

        /// <summary>
        /// Opens the service on baseAddress (ending in '/'), one endpoint per contract.
        /// </summary>
        public static ServiceHost Start(string baseAddress)
        {
            // Mono's host keeps a pool thread waiting on each endpoint; without spare threads the
            // first requests wait for the pool to grow.
            ThreadPool.SetMinThreads(64, 64);
            var host = new ServiceHost(new RepositoryService(baseAddress), new Uri(baseAddress));
            Add<IAuthorizations>(host, "authorizations");
            Add<IClientCases>(host, "clientcases");
            Add<IClients>(host, "clients");
            Add<IDocuments>(host, "documents");
            Add<IFileProperties>(host, "fileproperties");
            Add<IPropertyValues>(host, "propertyvalues");
            Add<ITests>(host, "tests");
            Add<IVersions>(host, "versions");
            Add<IArchiveFeed>(host, "archivefeed");
            Add<IContent>(host, "content");
            host.Open();
            return host;
        }

        private static void Add<T>(ServiceHost host, string path)
        {
            var binding = new WebHttpBinding { MaxReceivedMessageSize = int.MaxValue, MaxBufferSize = int.MaxValue };
            binding.ReaderQuotas.MaxArrayLength = binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            var endpoint = host.AddServiceEndpoint(typeof(T), binding, path);
            endpoint.Behaviors.Add(new Faulting().Create());
            endpoint.Behaviors.Add(new StreamUploads());
        }

        /// <summary>
        /// Reaches the behaviour that ServiceFault's configuration element creates.
        /// </summary>
        private sealed class Faulting : FaultingWebHttpBehaviorElement
        {
            public IEndpointBehavior Create() => (IEndpointBehavior)CreateBehavior();
        }

        /// <summary>
        /// Mono's WCF client sends a Stream argument as the XML of a serialized MemoryStream, which
        /// Mono's host cannot read into a Stream parameter: operations taking a Stream read it here.
        /// </summary>
        private sealed class StreamUploads : IEndpointBehavior
        {
            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher dispatcher)
            {
                foreach (var operation in endpoint.Contract.Operations.Where(o => o.Messages[0].Body.Parts.Any(p => p.Type == typeof(Stream))))
                {
                    var dispatch = dispatcher.DispatchRuntime.Operations[operation.Name];
                    dispatch.Formatter = new Formatter(dispatch.Formatter, endpoint.Address.Uri, operation);
                }
            }

            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection parameters) { }
            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime runtime) { }
            public void Validate(ServiceEndpoint endpoint) { }

            private sealed class Formatter : IDispatchMessageFormatter
            {
                private readonly IDispatchMessageFormatter m_inner;
                private readonly Uri m_base;
                private readonly UriTemplate m_template;
                private readonly MessagePartDescription[] m_parts;

                public Formatter(IDispatchMessageFormatter inner, Uri baseUri, OperationDescription operation)
                {
                    m_inner = inner;
                    m_base = baseUri;
                    m_template = new UriTemplate(operation.Behaviors.Find<WebInvokeAttribute>().UriTemplate);
                    m_parts = operation.Messages[0].Body.Parts.ToArray();
                }

                public void DeserializeRequest(Message message, object[] parameters)
                {
                    var match = m_template.Match(m_base, message.Headers.To);
                    for (var i = 0; i < parameters.Length; i++)
                    {
                        var value = match.BoundVariables[m_parts[i].Name];
                        parameters[i] = m_parts[i].Type == typeof(Stream)
                            ? new MemoryStream(((MemoryStream)new DataContractSerializer(typeof(MemoryStream)).ReadObject(message.GetReaderAtBodyContents())).ToArray())
                            : new QueryStringConverter().ConvertStringToValue(value, m_parts[i].Type);
                    }
                }

                public Message SerializeReply(MessageVersion version, object[] parameters, object result) => m_inner.SerializeReply(version, parameters, result);
            }
        }

        public static void Main(string[] args)
        {
            var address = args.Length > 0 ? args[0] : DefaultBaseAddress;
            Start(address.EndsWith("/") ? address : address + "/");
            Console.WriteLine("Repository stand-in listening on " + address);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
