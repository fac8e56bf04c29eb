/*
 * Wraps the case system's WCF service ports. Each method builds a request object, sends it through
 * Channel<TPort>.Use and unwraps the reply. SaveMetadata and FileNotSaved take a document URL of
 * the kind SaveFile returns, and Bill records time against a matter number. Search is static and
 * reads its page size from settings that are loaded once, when the type initialises.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ServiceModel;
using System.Linq;

using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.TimeRegistration;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MatterMetaData;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SaveFile;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Services
{
    class MatterService
    {
        static readonly int m_maxCases = Settings.Default.MaxCases;
        /// <summary>
        /// The page size is read once at type initialisation; later changes to the settings are not
        /// seen.
        /// </summary>
        static readonly int m_pageSize = Settings.Default.PageSize;
        /// <summary>
        /// Sent as the date whenever no received date is given, with UTC kind.
        /// </summary>
        static readonly DateTime NAVNullDate =
            new DateTime(1753, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        #region Get method(s)
        /// <summary>
        /// A null matter number becomes an empty string, and an empty MetaDataset is sent as a
        /// placeholder. The reply's MetaData array is returned as is.
        /// </summary>
        internal IEnumerable<NAVSvcClient.MatterMetaData.MetaData> GetMetadata(String clientId, String matterNo, String documentId, String program) {
            var parameters = new NAVSvcClient.MatterMetaData.GetMetadata
                                 {
                                     clientNo = clientId,
                                     matterNo = matterNo ?? string.Empty,
                                     documentID = documentId,
                                     metaDataSet = new NAVSvcClient.MatterMetaData.MetaDataset(),
                                     program = program
                                 };


            var result = Channel<MatterMetaData_Port>.Use(channel => channel.GetMetadata(parameters).metaDataSet.MetaData);
            return result;
        } 
        #endregion

        #region Save method(s)
        internal Uri SaveFile(String documentId, String clientNo, String matterNo, String fileName, String masterDocumentId)
        {
            // A null document ID becomes an empty string; the other values are sent unchanged.
            var parameters = new SavingFile
            {
                documentID = documentId ?? string.Empty, clientNo = clientNo, matterNo = matterNo, fileName = fileName
            };
            var s = Channel<SaveFile_Port>.Use(channel => channel.SavingFile(parameters).return_value);
            // The service's return string must be an absolute URI, otherwise the Uri constructor
            // throws UriFormatException.
            return new Uri(s);
        }

        internal void SaveMetadata(Uri documentUrl, String clientNo, String matterNo, 
            string mailFrom, string mailTo, DateTime? receivedDate, IEnumerable<NAVSvcClient.MatterMetaData.MetaData> metadata)
        {
            // Null or empty mail addresses become empty strings, and a missing received date
            // becomes NAVNullDate.
            var parameters = new SavingMetadata()
            {
                clientNo = clientNo,
                matterNo = matterNo,
                fileUrl = documentUrl.ToString(),
                mailFrom = !string.IsNullOrEmpty(mailFrom) ? mailFrom : String.Empty,
                mailTo = !string.IsNullOrEmpty(mailTo) ? mailTo : String.Empty,
                dateToUse = receivedDate.GetValueOrDefault(NAVNullDate),
                metadataValues = new NAVSvcClient.SaveFile.MetaDataset
                {
                    MetaData = metadata.Select(m =>
                               new NAVSvcClient.SaveFile.MetaData
                               {   DataContent = m.DataContent,
                                   DataType = m.DataType,
                                   FieldID = m.FieldID,
                                   FieldName = m.FieldName,
                                   Required = m.Required,
                                   MetaDataValue = new[] {new NAVSvcClient.SaveFile.MetaDataValue()},
                                   Choice = true
                               }).ToArray()
                }
            };
            Channel<SaveFile_Port>.Use(channel => channel.SavingMetadata(parameters));
        }

        internal void FileNotSaved(Uri documentUrl)
        {
            var parameters = new NotSaved
            {
                fileUrl = documentUrl.ToString()
            };
            Channel<SaveFile_Port>.Use(channel => channel.NotSaved(parameters));
        } 
        #endregion

        internal void Bill(string matterNo, TimeSpan duration)
        {
            // The duration is sent in seconds as a decimal, keeping fractions: 1 h 30 min gives
            // 5400, and 90.5 s stays 90.5.
            var parameters = new AddTimeEntry
                                 {
                                     matterNo = matterNo,
                                     timeConsumptionInSec = (decimal) duration.TotalSeconds
                                 };
            Channel<TimeRegistration_Port>.Use(channel => channel.AddTimeEntry(parameters));
        }

        #region Search method(s)
        /// <summary>
        /// The scope is sent as its integer value, so the Scope enum's numbers must match the codes
        /// the server expects. A one-element placeholder result array is sent with the request.
        /// </summary>
        public static IEnumerable<SearchResult> Search(string query, Scope searchType)
        {
            SearchResult[] result;
            try
            {
                result = Channel<SearchMatter_Port>.Use(
                    channel => channel.SearchRequest(new SearchRequest
                                                         {
                                                             pageSize = m_pageSize,
                                                             query = query,
                                                             _SearchType = (int) searchType,
                                                             searchResult = new SearchResults
                                                                                {
                                                                                    SearchResult =
                                                                                        new[] {new SearchResult()}
                                                                                }
                                                         }).searchResult.SearchResult);
            }
            catch (EndpointNotFoundException exception)
            {
                Diagnostics.Log.Error(exception);
                // A missing endpoint is logged and rethrown as a WarningException with the
                // NoConnection message; other exceptions pass through unchanged.
                throw new WarningException(Resources.NoConnection, exception);
            }
            // A search without hits arrives as no array at all.
            return result ?? new SearchResult[0];
        } 
        #endregion
    }
}
