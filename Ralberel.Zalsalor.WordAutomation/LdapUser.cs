/*
 * Holds one directory account's attributes as a serializable object exposed to COM through
 * ILdapUser. The constructor is private, so outside this class instances come from the internal
 * CreateNew factory. Every property has a private setter, so its values are fixed once the object
 * is built.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.WordAutomation
{
	[Serializable]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(ILdapUser))]
	[System.Runtime.InteropServices.ComVisible(true), Guid("D9E9D098-F5A1-4550-B4BB-F1292E21BAC9"), ProgId("Authorization")]
	public sealed class LdapUser : ILdapUser
	{
		private LdapUser(string logonName, int type, string name, string sid, 
			string accountName, bool disabled, string distinguishedName, string userPrincipalName)
		{
			LogonName = logonName;
			Type = type;
			Name = name;
			SID = sid;
			AccountName = accountName;
			Disabled = disabled;
			DistinguishedName = distinguishedName;
			UserPrincipalName = userPrincipalName;
		}

        public string LogonName { get; private set; }

		public int Type { get; private set; }

		public string Name { get; private set; }



		public string SID { get; private set; }

		public string AccountName { get; private set; }

		public bool Disabled { get; private set; }

		public string DistinguishedName { get; private set; }

		public string UserPrincipalName { get; private set; }

		/// <summary>
		/// Passes its arguments straight to the constructor in the same order, with no validation,
		/// so null strings are kept as null.
		/// </summary>
		internal static LdapUser CreateNew(string logonName, int type, string name, string sid, 
			string accountName, bool disabled, string distinguishedName, string userPrincipalName)
		{
			return new LdapUser(logonName, type, name, sid, accountName, disabled, distinguishedName, userPrincipalName);
		}
	}
}
