/*
 * Hooks the Word Application's before-save, before-print and before-close events to this object's
 * handlers, and unhooks them again at cleanup.
 */
using Microsoft.Office.Interop.Word;

namespace Ralberel.Zalsalor.WordAutomation
{
    public sealed partial class WordApplication
    {
        /// <summary>
        /// Word has started: its save, print and close reach this object's handlers.
        /// </summary>
        private void Instance_Initialize(Application app)
        {
            app.DocumentBeforeSave += OnDocumentBeforeSave;
            app.DocumentBeforePrint += OnDocumentBeforePrint;
            app.DocumentBeforeClose += OnDocumentBeforeClose;
        }

        /// <summary>
        /// Takes off exactly the three handlers Instance_Initialize adds, so a cleaned-up
        /// Application no longer calls into this object.
        /// </summary>
        private void Instance_Cleanup(Application app)
        {
            app.DocumentBeforeSave -= OnDocumentBeforeSave;
            app.DocumentBeforePrint -= OnDocumentBeforePrint;
            app.DocumentBeforeClose -= OnDocumentBeforeClose;
        }
    }
}
