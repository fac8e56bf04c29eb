/*
 * Small helpers of the COM classes: invariant ids, times of day in seconds, the checks of
 * Assert as extensions, the checks of each COM object before it is sent, and list mappings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Ralberel.Zalsalor.Repository.Interop;

namespace Ralberel.Zalsalor.Repository.Extensions
{
    internal static class InteropExtensions
    {
        /// <summary>
        /// The "D" format gives 32 hex digits in hyphenated groups, and the invariant culture keeps
        /// the text the same on every machine.
        /// </summary>
        public static string ToStringInvariant(this Guid id) => id.ToString("D", CultureInfo.InvariantCulture);

        /// <summary>
        /// Counts whole seconds since midnight and drops any fraction, so 13:45:30.7 gives 46800 +
        /// 2700 + 30 = 49530.
        /// </summary>
        public static int GetSecondsToday(this DateTime time) => (int)time.TimeOfDay.TotalSeconds;

        /// <summary>
        /// These three wrappers only let callers write value.IsGuid(name) in place of the matching
        /// Assert call.
        /// </summary>
        public static void IsGuid(this string value, string name) => Assert.IsGuid(value, name);

        public static void IsNotNull(this object value, string name) => Assert.IsNotNull(value, name);

        public static void IsLogonName(this string logonName, string name) => Assert.IsLogonName(logonName, name);

        /// <summary>
        /// The null check comes first, so a null client fails there before its Id is read; then
        /// come the guid, the title, and an administrator that may be null.
        /// </summary>
        public static void Validate(this Interop.Client c)
        {
            Assert.IsNotNull(c, "client");
            Assert.IsGuid(c.Id, "Id");
            Assert.IsTitle(c.Title);
            Assert.IsLogonNameOrNull(c.Administrator, "Administrator");
        }

        public static void Validate(this Interop.ClientCase c)
        {
            Assert.IsNotNull(c, "clientCase");
            Assert.IsGuid(c.Id, "Id");
            Assert.IsTitle(c.Title);
        }

        public static void Validate(this Interop.Document d)
        {
            Assert.IsNotNull(d, "document");
            Assert.IsGuid(d.Id, "Id");
            Assert.IsTitle(d.Title);
        }

        /// <summary>
        /// Besides the id and title checks, a property's DataType must be a DataType value.
        /// </summary>
        public static void Validate(this Interop.FileProperty p)
        {
            Assert.IsNotNull(p, "fileProperty");
            Assert.IsGuid(p.Id, "Id");
            Assert.IsTitle(p.Title);
            Assert.IsEnum<DataType>(p.DataType, "DataType");
        }

        /// <summary>
        /// Authorizations have no id or title, so only the logon name and the level are checked.
        /// </summary>
        public static void Validate(this Interop.Authorization a)
        {
            Assert.IsNotNull(a, "permission");
            Assert.IsLogonName(a.LogonName, "LogonName");
            Assert.IsEnum<PermissionLevel>(a.PermissionLevel, "PermissionLevel");
        }

        /// <summary>
        /// The mapping is lazy: nothing is mapped until the result is enumerated, and each
        /// enumeration calls Map again.
        /// </summary>
        public static IEnumerable<Interop.FileProperty> Map(this IEnumerable<Repository.FileProperty> c)
        {
            foreach (var i in c)
                yield return Interop.FileProperty.Map(i);
        }

        /// <summary>
        /// The same context is passed to every mapped client.
        /// </summary>
        public static IEnumerable<Interop.Client> Map(this IEnumerable<Repository.Client> c, Clients context)
        {
            foreach (var i in c)
                yield return Interop.Client.Map(context, i);
        }
    }
}
