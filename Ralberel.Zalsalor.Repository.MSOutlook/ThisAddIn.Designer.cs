// What Visual Studio generates beside ThisAddIn: the add-in's globals, its ribbon collection and
// the ribbon factory that the VSTO runtime calls for each window.
namespace Ralberel.Zalsalor.Repository.MSOutlook
{
    partial class ThisAddIn
    {
        protected override Microsoft.Office.Tools.Ribbon.OfficeRibbon[] CreateRibbonObjects()
        {
            return new Microsoft.Office.Tools.Ribbon.OfficeRibbon[] { new Ribbon1() };
        }
    }

    internal sealed partial class ThisRibbonCollection : Microsoft.Office.Tools.Ribbon.RibbonReadOnlyCollection
    {
        internal ThisRibbonCollection(System.Collections.Generic.IList<Microsoft.Office.Tools.Ribbon.OfficeRibbon> ribbons, object context) :
            base(ribbons, context)
        {
        }

        /// <summary>The ribbons of one explorer or inspector.</summary>
        internal ThisRibbonCollection this[Microsoft.Office.Interop.Outlook.Inspector inspector]
        {
            get { return GetRibbonContextCollection<ThisRibbonCollection>(inspector); }
        }

        internal Ribbon1 Ribbon1
        {
            get { return GetRibbon<Ribbon1>(); }
        }
    }

    internal sealed partial class Globals
    {
        private Globals()
        {
        }

        internal static ThisAddIn ThisAddIn { get; set; }

        internal static ThisRibbonCollection Ribbons
        {
            get { return ThisAddIn == null ? null : new ThisRibbonCollection(ThisAddIn.Ribbons, null); }
        }
    }
}
