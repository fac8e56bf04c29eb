/*
 * Wraps calls to the external check-out service: undoing a check-out, checking a document in or
 * out, and searching checked-out documents. Each call builds one request and sends it through
 * Channel<ExternalCheckOut_Port>.Use. An EndpointNotFoundException is logged and rethrown as a
 * WarningException carrying Resources.NoConnection, with the original as inner exception.
 */
using System;
using Ralberel.Zalsalor.Repository.Diagnostics;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient;
using exclientNS = Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.ExternalCheckOut;
using System.ServiceModel;
using System.ComponentModel;
using System.Collections.Generic;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Services
{
    internal static class CheckInService
    {
        /// <summary>
        /// Read from settings once, when the type is initialized, and sent as the page size of
        /// every search.
        /// </summary>
        static readonly int m_pageSize = Settings.Default.PageSize;

        public static void UndoCheckOutFile(string clientId, string matterId, string documentId)
        {
            try
            {
                exclientNS.UndoCheckOutFile undoCheckOutFile = new exclientNS.UndoCheckOutFile(clientId, matterId, documentId);

                // Only EndpointNotFoundException is translated; other exceptions from the channel
                // reach the caller as thrown.
                Channel<exclientNS.ExternalCheckOut_Port>.Use(channel => channel.UndoCheckOutFile(undoCheckOutFile));
            }
            catch (EndpointNotFoundException ex)
            {
                Log.Error(ex);
                throw new WarningException(Resources.NoConnection, ex);
            }
        }

        public static void CheckInFile(string clientId, string matterId, string documentId, string versionComment)
        {
            try
            {
                exclientNS.CheckInFile cif = new exclientNS.CheckInFile(clientId, matterId, documentId, versionComment);

                Channel<exclientNS.ExternalCheckOut_Port>.Use(channel => channel.CheckInFile(cif));
            }
            catch (EndpointNotFoundException ex)
            {
                Log.Error(ex);
                throw new WarningException(Resources.NoConnection, ex);
            }
        }

        public static void CheckOutFile(string clientId, string matterId, string documentId)
        {
            try
            {
                exclientNS.CheckOutFile of = new exclientNS.CheckOutFile(clientId, matterId, documentId);

                Channel<exclientNS.ExternalCheckOut_Port>.Use(channel => channel.CheckOutFile(of));
            }
            catch (EndpointNotFoundException ex)
            {
                Log.Error(ex);
                throw new WarningException(Resources.NoConnection, ex);
            }
        }
        
        public static IEnumerable<exclientNS.Document> Search(string query)
        {
            try
            {
                // The request carries a documentResult holding one Document with a default Added
                // value; the call returns the Document array from the reply's documentResult.
                exclientNS.Document[] documents = Channel<exclientNS.ExternalCheckOut_Port>.Use(channel =>
                    channel.GetCheckedOutDocuments(
                        new exclientNS.GetCheckedOutDocuments
                        {
                            pageSize = m_pageSize,
                            query = query,
                            documentResult = new exclientNS.DocumentSet
                                                 {
                                                     Document = new exclientNS.Document[] {new exclientNS.Document {Added = new DateTime()}}
                                                 }
                        })
                       .documentResult.Document);
                // A search without hits arrives as no array at all.
                return documents ?? new exclientNS.Document[0];
            }
            catch (EndpointNotFoundException ex)
            {
                // EndpointNotFoundException derives from CommunicationException, so this clause
                // must stay above the next one for the no-connection warning to be raised.
                Log.Error(ex);
                throw new WarningException(Resources.NoConnection, ex);
            }
            catch (CommunicationException ex)
            {
                // A communication failure caused by an InvalidOperationException yields an empty
                // result, like a search without hits; any other communication failure propagates
                // unchanged.
                if (ex.InnerException != null && ex.InnerException is System.InvalidOperationException)
                {
                    return new exclientNS.Document[0];
                }
                else
                {
                    throw;
                }
            }
        }
    }
}
