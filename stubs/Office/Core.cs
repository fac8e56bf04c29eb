// Stand-in for Microsoft.Office.Core (office.dll): the shared Office types.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// Only msoTrue and msoFalse exist in this stub; Office's MsoTriState also has msoCTrue (1),
    /// msoTriStateMixed (-2) and msoTriStateToggle (-3).
    /// </summary>
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0
    }

    /// <summary>
    /// Office also defines msoPropertyTypeNumber (1), msoPropertyTypeDate (3) and
    /// msoPropertyTypeFloat (5).
    /// </summary>
    public enum MsoDocProperties { msoPropertyTypeBoolean = 2, msoPropertyTypeString = 4 }
    public enum MsoZOrderCmd { msoSendBehindText = 5 }

    public enum MsoAppLanguageID { msoLanguageIDUI = 2 }
    public enum MsoControlType { msoControlButton = 1 }
    public enum MsoButtonStyle { msoButtonIconAndCaption = 3 }
    public enum RibbonControlSize { RibbonControlSizeRegular = 0, RibbonControlSizeLarge = 1 }

    public interface LanguageSettings
    {
        int get_LanguageID(MsoAppLanguageID Id);
    }

    // A document's properties, by name or built-in index (Word's BuiltInDocumentProperties).
    public interface DocumentProperties
    {
        DocumentProperty this[object Index] { get; }
    }

    public interface DocumentProperty
    {
        object Value { get; set; }
    }

    // Office 2007's command bars (menus, toolbars, context menus); the Office of this stand-in
    // shows ribbons, so it makes none.
    public interface CommandBars : IEnumerable
    {
        CommandBar this[object Index] { get; }
    }

    public interface CommandBar
    {
        CommandBarControls Controls { get; }
    }

    public interface CommandBarControls : IEnumerable
    {
        CommandBarControl Add([Optional] object Type, [Optional] object Id, [Optional] object Parameter, [Optional] object Before, [Optional] object Temporary);
    }

    public interface CommandBarControl
    {
        int Id { get; }
        int Index { get; }
    }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public interface CommandBarButton : CommandBarControl
    {
        MsoButtonStyle Style { get; set; }
        string Caption { get; set; }
        string TooltipText { get; set; }
        string DescriptionText { get; set; }
        bool Enabled { get; set; }
        string ShortcutText { get; set; }
        stdole.IPictureDisp Picture { get; set; }
        event _CommandBarButtonEvents_ClickEventHandler Click;
    }
}
