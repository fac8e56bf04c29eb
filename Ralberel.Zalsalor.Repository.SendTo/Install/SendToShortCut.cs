/*
 * Installs up to two shortcuts in the current user's SendTo folder, both aimed at the same target
 * program next to this assembly, with the second passing "-update". The full path of each shortcut
 * it saves is stored in the install state under its own key. Rollback and Uninstall read those
 * keys to delete the files. A shortcut that already exists is neither replaced nor recorded, so it
 * is never removed later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Configuration.Install;

using IWshRuntimeLibrary;

namespace Ralberel.Zalsalor.Repository.SendTo.Install
  {
  [RunInstaller (true)]
  public class SendToShortCut : Installer
    {
    /// <summary>
    /// Install writes these keys and RemoveShortcut reads them, so both must use the same values.
    /// </summary>
    private const String ShortcutPathKey = "ShortcutPath";
    private const String ShortcutPathKey2 = "ShortcutPath2";
    
    public override void Install (IDictionary stateSaver)
      {
      try
        {
        try
          {
          IWshShortcut shortcut = CreateShortcut (
            Properties.Resources.SendToLinkFileName,
            Properties.Resources.ShortcutDescription,
            Properties.Resources.IconFileName);
          // Null means a file of that name already exists in SendTo, so nothing is saved and no
          // key is stored.
          if (shortcut != null)
            {
            shortcut.Save ();
            stateSaver[ShortcutPathKey] = shortcut.FullName;
            }

          shortcut = CreateShortcut (
            Properties.Resources.SendToLinkFileName2,
            Properties.Resources.ShortcutDescription2,
            Properties.Resources.IconFileName2);
          if (shortcut != null)
            {
            // Both shortcuts share a target, and this leading argument is what makes Program.Main
            // take its update path.
            shortcut.Arguments   = "-update";
            shortcut.Save ();
            stateSaver[ShortcutPathKey2] = shortcut.FullName;
            }
          }
        catch (Exception ex)
          {
          Context.LogMessage (ex.ToString ());
          // Logging and rethrowing makes the install fail; the finally block still passes
          // stateSaver to base.Install before the exception leaves.
          throw;
          }
        }
      finally
        {
        base.Install (stateSaver);
        }
      }

    private static IWshShortcut CreateShortcut (String fileName, String description, String iconFileName)
      {
      IWshShortcut Shortcut = null;

      String Destination = Path.Combine (
        Environment.GetFolderPath (Environment.SpecialFolder.SendTo),
        fileName);

      // The check means an existing link is left untouched.
      if (!System.IO.File.Exists (Destination))
        {
        WshShell Shell = new WshShellClass ();
        Shortcut = (IWshShortcut)Shell.CreateShortcut (Destination);
        // The working directory is the folder holding this assembly, so the target and icon paths
        // below are resolved next to it.
        Shortcut.WorkingDirectory = Path.GetDirectoryName (typeof (SendToShortCut).Assembly.Location);
        Shortcut.TargetPath = Path.Combine (Shortcut.WorkingDirectory, Properties.Resources.SendToTarget);
        Shortcut.IconLocation = Path.Combine (Shortcut.WorkingDirectory, iconFileName);
        Shortcut.Description = description;
        }

      return Shortcut;
      }

    public override void Rollback (IDictionary savedState)
      {
      // The base step runs first, then the shortcuts recorded by Install are deleted.
      base.Rollback (savedState);

      RemoveShortcut (savedState);
      }

    public override void Uninstall (IDictionary savedState)
      {
      base.Uninstall (savedState);

      RemoveShortcut (savedState);
      }

    /// <summary>
    /// Errors are logged but not rethrown, so a failed delete stops neither uninstall or rollback
    /// nor the other shortcut's delete.
    /// </summary>
    private void RemoveShortcut (IDictionary savedState)
      {
      foreach (var key in new[] { ShortcutPathKey, ShortcutPathKey2 })
        try
          {
          if (savedState.Contains (key))
            {
            // A key stored with a null value is skipped rather than passed to File.Delete.
            String shortcutPath = (String)savedState[key];
            if (shortcutPath != null)
              System.IO.File.Delete (shortcutPath);
            }
          }
        catch (Exception ex)
          {
          Context.LogMessage (ex.ToString ());
          }
      }
    }
  }
