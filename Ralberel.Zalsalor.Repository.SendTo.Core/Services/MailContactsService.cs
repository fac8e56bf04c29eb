/*
 * Searches mail contacts by matter number through the NAV mail contacts service and returns the
 * service's contact array. A missing endpoint becomes a warning with a user-facing text.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;

using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MailContacts;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient;
using System.ComponentModel;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;
using Ralberel.Zalsalor.Repository.Diagnostics;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Services
{
    class MailContactsService
    {
        public static IEnumerable<MailContactData> Search(string query)
        {
            MailContactData[] result=null;
            try
            {
                Log.Debug(string.Format("Creating Channel"));

                // The query is sent as the matter number, and the request holds a dataset with one
                // empty contact record for the service to fill.
                result = Channel<MailContacts_Port>.Use(channel =>
                    channel.SearchRequest(
                        new SearchRequest
                        {
                            matterNo=query,
                            mailContactsWS=new MailContactDataset{MailContactData=new MailContactData[] { new MailContactData() } },
                             })
                    .mailContactsWS.MailContactData);
            }
            catch (EndpointNotFoundException ex)
            {
                Log.Error(ex);
                // Carries the NoConnection resource text and keeps the original exception as the
                // inner exception.
                throw new WarningException(Resources.NoConnection, ex);
            }
            catch (Exception ex)
            {
                
                // Other failures are logged here and then passed on to the caller.
                Log.Error(ex);
                throw ex;
            }
            return result;
        }
    }
}
