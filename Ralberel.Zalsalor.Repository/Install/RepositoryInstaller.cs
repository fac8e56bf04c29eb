/*
 * Creates the log directory at install time and gives authenticated users modify rights on it.
 * Uninstall and rollback delete it, along with any logs inside.
 */
namespace Ralberel.Zalsalor.Repository.Install
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Configuration.Install;
	using System.IO;
	using System.Security.AccessControl;
	using System.Security.Principal;
	using Diagnostics;

	[RunInstaller(true)]
	public class RepositoryInstaller : Installer
	{
		public override void Install(IDictionary stateSaver)
		{
			try
			{
				// Rights are set only when this step creates the directory, so an existing
				// directory keeps its current access rules.
				if (!Directory.Exists(LogInternal.LogDir))
				{
					Directory.CreateDirectory(LogInternal.LogDir);
					var info = new DirectoryInfo(LogInternal.LogDir);
					var sec = info.GetAccessControl();
					// The inheritance flags pass the rule to subfolders and log files created
					// later. SetAccessRule replaces any allow rules already held by the same
					// identity.
					sec.SetAccessRule(new FileSystemAccessRule(
						new SecurityIdentifier(WellKnownSidType.AuthenticatedUserSid, null),
						FileSystemRights.Modify,
						InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
						PropagationFlags.None,
						AccessControlType.Allow));
					info.SetAccessControl(sec);
				}
			}
			catch (Exception x)
			{
				// The error is written to the installer log and rethrown, so the install fails and
				// rollback can run.
				Context.LogMessage(x.ToString());
				throw;
			}
			finally
			{
				// Being in finally, the base install runs even when the directory setup has
				// thrown.
				base.Install(stateSaver);
			}
		}

		public override void Uninstall(IDictionary savedState)
		{
			RemoveDir();
			base.Uninstall(savedState);
		}

		public override void Rollback(IDictionary savedState)
		{
			RemoveDir();
			base.Rollback(savedState);
		}

		private void RemoveDir()
		{
			try
			{
				if (Directory.Exists(LogInternal.LogDir))
				{
					Directory.Delete(LogInternal.LogDir, true);
				}
			}
			catch (Exception x)
			{
				// Errors are logged and swallowed so a failed delete does not stop uninstall or
				// rollback.
				Context.LogMessage(x.ToString());
			}
		}
	}
}
