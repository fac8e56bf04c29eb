/*
 * Sets up the Word ribbon buttons and handles their clicks. When the ribbon loads, the three save
 * buttons get their icon, label, tips and key tip from localized resources. A click either shows a
 * notice and stops, or starts the save-to-matter flow in ThisAddIn. All work runs through
 * Safe.Execute with the UnexpectedError message and the active window.
 */
using System;
using System.Windows.Forms;
using Ralberel.Zalsalor.WordAutomation.Extensions;

namespace Ralberel.Zalsalor.Repository.MSWord
{
    [System.CLSCompliant(false)]
    public partial class Ribbon1
    {
        private void Ribbon1_Load(object sender, Microsoft.Office.Tools.Ribbon.RibbonUIEventArgs e)
        {
            Safe.Execute(Properties.Resources.UnexpectedError, ThisAddIn.GetActiveWindow, SetButtonState);
        }

        private void SetButtonState()
        {
            // The UI language is set before any resource string is read, so that labels and tips
            // come out in the expected language.
            ThisAddIn.EnsureDotNetUILanguage();

            string version = Globals.ThisAddIn.Application.Version;
            // Only Word builds whose version string starts with "15." get the modern icon. Every
            // other build keeps the icon set in the designer.
            if (version.StartsWith("15."))
            {
                saveToMatter1.Image = saveToMatter2.Image = saveToMatter3.Image
                = Properties.Resources.ZalsalorModern32;
            }

            saveToMatter1.Label
            = saveToMatter2.Label
            = saveToMatter3.Label
            = Properties.Resources.SaveToZalsalor;

            saveToMatter1.Description
            = saveToMatter1.SuperTip
            = saveToMatter1.ScreenTip
            = saveToMatter2.Description
            = saveToMatter2.SuperTip
            = saveToMatter2.ScreenTip
            = saveToMatter3.Description
            = saveToMatter3.SuperTip
            = saveToMatter3.ScreenTip
            = Properties.Resources.SaveToZalsalorTip;

            // The key tip is the character just after '&' in the label. It is set when a character
            // follows the '&'. For example, with "Sa&ve to Zalsalor" ampIndex is
            // 2, and the key tip becomes "v". With no '&', the designer's key tip stays.
            int ampIndex = Properties.Resources.SaveToZalsalor.IndexOf('&');
            if ((ampIndex >= 0) && (ampIndex < Properties.Resources.SaveToZalsalor.Length - 1))
            {
                saveToMatter1.KeyTip
                = saveToMatter2.KeyTip
                = saveToMatter3.KeyTip
                = Properties.Resources.SaveToZalsalor.Substring(ampIndex + 1, 1);
            }
        }

        private void saveToMatter1_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            var doc = Globals.ThisAddIn.Application.ActiveDocument;
            // A document that already has an ID but is not marked for send-to only gets the
            // JustSave notice. It is not uploaded again.
            var stored = !String.IsNullOrEmpty(doc.GetDocumentID());
            var justSave = !doc.GetUseSendTo();
            if (stored && justSave)
            {
                var owner = ThisAddIn.GetActiveWindow();
                MessageBox.Show(owner, Properties.Resources.JustSave, "Zalsalor", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Safe.Execute(Properties.Resources.UnexpectedError, ThisAddIn.GetActiveWindow, ThisAddIn.SaveToMatter);
        }

        private void saveToMatter3_Click(object sender, Microsoft.Office.Tools.Ribbon.RibbonControlEventArgs e)
        {
            saveToMatter1_Click(sender, e);
        }
    }
}
