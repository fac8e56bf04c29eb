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
}
