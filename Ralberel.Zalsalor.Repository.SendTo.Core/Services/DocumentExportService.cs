/*
 * Fetches the document list of one matter from the NAV document export service, returning null
 * instead of throwing when the call fails.
 */
using System;
using System.ServiceModel;
using System.Linq;
using System.Collections.Generic;
using System.Runtime.CompilerServices;


using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.DocumentExport;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;
using Ralberel.Zalsalor.Repository.Diagnostics;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;
using Ralberel.Zalsalor.Repository.SendTo.Core.Exceptions;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Services
{
    class DocumentExportService
    {
        /// <summary>
        /// Get the documents of a matter from Dynamics NAV.
        /// </summary>
        /// <param name="matterNo">Matter number</param>
        /// <returns></returns>
        public List<DocumentDocument> getDocumentList(string matterNo, bool useCache, ref DocumentDevelopments documentDev )
        {
            List<DocumentDocument> results = null;
            // A null matter number is sent as an empty string, and an empty DocumentDevelopments
            // object is supplied for the service to fill.
            GetMatterDev para = new GetMatterDev() { matterNo = matterNo ?? String.Empty, documentDev = new DocumentDevelopments() };
            try
            {
                Log.Debug(String.Format("Calling Get Matter Dev for {0}", matterNo));
                // The returned array is copied into a new list; a null array makes the constructor
                // throw, which lands in the catch and yields null.
                results = new List<DocumentDocument>(Channel<DocumentExport_Port>.Use(e =>
                {
                    return e.GetMatterDev(para).documentDev.DocumentDocument;
                }));

            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
            // Callers must treat null as failure, whereas an empty list means the call succeeded
            // and found no documents.
            return results;
        }
    }
}
