/*
 * COM-visible, immutable pair of a logon name and an integer permission level, with conversions to
 * and from the repository authorization type. Instances come only from the internal factories,
 * because the constructor is private.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [Serializable]
    [ComVisible(true)]
    [Guid ("0DFCE48F-B567-4A8B-8E20-13A3AA44B118")]
    [ClassInterface (ClassInterfaceType.None)]
    [ProgId("Authorization")]
    [ComDefaultInterface (typeof (IAuthorization))]
    public sealed class Authorization : IAuthorization
    {
        private Authorization (String logonName, int permissionLevel)
        {
            LogonName = logonName;
            PermissionLevel = permissionLevel;
        }

        public String LogonName { get; private set; }
        public int PermissionLevel { get; private set; }

        /// <summary>
        /// Gives the current Windows user the Owner level; the Authorizations factories use it to
        /// seed new clients and cases.
        /// </summary>
        internal static Authorization CreateNew()
        {
            return CreateNew (WindowsIdentity.GetCurrent().Name, (int)Repository.PermissionLevel.Owner);
        }

        internal static Authorization CreateNew (string logonName, int permissionLevel)
        {
            return new Authorization (logonName, permissionLevel);
        }

        /// <summary>
        /// The level crosses to COM as an int. The casts in both directions keep the numeric value
        /// and do no range check.
        /// </summary>
        internal static Authorization Map (Repository.Authorization a)
        {
            return new Authorization (a.LogonName, (int)a.PermissionLevel);
        }

        internal Repository.Authorization Map()
        {
            return new Repository.Authorization { LogonName = LogonName, PermissionLevel = (Repository.PermissionLevel)PermissionLevel };
        }
    }
}
