using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Ralberel.Zalsalor.ServiceFault;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary>
    /// COM InterOp EventArgs class for displaying errors raised in the <see cref="Safe"/> method.
    /// </summary>
    [Guid("EC90AFD2-D56B-456C-9CA4-B12F76F3EE3E")]
    [ProgId("ErrorEventArgs"), ComVisible(true), Serializable,
        ClassInterface(ClassInterfaceType.None),
        ComDefaultInterface(typeof(IErrorEventArgs))]
    public sealed class ErrorEventArgs : EventArgs, IErrorEventArgs
    {
        /// <summary>
        /// Constructs a new instance of <see cref="ErrorEventArgs"/>.
        /// </summary>
        /// <param name="error">The error being handled.</param>
        public ErrorEventArgs(Exception error) : this(
            error.TargetSite.DeclaringType.Name,
            error.TargetSite.Name,
            Fault.FromException(error).Code, 
            Fault.FromException(error).Reason)
        {
        }

        /// <summary>
        /// Null parts become empty strings, so ToString can call Replace without a null check.
        /// </summary>
        private ErrorEventArgs(string sourceType, string sourceMethod, string errorType,
        string errorMessage)
        {
            SourceType = sourceType ?? string.Empty;
            SourceMethod = sourceMethod ?? string.Empty;
            ErrorType = errorType ?? string.Empty;
            ErrorMessage = errorMessage ?? string.Empty;
        }
       /// <summary>
        /// The type from which the error was raised.
        /// </summary>
        public string SourceType { get; private set; }
        /// <summary>
        /// The method from which the error was raised.
        /// </summary>
        public string SourceMethod { get; private set; }
        /// <summary>
        /// The type of the error.
        /// </summary>
        public string ErrorType { get; private set; }
        /// <summary>
        /// Returns the message of the error.
        /// </summary>
        public string ErrorMessage { get; private set; }
        /// <summary>
        /// Returns a comma-separated string of ErrorMessage, ErrorType, SourceType and SourceMethod.
        /// </summary>
        /// <returns>String representation of this instance.</returns>
        public override string ToString()
        {
            // Commas inside each field are turned into semicolons, so the output always splits
            // into exactly four comma-separated fields. For example, the message "a, b" is written
            // as "a; b".
            return string.Format(CultureInfo.InvariantCulture,
                "{0}, {1}, {2}, {3}",
                ErrorMessage.Replace(",", ";"),
                ErrorType.Replace(",", ";"),
                SourceType.Replace(",", ";"),
                SourceMethod.Replace(",", ";"));
        }
    }
}
