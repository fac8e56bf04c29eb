/*
 * Gives typed access to the add-in's resource strings and bitmaps, each looked up by name through
 * one shared ResourceManager. The strings are resolved for the thread's current UI culture. For
 * that reason, CreateButton first calls EnsureDotNetUILanguage, which aligns that culture with
 * Outlook's UI language. Every property does a fresh lookup on each read, so nothing is cached
 * here apart from the manager itself.
 */
namespace Ralberel.Zalsalor.Repository.MSOutlook.Properties
{
    /// <summary>
    /// The add-in's texts, the names of the user properties that mark a filed mail, and its images.
    /// </summary>
    internal class Resources
    {
        /// <summary>
        /// Created on first access by ResourceManager and reused by every property after that.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("Ralberel.Zalsalor.Repository.MSOutlook.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        /// <summary>
        /// Used as Safe.Execute's message when a wrapped command throws and an error is shown.
        /// </summary>
        internal static string UnexpectedError { get { return ResourceManager.GetString("UnexpectedError"); } }
        internal static string Save { get { return ResourceManager.GetString("Save"); } }
        internal static string SaveTip { get { return ResourceManager.GetString("SaveTip"); } }
        internal static string UpdateEMail { get { return ResourceManager.GetString("UpdateEMail"); } }
        internal static string UpdateEMailTip { get { return ResourceManager.GetString("UpdateEMailTip"); } }
        internal static string Settings { get { return ResourceManager.GetString("Settings"); } }
        internal static string SettingsTip { get { return ResourceManager.GetString("SettingsTip"); } }
        /// <summary>
        /// These two pairs have no readers among the code shown here.
        /// </summary>
        internal static string SaveToZalsalor { get { return ResourceManager.GetString("SaveToZalsalor"); } }
        internal static string SaveToZalsalorTip { get { return ResourceManager.GetString("SaveToZalsalorTip"); } }
        internal static string UpdateToZalsalor { get { return ResourceManager.GetString("UpdateToZalsalor"); } }
        internal static string UpdateToZalsalorTip { get { return ResourceManager.GetString("UpdateToZalsalorTip"); } }
        /// <summary>
        /// These four names are the user properties that MailStore.Mark adds to a filed mail. They
        /// are localized like any other string, so the property names follow the UI culture at the
        /// moment of marking.
        /// </summary>
        internal static string ClientNo { get { return ResourceManager.GetString("ClientNo"); } }
        internal static string MatterNo { get { return ResourceManager.GetString("MatterNo"); } }
        internal static string ArchiveDate { get { return ResourceManager.GetString("ArchiveDate"); } }
        internal static string ArchivedBy { get { return ResourceManager.GetString("ArchivedBy"); } }
        /// <summary>
        /// These are the caption and labels of OptionsForm.
        /// </summary>
        internal static string OptionsCaption { get { return ResourceManager.GetString("OptionsCaption"); } }
        internal static string OptionsAccounts { get { return ResourceManager.GetString("OptionsAccounts"); } }
        internal static string OptionsDisableSentEvents { get { return ResourceManager.GetString("OptionsDisableSentEvents"); } }
        internal static string DumpCaption { get { return ResourceManager.GetString("DumpCaption"); } }

        /// <summary>
        /// The ThisAddIn buttons show this 16-pixel image, converted to an OLE picture through
        /// IPictureDispHost.
        /// </summary>
        internal static global::System.Drawing.Bitmap zalsalor16 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("zalsalor16"); } }
        internal static global::System.Drawing.Bitmap zalsalor32 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("zalsalor32"); } }
        internal static global::System.Drawing.Bitmap ZalsalorModern32 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("ZalsalorModern32"); } }
        internal static global::System.Drawing.Bitmap CheckInFile32 { get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("CheckInFile32"); } }
    }
}
