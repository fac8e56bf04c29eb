/*
 * Serves as the program launched from the SendTo shortcuts. It turns the paths passed as arguments
 * into files grouped by folder and hands them to Process.Save, or to Process.Update when the first
 * argument is "-update"; each file's transfer goes through Process.Upload. A "-warmup" argument
 * instead loads types from related assemblies, creates any missing SendTo shortcuts, and exits.
 * Folders are expanded breadth-first, and any folder that cannot be listed is skipped.
 */
using Ralberel.Zalsalor.Repository.SendTo.Core;
using Ralberel.Zalsalor.Repository.SendTo.Install;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.IO;

namespace Ralberel.Zalsalor.Repository.SendTo
  {
  /// <summary>
  /// DirectoryInfo equality is by reference, so comparing FullName is what lets files from one
  /// folder fall into one group; the comparison is case-sensitive, so "C:\A" and "c:\a" form
  /// separate groups.
  /// </summary>
  internal class DirectoryInfoComparer : EqualityComparer<DirectoryInfo>
    {
    private DirectoryInfoComparer ()
      {
      }

    public override bool Equals (DirectoryInfo x, DirectoryInfo y)
      {
      return x.FullName == y.FullName;
      }

    public override int GetHashCode (DirectoryInfo obj)
      {
      return obj.FullName.GetHashCode ();
      }

    public static readonly DirectoryInfoComparer Instance = new DirectoryInfoComparer ();
    }

  internal class Warmup
    {
    public Warmup ()
      {
      // Each call instantiates the named type from the named assembly, which loads that assembly.
      PreJit ("Ralberel.Zalsalor.Repository.SendTo.Core", "Ralberel.Zalsalor.Repository.SendTo.Core.Process");
      PreJit ("ZalsalorRepository", "Ralberel.Zalsalor.Repository.Interop.Clients");
      PreJit ("Ralberel.Zalsalor.ServiceFault", "Ralberel.Zalsalor.Fault");
      PreJit ("Ralberel.Zalsalor.Repository.MSExcel", "Ralberel.Zalsalor.Repository.MSExcel.ThisAddIn");
      PreJit ("Ralberel.Zalsalor.Repository.MSOutlook", "Ralberel.Zalsalor.Repository.MSOutlook.ThisAddIn");
      PreJit ("Ralberel.Zalsalor.Repository.MSPowerPoint", "Ralberel.Zalsalor.Repository.MSPowerPoint.ThisAddIn");
      PreJit ("Ralberel.Zalsalor.Repository.MSWord", "Ralberel.Zalsalor.Repository.MSWord.ThisAddIn");

      // The state is an empty throwaway Hashtable, so the recorded paths are discarded.
      new SendToShortCut ().Install (new Hashtable ());
      }

    [MethodImpl (MethodImplOptions.NoOptimization)]
    private static void PreJit (String assemblyName, String typeName)
      {
      try
        {
        // Only a missing assembly file is tolerated; any other failure propagates out of the
        // Warmup constructor.
        Activator.CreateInstance (assemblyName, typeName);
        }
      catch (FileNotFoundException)
        {
        }
      }
    }

  internal static class Program
    {
    [STAThread]
    static Int32 Main (String[] args)
      {
      Application.EnableVisualStyles ();
      Application.SetCompatibleTextRenderingDefault (false);

      // Only the first argument is examined, case-insensitively, so "-UPDATE" matches; with no
      // arguments it becomes an empty string.
      var cmd = (args.FirstOrDefault () ?? String.Empty).ToLowerInvariant ();
      var isWarmup = "-warmup" == cmd;

      if (isWarmup)
        {
        GC.KeepAlive (new Warmup ());
        return 0;
        }

      var isUPdate = "-update" == cmd;
      // With "-update" the flag itself is dropped, and every remaining argument is treated as a
      // path.
      var files =
        isUPdate
          ? GetFiles (args.Skip (1))
          : GetFiles (args);
      
      // Paths that name neither a file nor a folder produce nothing; when no file remains, usage
      // text is shown and -2 is returned.
      if (files.FirstOrDefault () == null)
        {
        MessageBox.Show (Properties.Resources.Using);
        return -2;
        }

      if (isUPdate)
        Process.Update (null, files, SaveFile);
      else
        {
        String clientId = null, matterId = null;
        Process.Save (null, files, SaveFile, ref clientId, ref matterId);
        }

      return 0;
      }

    static IEnumerable<IGrouping<DirectoryInfo, FileData>> GetFiles (IEnumerable<String> paths)
      {
      // Files are grouped by their own directory, so files in a subfolder form a separate group
      // from their parent. ToArray walks the disk once, so the emptiness check and Process see the
      // same groups.
      return GetFilesInternal (paths).GroupBy (f => new DirectoryInfo (Path.GetDirectoryName (f.FileName)), DirectoryInfoComparer.Instance).ToArray ();
      }

    static IEnumerable<FileData> GetFilesInternal (IEnumerable<String> paths)
      {
      return
        paths.SelectMany (path =>
          {
          // A file yields one entry labelled with its name without extension. A folder yields
          // every file beneath it, each labelled with the folder's own name; separators are
          // trimmed first so that "C:\Docs\" gives "Docs".
          if (!File.Exists (path))
            {
            if (!Directory.Exists (path))
              return new FileData[] { };

            return GetFiles (path).Select (file => new FileData (file, Path.GetFileName (path.TrimEnd (Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar))));
            }
          return new[] { new FileData (path, Path.GetFileNameWithoutExtension (path)) };
          });
      }

    /// <summary>
    /// Each directory is yielded before its subfolders are listed; a folder that cannot be listed
    /// due to access rights contributes no subfolders.
    /// </summary>
    private static IEnumerable<String> GetDirectories (String startDirectory)
      {
      var dirs = new Queue<string> ();
      dirs.Enqueue (startDirectory);

      while (dirs.Count > 0)
        {
        var dir = dirs.Dequeue ();
        yield return dir;
        String[] subDirs;
        
        try
          {
          subDirs = Directory.GetDirectories (dir);
          }
        catch (UnauthorizedAccessException)
          {
          subDirs = new String[0];
          }
        
        foreach (string subDir in subDirs)
          dirs.Enqueue (subDir);
        }
      }

    private static IEnumerable<String> GetFiles (String startDirectory)
      {
      foreach (var dir in GetDirectories (startDirectory))
        {
        String[] files;
        try
          {
          // A folder that cannot be listed due to access rights contributes no files, and the walk
          // continues.
          files = Directory.GetFiles (dir);
          }
        catch (UnauthorizedAccessException)
          {
          files = new String[0];
          }
        
        foreach (var file in files)
          yield return file;
        }
      }

    /// <summary>
    /// The signature matches the callback Process expects; only fileName, destinationUrl and
    /// progress are used.
    /// </summary>
    private static void SaveFile (string refCountName, object state, string fileName, string description, Uri destinationUrl, Action<int> progress)
      {
      Process.Upload (fileName, destinationUrl, progress);
      }
    }
  }
