using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary />
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    // ReSharper disable once InconsistentNaming (imposed by COM definition)
    [Guid("EC589991-4835-477F-A743-111E9D77E72D")]
    [ComVisible(true)]
    public interface IAddAuthorizationCompletedEventArgs
    {
        /// <summary />
        [DispId(1)]
        object UserState { get; }
        /// <summary />
        [DispId(2)]
        string ErrorType { get; }
        /// <summary />
        [DispId(3)]
        string ErrorMessage { get; }
    }

    /// <summary />
    public delegate void AddAuthorizationCompletedEventHandler(object sender, AddAuthorizationCompletedEventArgs eventArgs);
    /// <summary>
    /// Carries the result of an asynchronous grant: on failure the error's short type name and
    /// message, else both null.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Guid("5E0B4B0C-2C4A-4D55-9D43-0B8E7C1A9F21")]
    [ProgId("AddAuthorizationCompletedEventArgs")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IAddAuthorizationCompletedEventArgs))]
    public sealed class AddAuthorizationCompletedEventArgs : EventArgs, IAddAuthorizationCompletedEventArgs
    {
        public AddAuthorizationCompletedEventArgs(object userState)
        {
            UserState = userState;
        }

        public AddAuthorizationCompletedEventArgs(Exception error, object userState)
            : this(userState)
        {
            ErrorType = error.GetType().Name.Replace("Exception", string.Empty);
            ErrorMessage = error.Message;
        }

        public object UserState { get; private set; }

        public string ErrorType { get; private set; }

        public string ErrorMessage { get; private set; }
    }
}
