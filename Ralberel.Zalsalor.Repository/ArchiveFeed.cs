/*
 * Reads the archived-mail feed for one mail address and records newly archived mail against a
 * client or a matter. GetFeed sends an If-Modified-Since header and treats communication failures
 * and null replies as an empty feed. It returns the items in reverse service order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Ralberel.Zalsalor.Repository.Extensions;

namespace Ralberel.Zalsalor.Repository
{
    public class ArchiveFeed
    {
        private static readonly IEnumerable<ArchiveFeedItem> EmptyItems = new ArchiveFeedItem[0];

        public IEnumerable<ArchiveFeedItem> GetFeed(DateTime ifModifiedSince, string mailAddresse)
        {
            var res = Channel<IArchiveFeed>.Use(svc =>
                {
                    var prop = new HttpRequestMessageProperty();
                    // The property is added to the current operation context inside the channel
                    // scope, so it applies to the call made below.
                    OperationContext.Current.OutgoingMessageProperties
                        .Add(HttpRequestMessageProperty.Name, prop);
                    // The "r" pattern writes an RFC1123 value but does not convert it, so the
                    // caller must pass a UTC time.
                    prop.Headers.Add(HttpRequestHeader.IfModifiedSince,
                                     ifModifiedSince.ToString("r"));

                    try
                    {
                        return svc.GetFeedv2(mailAddresse);
                    }
                    catch (CommunicationException)
                    {
                        return EmptyItems;
                    }
                });

            if (res == null)
                return EmptyItems;

            // Reverse is deferred LINQ, so the reversal happens when the caller enumerates.
            return res.Reverse();
        }

        public void AddItems(string clientId, string[] archivedMailIds, string[] recipients)
        {
            // The service expects recipients before archivedMailIds, the reverse of this method's
            // parameter order.
            Channel<IArchiveFeed>.Use(svc => svc.ArchivedOnClientv2(clientId, recipients, archivedMailIds));
        }

        public void AddItems(string clientId, string matterId, string[] archivedMailIds, string[] recipients)
        {
            Channel<IArchiveFeed>.Use(svc => svc.ArchivedOnMatterv2(clientId, matterId, recipients, archivedMailIds));
        }
    }
}
