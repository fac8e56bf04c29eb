/*
 * Tests Fault and the faulting web-HTTP endpoint behavior. FromException is checked on its own: a
 * ProtocolException message ending in "(status) reason [Code]." is split into those three parts.
 * In the cases checked, other exceptions keep their message and take their type name without
 * "Exception" as the code. The service test hosts Failing on a free loopback port with the
 * behavior attached, and expects each thrown fault back as HTTP 400 with a serialized Fault body.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using Ralberel.Zalsalor;
using Ralberel.Zalsalor.ServiceFault;
using Xunit;

namespace ServiceFault.Tests
{
    [ServiceContract]
    public interface IFailing
    {
        [OperationContract, WebGet(UriTemplate = "fail/{kind}")]
        string Fail(string kind);
    }

    public class Failing : IFailing
    {
        public string Fail(string kind)
        {
            switch (kind)
            {
                // Three outcomes: a typed fault carrying its own code, a plain FaultException
                // expected to map to code General, and any other kind an ordinary exception.
                case "typed": throw new FaultException<Fault>(new Fault { Reason = "typed reason", Code = "Own" }, "typed reason");
                case "plain": throw new FaultException("plain reason");
                default: throw new ArgumentNullException(null, "null reason");
            }
        }
    }

    public class FaultTests
    {
        /// <summary>
        /// Subclassed only to reach the protected CreateBehavior, so the behavior can be attached
        /// without a config file.
        /// </summary>
        private class Element : FaultingWebHttpBehaviorElement
        {
            public IEndpointBehavior Create()
            {
                return (IEndpointBehavior)CreateBehavior();
            }
        }

        [Fact]
        public void FromExceptionReadsProtocolMessageAndMapsOtherExceptions()
        {
            // "(400) Not found here [NotFound]." yields status 400, reason "Not found here" and
            // code "NotFound".
            var fault = Fault.FromException(new ProtocolException("The remote server returned an unexpected response: (400) Not found here [NotFound]."));
            Assert.Equal(400, fault.StatusCode);
            Assert.Equal("Not found here", fault.Reason);
            Assert.Equal("NotFound", fault.Code);

            fault = Fault.FromException(new ProtocolException("The service is not there."));
            Assert.Equal("The service is not there.", fault.Reason);
            Assert.Equal("Protocol", fault.Code);

            fault = Fault.FromException(new InvalidOperationException("bad state"));
            Assert.Equal("bad state", fault.Reason);
            Assert.Equal("InvalidOperation", fault.Code);
            // A message with no status leaves StatusCode at 0.
            Assert.Equal(0, fault.StatusCode);
        }

        [Theory]
        [InlineData("null", "null reason", "ArgumentNull")]
        [InlineData("typed", "typed reason", "Own")]
        [InlineData("plain", "plain reason", "General")]
        public void ServerErrorsAnswer400WithFault(string kind, string reason, string code)
        {
            // Binding port 0 lets the system pick a free port, which is read and released for the
            // service host to take.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var address = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
            listener.Stop();
            var host = new ServiceHost(typeof(Failing), new Uri(address));
            host.AddServiceEndpoint(typeof(IFailing), new WebHttpBinding(), "").Behaviors.Add(new Element().Create());
            host.Open();
            try
            {
                var error = Assert.Throws<WebException>(() => WebRequest.Create(address + "fail/" + kind).GetResponse());
                var response = (HttpWebResponse)error.Response;
                Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
                // The status description holds the reason first and the code in brackets last, the
                // shape FromException parses.
                Assert.StartsWith(reason, response.StatusDescription);
                Assert.EndsWith("[" + code + "]", response.StatusDescription);
                var fault = (Fault)new DataContractSerializer(typeof(Fault)).ReadObject(response.GetResponseStream());
                Assert.Equal(code, fault.Code);
                Assert.StartsWith(reason, fault.Reason);
            }
            finally
            {
                host.Close();
            }
        }
    }
}
