/*
 * Converts service search results into interop ones one by one with Interop.SearchResult.Map; as
 * an iterator, nothing is read, and a null source does not throw, until enumeration starts.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Ralberel.Zalsalor.Repository.Extensions
{
    static class SearchResultExtensions
    {
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0", Justification = "Serialization created.")]
        public static IEnumerable<Interop.SearchResult> Map(this IEnumerable<Repository.SearchResult> vs) 
        { 
            foreach (var v in vs)
            {
                yield return Interop.SearchResult.Map(v);
            }
        }
    }
}
