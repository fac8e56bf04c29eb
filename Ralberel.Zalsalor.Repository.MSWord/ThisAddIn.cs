/*
 * The Word add-in. Word creates ThisAddIn and starts it through the VSTO entry point, which hands
 * in Word's Application; the ribbon (Ribbon1) calls the static members below. Send To's -warmup
 * creates it by name, so the constructor needs no host.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Ralberel.Zalsalor.WordAutomation.Extensions;
using Word = Microsoft.Office.Interop.Word;

namespace Ralberel.Zalsalor.Repository.MSWord
{
    [Microsoft.VisualStudio.Tools.Applications.Runtime.StartupObjectAttribute(0)]
    [System.CLSCompliant(false)]
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddIn
    {
        private const string className = "OpusApp";
        private readonly Model m_model = new Model();

        internal Word.Application Application;

        /// <summary>
        /// Raised while the add-in saves the temporary copy that it uploads.
        /// </summary>
        internal bool NoSaveAs { get; set; }

        public ThisAddIn() :
            base("AddIn", "ThisAddIn")
        {
        }

        protected override void Initialize()
        {
            base.Initialize();
            this.Application = this.GetHostItem<Word.Application>(typeof(Word.Application), "Application");
            Globals.ThisAddIn = this;
            System.Windows.Forms.Application.EnableVisualStyles();
        }

        internal static void EnsureDotNetUILanguage()
        {
            int lcid = Globals.ThisAddIn.Application.LanguageSettings.get_LanguageID(MsoAppLanguageID.msoLanguageIDUI);
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.LCID != lcid)
                System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lcid);
        }

        /// <summary>
        /// Word's window that shows the active document, found by its caption.
        /// </summary>
        internal static IWin32Window GetActiveWindow()
        {
            return Win32Window.From(className, Globals.ThisAddIn.Application.ActiveWindow.Caption);
        }

        /// <summary>
        /// Saves the active document to a matter that the user picks.
        /// </summary>
        internal static void SaveToMatter()
        {
            var document = Globals.ThisAddIn.Application.ActiveDocument;
            Globals.ThisAddIn.m_model.SaveToMatter(document.GetDocInfo(), GetActiveWindow(), document);
        }
    }

    internal static partial class Globals
    {
        internal static ThisAddIn ThisAddIn { get; set; }
    }
}
