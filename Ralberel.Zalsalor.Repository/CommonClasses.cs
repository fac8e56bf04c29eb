/*
 * Names Office releases by their major version numbers, using an enum nested in a static class.
 */
using Ralberel.Zalsalor.Repository;
using NLog;

namespace Ralberel.Zalsalor.Repository {
    public static class CommonClasses {
        /// <summary>
        /// No member has the value 13, so casting 13 to this enum gives an unnamed value.
        /// </summary>
        public enum OfficeVersions {
            OFFICE_2016 = 16,
            OFFICE_2013 = 15,
            OFFICE_2010 = 14,
            OFFICE_2007 = 12,
            OFFICE_2003 = 11
        }
    }
}
