/*
 * Extension methods that drive Word through COM interop: they bring a window to the front, turn a
 * mail-merge main document into finished output, place watermark pictures in section 1 footers,
 * and keep per-document metadata in built-in and custom document properties. Each metadata getter
 * and setter goes through GetProperty, SetProperty or DeleteProperty, which reach the properties
 * collection late-bound by reflection on its Item, Value, Add and Delete members. GetProperty
 * turns any failure into null, so a missing key reads as null, false or no format. CompleteMerge
 * reads the MergeToDoc property to decide whether to merge, and SetWatermark calls
 * EnsureDifferentFirstPage before it fills the first-page footer.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;

namespace Ralberel.Zalsalor.WordAutomation.Extensions
{
    [System.CLSCompliant(false)]
    public static class IWin32WindowExtensions
    {
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>
        /// Makes the window the foreground window, so that the dialogs it owns open in front of Word.
        /// </summary>
        public static void ForceForegroundWindow(this IWin32Window window)
        {
            // The handles are compared first, so SetForegroundWindow is called only when another
            // window holds the foreground.
            if (GetForegroundWindow() != window.Handle)
                SetForegroundWindow(window.Handle);
        }

        /// <summary>
        /// Freezes a merged document into plain content, story by story. Merge fields with a result
        /// are unlinked, which leaves their text. Empty merge fields are deleted, together with the
        /// line they leave blank. IF and INCLUDETEXT fields are unlinked only outside the main text
        /// story. CREATEDATE fields are always unlinked. Other field types are left as they are.
        /// </summary>
        internal static void RemoveMergeFields(this Microsoft.Office.Interop.Word.Document wrdDoc)
        {
            OnErrorResume(delegate
            {
                // For a document that is still a merge document, the view is switched to show
                // merge results instead of field codes before the field results are read below.
                if (wrdDoc.MailMerge.State != WdMailMergeState.wdMainDocumentOnly
                    && wrdDoc.MailMerge.State != WdMailMergeState.wdNormalDocument)
                {
                    wrdDoc.MailMerge.ViewMailMergeFieldCodes = 0;
                    wrdDoc.ActiveWindow.View.ShowFieldCodes = false;
                }

                // Each story (main text, headers, footers and so on) keeps its own Fields
                // collection, so fields outside the body are only reached through StoryRanges.
                // The fields are listed first, as deleting or unlinking one shrinks the collection.
                foreach (Range storyRange in wrdDoc.StoryRanges)
                {
                    foreach (Field field in storyRange.Fields.Cast<Field>().ToList())
                    {
                        switch (field.Type)
                        {
                            case WdFieldType.wdFieldMergeField:
                                {
                                    // A merge field with an empty result is removed, and then its
                                    // whole line is checked. For example, take a line that holds
                                    // only an address field that merged to nothing. After the
                                    // delete, HomeKey moves the Selection to the line start and
                                    // EndKey extends it to the line end. The selection text is
                                    // then just the paragraph mark, so one character is deleted
                                    // and the empty line goes away.
                                    if (string.IsNullOrEmpty(field.Result.Text))
                                    {
                                        field.Select();
                                        field.Delete();
                                        object unit = WdUnits.wdLine;
                                        object missing = Missing.Value;
                                        wrdDoc.Application.Selection.HomeKey(ref unit, ref missing);
                                        object oUnit = WdUnits.wdLine, oExtend = WdMovementType.wdExtend;
                                        wrdDoc.Application.Selection.EndKey(ref oUnit, ref oExtend);
                                        string selectionText = wrdDoc.Application.Selection.Text;
                                        // Character 13 is Word's paragraph mark, so this test
                                        // matches a line with nothing else on it.
                                        if (selectionText == ((char)13).ToString())
                                        {
                                            object unit1 = WdUnits.wdCharacter;
                                            object count = 1;
                                            wrdDoc.Application.Selection.Delete(ref unit1, ref count);
                                        }
                                    }
                                    else
                                        field.Unlink();
                                }
                                break;
                            // IF fields stay live in the main text and are unlinked in headers,
                            // footers and other stories.
                            case WdFieldType.wdFieldIf:
                                if (storyRange.StoryType != WdStoryType.wdMainTextStory)
                                    field.Unlink();
                                break;
                            case WdFieldType.wdFieldIncludeText:
                                if (storyRange.StoryType != WdStoryType.wdMainTextStory)
                                    field.Unlink();
                                break;
                            // Unlinking replaces the field with its current result, so the
                            // creation date shown is fixed as text.
                            case WdFieldType.wdFieldCreateDate:
                                field.Unlink();
                                break;
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Runs the delegate directly and catches nothing, so a COM exception raised inside
        /// RemoveMergeFields reaches its caller.
        /// </summary>
        private static void OnErrorResume(Action command)
        {
            command.Invoke();
        }

        /// <summary>
        /// Merges only when the document is a merge main document and its custom MergeToDoc
        /// property is true. It then returns the new merged document and makes Word visible.
        /// Otherwise it returns the input unchanged, including null.
        /// </summary>
        public static Microsoft.Office.Interop.Word.Document CompleteMerge(this Microsoft.Office.Interop.Word.Document wrdDoc)
        {
            if (wrdDoc != null)
            {
                MailMerge mergeWrd = wrdDoc.MailMerge;
                if (mergeWrd != null && mergeWrd.MainDocumentType != WdMailMergeMainDocType.wdNotAMergeDocument &&
                    GetMergeToDoc(wrdDoc))
                {
                    // The type and destination are overwritten whatever they were before, so any
                    // merge main document is executed as form letters into a new document.
                    mergeWrd.MainDocumentType = WdMailMergeMainDocType.wdFormLetters;
                    mergeWrd.Destination = WdMailMergeDestination.wdSendToNewDocument;
                    object missing = Missing.Value;
                    mergeWrd.Execute(ref missing);

                    // Execute returns nothing. With a new-document destination, the merge result
                    // is expected to be the application's active document, so it is read from
                    // there.
                    var destDoc = wrdDoc.Application.ActiveDocument;
                    if (destDoc == null)
                        throw new InvalidOperationException();
                    destDoc.Application.Visible = true;
                    return destDoc;
                }
            }

            return wrdDoc;
        }

        /// <summary>
        /// A null or empty path skips that footer. A first-page picture first switches on a
        /// different first page, so that it appears on page 1 only. The next-page picture goes into
        /// the primary footer, which covers the remaining pages.
        /// </summary>
        internal static void SetWatermark(this Microsoft.Office.Interop.Word.Document wrdDoc, string firstPagePath, string nextPagePath)
        {
            if (!string.IsNullOrEmpty(firstPagePath))
            {
                EnsureDifferentFirstPage(wrdDoc);
                SetHeaderFooterWatermark(wrdDoc, WdHeaderFooterIndex.wdHeaderFooterFirstPage, firstPagePath);
            }

            if (!string.IsNullOrEmpty(nextPagePath))
                SetHeaderFooterWatermark(wrdDoc, WdHeaderFooterIndex.wdHeaderFooterPrimary, nextPagePath);
        }

        /// <summary>
        /// Brings Word and this document to the front, sets the window caption and maximizes the
        /// window. It does nothing when the document is null or the title is empty, and it returns
        /// the same document so that calls can be chained.
        /// </summary>
        internal static Microsoft.Office.Interop.Word.Document Activate(this Microsoft.Office.Interop.Word.Document wrdDoc, string title)
        {
            // Make sure the document is in focus
            if (wrdDoc != null && !string.IsNullOrEmpty(title))
            {
                wrdDoc.Application.Activate();
                wrdDoc.Activate();
                wrdDoc.ActiveWindow.Caption = title;
                wrdDoc.ActiveWindow.WindowState = WdWindowState.wdWindowStateMaximize;
            }
            return wrdDoc;
        }

        /// <summary>
        /// Attaches mergeFilename as the data source of a form-letter merge into a new document.
        /// All optional OpenDataSource arguments are passed as Missing. It returns false, and
        /// changes nothing, when the document is null or the file name is empty.
        /// </summary>
        internal static bool SetMergeFile(this Microsoft.Office.Interop.Word.Document wrdDoc, string mergeFilename)
        {
            if (wrdDoc != null && !string.IsNullOrEmpty(mergeFilename))
            {
                wrdDoc.MailMerge.MainDocumentType = WdMailMergeMainDocType.wdFormLetters;
                object missing = Missing.Value;
                wrdDoc.MailMerge.OpenDataSource(mergeFilename, ref missing, ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing);
                wrdDoc.MailMerge.Destination = WdMailMergeDestination.wdSendToNewDocument;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reverts a merge main document to a normal document. It returns true for any non-null
        /// document, even when it was not a merge document and nothing changed.
        /// </summary>
        public static bool RemoveMergeFile(this Microsoft.Office.Interop.Word.Document wrdDoc)
        {
            if (wrdDoc != null)
            {
                MailMerge mergeWrd = wrdDoc.MailMerge;
                if (mergeWrd != null && mergeWrd.MainDocumentType != WdMailMergeMainDocType.wdNotAMergeDocument)
                    mergeWrd.MainDocumentType = WdMailMergeMainDocType.wdNotAMergeDocument;

                return true;
            }

            return false;
        }

        internal static void EnsureDifferentFirstPage(this Microsoft.Office.Interop.Word.Document wrdDoc)
        {
            Section section = wrdDoc.Sections[1];
            PageSetup setup = section.PageSetup;
            // Word uses -1 for true in this integer flag. The copying below runs only when the
            // first page did not yet have its own header and footer.
            if (setup.DifferentFirstPageHeaderFooter != -1)
            {
                // Make sure the header is the same on all pages
                setup.DifferentFirstPageHeaderFooter = -1;
                // Turning on a different first page leaves the first-page header and footer with
                // their own content. The primary contents are copied into them so that page 1
                // keeps looking like the other pages. Range.Copy and Paste go through the system
                // clipboard.
                Range range = section.Headers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;
                range.Select();
                range.Copy();
                Range oRange = section.Headers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range;
                oRange.Paste();

                range = section.Footers[WdHeaderFooterIndex.wdHeaderFooterPrimary].Range;
                range.Select();
                range.Copy();
                oRange = section.Footers[WdHeaderFooterIndex.wdHeaderFooterFirstPage].Range;
                oRange.Paste();
            }
        }

        /// <summary>
        /// Adds the picture to the footer with the given index in section 1 only, whatever the
        /// number of sections. AddPicture's second and third arguments are LinkToFile and
        /// SaveWithDocument, so the image is embedded rather than linked.
        /// </summary>
        internal static void SetHeaderFooterWatermark(this Microsoft.Office.Interop.Word.Document wrdDoc, WdHeaderFooterIndex headerFooterIndex, string imageFilePath)
        {
            object hasHeader = false;
            object hasFooter = true;
            Section section = wrdDoc.Sections[1];
            HeaderFooter objectHeaderAndFooter = section.Footers[headerFooterIndex];
            Shape shape;
            object missing = Missing.Value;
            shape = objectHeaderAndFooter.Shapes.AddPicture(imageFilePath, ref hasHeader, ref hasFooter, ref missing, ref missing, ref missing, ref missing, ref missing);
            // make sure it is not cut off on long pages
            shape.LockAspectRatio = MsoTriState.msoTrue;
            // ..and not scaled to 100% - make it still fit on a lean page
            shape.Height = wrdDoc.PageSetup.PageHeight;
            // With the aspect ratio locked, clamping the width also scales the height. For
            // example, on a 595 by 842 point page, a 2:1 picture set to a height of 842 would be
            // 1684 wide, so it is clamped to 595 wide and 297.5 high.
            if (shape.Width > wrdDoc.PageSetup.PageWidth)
                shape.Width = wrdDoc.PageSetup.PageWidth;

            // No wrapping and allowed overlap keep the picture from pushing the footer or body
            // text aside.
            WrapFormat wrapFormat = shape.WrapFormat;
            wrapFormat.AllowOverlap = -1;
            wrapFormat.Side = WdWrapSideType.wdWrapLargest;
            wrapFormat.Type = WdWrapType.wdWrapNone;

            shape.Left = -999995;
            shape.Top = -999995;
            // Positions are taken relative to the margins, and sending the shape behind the text
            // keeps page content readable on top of the watermark.
            shape.RelativeHorizontalPosition = WdRelativeHorizontalPosition.wdRelativeHorizontalPositionMargin;
            shape.RelativeVerticalPosition = WdRelativeVerticalPosition.wdRelativeVerticalPositionMargin;
            shape.ZOrder(MsoZOrderCmd.msoSendBehindText);
        }

        /// <summary>
        /// Returns null when DocumentId is missing or is not a string.
        /// </summary>
        public static string GetDocumentID(this Microsoft.Office.Interop.Word.Document wrdDoc)
        {
            return GetProperty(wrdDoc.CustomDocumentProperties, "DocumentId") as string;
        }

        /// <summary>
        /// Removes the six custom keys this class writes. The built-in Title is left alone. Each
        /// key is first read through GetProperty, so absent keys are skipped.
        /// </summary>
        public static void ClearCustomProperties(this Microsoft.Office.Interop.Word.Document wrdDoc)
        {
            // Ensure that the properties are cleared
            if (GetProperty(wrdDoc.CustomDocumentProperties, "UseSendTo") != null)
                DeleteProperty(wrdDoc.CustomDocumentProperties, "UseSendTo");
            if (GetProperty(wrdDoc.CustomDocumentProperties, "SaveFormat") != null)
                DeleteProperty(wrdDoc.CustomDocumentProperties, "SaveFormat");
            if (GetProperty(wrdDoc.CustomDocumentProperties, "ClientId") != null)
                DeleteProperty(wrdDoc.CustomDocumentProperties, "ClientId");
            if (GetProperty(wrdDoc.CustomDocumentProperties, "MatterId") != null)
                DeleteProperty(wrdDoc.CustomDocumentProperties, "MatterId");
            if (GetProperty(wrdDoc.CustomDocumentProperties, "DocumentId") != null)
                DeleteProperty(wrdDoc.CustomDocumentProperties, "DocumentId");
            if (GetProperty(wrdDoc.CustomDocumentProperties, "MergeToDoc") != null)
                DeleteProperty(wrdDoc.CustomDocumentProperties, "MergeToDoc");
        }

        /// <summary>
        /// The title goes to the built-in Title property only when it is not empty. DocumentId and
        /// UseSendTo are written only when an id is given. A false useSendTo leaves any existing
        /// UseSendTo value in place.
        /// </summary>
        internal static void SetDocumentId(this Microsoft.Office.Interop.Word.Document wrdDoc, Guid? documentId, string title, bool useSendTo)
        {
            if (!string.IsNullOrEmpty(title))
                SetProperty(wrdDoc.BuiltInDocumentProperties, WdBuiltInProperty.wdPropertyTitle, MsoDocProperties.msoPropertyTypeString, title);
            if (documentId.HasValue)
            {
                SetProperty(wrdDoc.CustomDocumentProperties, "DocumentId", MsoDocProperties.msoPropertyTypeString, GuidExtensions.ToStringInvariant(documentId.Value));
                if (useSendTo)
                    SetProperty(wrdDoc.CustomDocumentProperties, "UseSendTo", MsoDocProperties.msoPropertyTypeBoolean, true);
            }
        }

        /// <summary>
        /// Reads the enum name that SetFileFormat stored. A name such as wdFormatPDF parses to its
        /// member, while a missing property or an unparsable string gives null. Enum.Parse also
        /// accepts a numeric string.
        /// </summary>
        public static WdSaveFormat? GetFileFormat(this Microsoft.Office.Interop.Word.Document wrdDoc)
        {
            string formatName = GetProperty(wrdDoc.CustomDocumentProperties, "SaveFormat") as string;
            if (formatName != null)
            {
                try
                {
                    return (WdSaveFormat)Enum.Parse(typeof(WdSaveFormat), formatName);
                }
                catch
                {
                    return null;
                }
            }
            else
                return null;
        }

        internal static void SetFileFormat(this Microsoft.Office.Interop.Word.Document wrdDoc, WdSaveFormat saveFormat)
        {
            // Storing the name from ToString lets GetFileFormat round-trip it through Enum.Parse.
            SetProperty(wrdDoc.CustomDocumentProperties, "SaveFormat", MsoDocProperties.msoPropertyTypeString, saveFormat.ToString());
        }

        /// <summary>
        /// An empty id is skipped rather than written, so it does not clear a value stored earlier.
        /// </summary>
        internal static void SetClientMatterId(this Microsoft.Office.Interop.Word.Document wrdDoc, string clientId, string matterId)
        {
            if (!string.IsNullOrEmpty(clientId))
                SetProperty(wrdDoc.CustomDocumentProperties, "ClientId", MsoDocProperties.msoPropertyTypeString, clientId);
            if (!string.IsNullOrEmpty(matterId))
                SetProperty(wrdDoc.CustomDocumentProperties, "MatterId", MsoDocProperties.msoPropertyTypeString, matterId);
        }

        private static string GetClientId(this Microsoft.Office.Interop.Word.Document wrdDoc)
        {
            return GetProperty(wrdDoc.CustomDocumentProperties, "ClientId") as string;
        }

        private static string GetMatterId(this Microsoft.Office.Interop.Word.Document wrdDoc)
        {
            return GetProperty(wrdDoc.CustomDocumentProperties, "MatterId") as string;
        }

        /// <summary>
        /// Any value that is not a boolean, including a missing property or the string "True",
        /// reads as false.
        /// </summary>
        public static bool GetUseSendTo(this Microsoft.Office.Interop.Word.Document wrdDoc)
        {
            var value = GetProperty(wrdDoc.CustomDocumentProperties, "UseSendTo");
            if (!(value is bool))
                return false;
            return (bool)value;
        }

        public static string GetTitle(this Microsoft.Office.Interop.Word.Document wrdDoc)
        {
            return GetProperty(wrdDoc.BuiltInDocumentProperties, WdBuiltInProperty.wdPropertyTitle) as string;
        }

        /// <summary>
        /// When no DocumentId is stored, a new GUID is generated but not written back, so repeated
        /// calls on such a document give different IDs.
        /// </summary>
        public static DocInfo GetDocInfo(this Microsoft.Office.Interop.Word.Document wrdDoc)
        {
            var info = new DocInfo
            {
                ID = wrdDoc.GetDocumentID(),
                ClientId = wrdDoc.GetClientId(),
                MatterId = wrdDoc.GetMatterId(),
                FullName = wrdDoc.FullName,
                Saved = wrdDoc.Saved
            };
            if (string.IsNullOrEmpty(info.ID))
                info.ID = GuidExtensions.ToStringInvariant(Guid.NewGuid());
            return info;
        }

        public static bool GetMergeToDoc(this Microsoft.Office.Interop.Word.Document wrdDoc)
        {
            var value = GetProperty(wrdDoc.CustomDocumentProperties, "MergeToDoc");
            if (!(value is bool))
                return false;
            return (bool)value;
        }

        /// <summary>
        /// Reads Item[key].Value late-bound, where the key may be a custom property name or a
        /// WdBuiltInProperty value. Every exception becomes null, and DebuggerNonUserCode keeps
        /// these expected failures out of the user's code when debugging.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private static object GetProperty(object properties, object key)
        {
            try
            {
                var propertiesType = properties.GetType();
                var property = propertiesType.InvokeMember(
                   "Item", System.Reflection.BindingFlags.GetProperty, null,
                   properties, new object[] { key }, System.Globalization.CultureInfo.InvariantCulture);
                var propertyType = property.GetType();
                var value = propertyType.InvokeMember(
                    "Value", System.Reflection.BindingFlags.GetProperty, null,
                   property, new object[] { }, System.Globalization.CultureInfo.InvariantCulture);

                return value;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// First tries to overwrite the Value of an existing property. If the Item lookup or the
        /// set fails with a TargetInvocationException, it adds a new property with LinkToContent
        /// false and the given type instead. A failure in Add is rethrown as its inner COM
        /// exception, while other exception types propagate unchanged.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private static void SetProperty(object properties, object key, MsoDocProperties valueType, object value)
        {
            var propertiesType = properties.GetType();
            try
            {
                var property = propertiesType.InvokeMember(
                   "Item", System.Reflection.BindingFlags.GetProperty, null,
                   properties, new object[] { key }, System.Globalization.CultureInfo.InvariantCulture);
                var propertyType = property.GetType();
                propertyType.InvokeMember(
                    "Value", System.Reflection.BindingFlags.SetProperty, null,
                   property, new object[] { value }, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (System.Reflection.TargetInvocationException)
            {
                try
                {
                    propertiesType.InvokeMember(
                        "Add", System.Reflection.BindingFlags.InvokeMethod, null,
                        properties, new object[] {
                    key, false, valueType, value }, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (System.Reflection.TargetInvocationException ex)
                {
                    throw ex.InnerException;
                }
            }
        }

        /// <summary>
        /// Deletes the property through its own Delete method. A TargetInvocationException, such as
        /// one from a missing key, is swallowed, so deleting an absent property does nothing.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        private static void DeleteProperty(object properties, object key)
        {
            var propertiesType = properties.GetType();
            try
            {
                var property = propertiesType.InvokeMember(
                   "Item", System.Reflection.BindingFlags.GetProperty, null,
                   properties, new object[] { key }, System.Globalization.CultureInfo.InvariantCulture);
                var propertyType = property.GetType();
                propertyType.InvokeMember(
                    "Delete", System.Reflection.BindingFlags.InvokeMethod, null,
                   property, null, System.Globalization.CultureInfo.InvariantCulture);
            }
            catch (System.Reflection.TargetInvocationException)
            {
            }
        }
    }
}
