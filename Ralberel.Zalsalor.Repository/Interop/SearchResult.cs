/*
 * Turns one service search hit into a read-only COM object. Map is the only way to build one and
 * copies each field once, and the private setters keep callers from changing the fields
 * afterwards.
 */
using System;
using System.Runtime.InteropServices;
using Ralberel.Zalsalor.Repository.Extensions;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary>
    /// One search hit; ids the hit has no part in are null.
    /// </summary>
    [ComVisible(true)]
    [Guid("BC6D7E8F-2A3B-4C4D-9E5F-607182930415")]
    [ProgId("SearchResult")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(ISearchResult))]
    public sealed class SearchResult : ISearchResult
    {
        private SearchResult()
        {
        }

        public string Title { get; private set; }
        public string Link { get; private set; }
        public string Summary { get; private set; }
        public DateTime Modified { get; private set; }
        public string ModifiedBy { get; private set; }
        public int SizeKB { get; private set; }
        public string ClientId { get; private set; }
        public string CaseId { get; private set; }
        public string DocumentId { get; private set; }
        /// <summary>
        /// Not stored: computed from Modified by GetSecondsToday on every read, so it always agrees
        /// with Modified.
        /// </summary>
        public int ModifiedN { get { return Modified.GetSecondsToday(); } }

        internal static SearchResult Map(Repository.SearchResult r)
        {
            // Link and the three ids go through ?., so a hit without a link, client, case or
            // document gets null there instead of an exception. Ids become text with
            // ToStringInvariant.
            return new SearchResult
            {
                Title = r.Title,
                Link = r.Link?.ToString(),
                Summary = r.Summary,
                Modified = r.Modified,
                ModifiedBy = r.ModifiedBy,
                SizeKB = r.SizeKB,
                ClientId = r.ClientID?.ToStringInvariant(),
                CaseId = r.CaseID?.ToStringInvariant(),
                DocumentId = r.DocumentId?.ToStringInvariant()
            };
        }
    }
}
