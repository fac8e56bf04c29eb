/*
 * Carries the result of an asynchronous add to COM event handlers. It holds either the new
 * entity's link or an error split into a short type name and a message. UserState is passed back
 * unchanged in both cases.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [Serializable]
    [ComVisible(true)]
    [Guid("FCE4CE80-1422-41B4-B7F6-E3A8717CEAD0")]
    [ProgId("AddEntityCompletedEventArgs")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IAddEntityCompleted))]
    public sealed class AddEntityCompletedEventArgs : EventArgs, IAddEntityCompleted
    {
        /// <summary>
        /// On success, ErrorType and ErrorMessage stay null.
        /// </summary>
        public AddEntityCompletedEventArgs(string entityLink, object userState)
            : this(entityLink, null, null, userState)
        {}

        /// <summary>
        /// error must be non-null, or GetType throws NullReferenceException. Every "Exception" in
        /// the type name is removed, so TimeoutException becomes "Timeout".
        /// </summary>
        public AddEntityCompletedEventArgs(string entityLink, Exception error, object userState)
            : this(entityLink, error.GetType().Name.Replace("Exception", string.Empty), error.Message, userState)
        {}

        private AddEntityCompletedEventArgs(string entityLink, string errorType, string errorMessage, object userState)
        {
            EntityLink = entityLink;
            UserState = userState;
            ErrorType = errorType;
            ErrorMessage = errorMessage;
        }

        public object UserState { get; private set; }

        public string ErrorType { get; private set; }
        
        public string ErrorMessage { get; private set; }
        
        public string EntityLink { get; private set; }
    }
}
