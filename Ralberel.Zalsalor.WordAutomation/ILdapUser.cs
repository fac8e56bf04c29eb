/*
 * Declares the read-only dual COM interface through which a directory user's logon name, type,
 * names, SID, disabled flag and distinguished and principal names are read.
 */
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.WordAutomation
{
    /// <summary>One directory user, as LdapUser exposes it to COM clients.</summary>
    [ComVisible(true)]
    [Guid("6C1E2B47-2F0D-4C8A-9E51-7D3A4B6C8E10")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [System.CLSCompliant(false)]
    public interface ILdapUser
    {
        /// <summary>
        /// Script clients may call these by DispId, so numbers 1 to 8 must stay attached to the
        /// same properties.
        /// </summary>
        [DispId(1)]
        string LogonName { get; }

        [DispId(2)]
        int Type { get; }

        [DispId(3)]
        string Name { get; }

        [DispId(4)]
        string SID { get; }

        [DispId(5)]
        string AccountName { get; }

        [DispId(6)]
        bool Disabled { get; }

        [DispId(7)]
        string DistinguishedName { get; }

        [DispId(8)]
        string UserPrincipalName { get; }
    }
}
