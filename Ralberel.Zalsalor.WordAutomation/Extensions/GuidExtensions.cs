/*
 * Adds a Guid-to-text conversion that gives the same hyphenated 8-4-4-4-12 form of lowercase hex
 * digits whatever the current culture.
 */
using System;
using System.Globalization;

namespace Ralberel.Zalsalor.WordAutomation.Extensions
{
    public static class GuidExtensions
    {
        /// <summary>The 36-character form, 00000000-0000-0000-0000-000000000000, in every culture.</summary>
        public static string ToStringInvariant(this Guid guid)
        {
            return guid.ToString("D", CultureInfo.InvariantCulture);
        }
    }
}
