/*
 * Supplies a configuration element whose behavior makes web HTTP endpoints report every exception
 * as an XML Fault body with HTTP 400. CreateBehavior builds the behavior, and
 * AddServerErrorHandlers swaps in the single ErrorHandler at endpoint setup. ProvideFault then
 * maps each exception to a Fault, builds the reply and attaches the HTTP and body-format
 * properties.
 */
using System;
using System.Net;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Ralberel.Zalsalor.ServiceFault
{
    /// <summary>
    /// BehaviorType and CreateBehavior name the same nested type, which configuration can reach
    /// only through this element.
    /// </summary>
    public class FaultingWebHttpBehaviorElement : BehaviorExtensionElement
    {
        public override Type BehaviorType
        {
            get { return typeof (FaultingWebHttpBehavior); }
        }

        protected override object CreateBehavior()
        {
            return new FaultingWebHttpBehavior();
        }

        private class FaultingWebHttpBehavior : WebHttpBehavior
        {
            protected override void AddServerErrorHandlers(
                ServiceEndpoint endpoint,
                EndpointDispatcher endpointDispatcher)
            {
                // Removes the handlers already on the shared channel dispatcher, so this handler
                // alone produces the replies.
                endpointDispatcher.ChannelDispatcher.ErrorHandlers.Clear();
                endpointDispatcher.ChannelDispatcher.ErrorHandlers.Add(new ErrorHandler());
            }

            private class ErrorHandler : IErrorHandler
            {
                public bool HandleError(Exception error)
                {
                    // Returning true marks the error as handled, so WCF does not abort the session
                    // or instance context.
                    return true;
                }

                public void ProvideFault(Exception error, MessageVersion version, ref Message fault)
                {
                    // A FaultException<Fault> passes its detail through, and a plain
                    // FaultException gives its reason with Code "General". Any other exception
                    // gives its message and its type name minus "Exception".
                    Fault faultMessage;
                    var faultException = error as FaultException<Fault>;
                    if (faultException != null)
                    {
                        faultMessage = faultException.Detail;
                    }
                    else
                    {
                        var faultExceptionNoDetail = error as FaultException;
                        if (faultExceptionNoDetail != null)
                        {
                            faultMessage = new Fault
                                               {
                                                   Reason = faultExceptionNoDetail.Reason.ToString(),
                                                   Code = "General"
                                               };
                        }
                        else
                        {
                            faultMessage = new Fault
                                               {
                                                   Reason = error.Message,
                                                   Code = error.GetType().Name.Replace("Exception", string.Empty),
                                               };
                        }
                    }

                    // Create new message to reply with
                    fault = Message.CreateMessage(version, string.Empty, faultMessage,
                                                  new DataContractSerializer(typeof(Fault)));

                    // Every reply is HTTP 400 whatever StatusCode holds, and the description joins
                    // reason and code, e.g. "Not Found [Missing]". SuppressEntityBody false keeps
                    // the Fault body in the response.
                    var property = new HttpResponseMessageProperty
                                       {
                                           StatusCode = HttpStatusCode.BadRequest,
                                           StatusDescription = faultMessage.Reason + " [" + faultMessage.Code + "]",
                                           SuppressEntityBody = false,
                                       };

                    fault.Properties.Add(HttpResponseMessageProperty.Name,
                                                                           property);
                    // Tells the web encoder to write the serialized Fault body as XML.
                    fault.Properties.Add("WebBodyFormatMessageProperty",
                                                                           new WebBodyFormatMessageProperty(WebContentFormat.Xml));
                }
            }
        }
    }
}
