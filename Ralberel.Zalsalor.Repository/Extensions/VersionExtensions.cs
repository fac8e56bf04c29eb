/*
 * Converts service versions into interop file versions one by one with Interop.FileVersion.Map; as
 * an iterator, nothing is read, and a null source does not throw, until enumeration starts.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace Ralberel.Zalsalor.Repository.Extensions
{
    static class VersionExtensions
    {
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "0", Justification = "This is mapped in deserialization.")]
        public static IEnumerable<Interop.FileVersion> Map(this IEnumerable<Repository.Version> vs) 
        { 
            foreach (var v in vs)
            {
                yield return Interop.FileVersion.Map(v);
            }
        }
    }
}
