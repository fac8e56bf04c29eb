using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Ralberel.Zalsalor.Repository.Diagnostics;

namespace Ralberel.Zalsalor.WordAutomation
{
    /// <summary>
    /// The outcome of one command for a COM caller: Success and the command's value, or the text of
    /// the error that ended it. Nothing is thrown to the caller.
    /// </summary>
    [ComVisible(true)]
    [Guid("7E0C3F5B-4C1D-4B8E-9B0A-2A6E8F1D3C55")]
    [ProgId("AutomationResult")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public sealed class AutomationResult
    {
        private AutomationResult(bool success, object value, string errorMessage)
        {
            Success = success;
            Value = value;
            ErrorMessage = errorMessage;
        }

        public bool Success { get; private set; }

        /// <summary>What the command answered: a DocInfo, a file name, a StringEnumerator, or null.</summary>
        public object Value { get; private set; }

        public string ErrorMessage { get; private set; }

        /// <summary>
        /// Runs the command; an exception is logged and becomes a failed result with its message.
        /// </summary>
        internal static AutomationResult FromCommand(Func<object> command)
        {
            try
            {
                return new AutomationResult(true, command(), null);
            }
            catch (Exception e)
            {
                var inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
                LogInternal.Error(inner);
                return new AutomationResult(false, null, inner.Message);
            }
        }
    }

    /// <summary>
    /// A document as the commands and events report it: its id and client/matter numbers (the
    /// document's custom properties), its file and whether it is saved.
    /// </summary>
    [ComVisible(true)]
    [Guid("0B7B1C2E-64C5-4F52-8C1B-5D3E0E9A7F21")]
    [ProgId("DocInfo")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public sealed class DocInfo
    {
        public string ID { get; set; }
        public string ClientId { get; set; }
        public string MatterId { get; set; }
        public string FullName { get; set; }
        public bool Saved { get; set; }
    }

    [ComVisible(false)]
    public delegate void DocInfoEventHandler(DocInfo docInfo);
}
