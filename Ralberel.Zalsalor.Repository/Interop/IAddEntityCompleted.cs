using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary />
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    // ReSharper disable once InconsistentNaming (imposed by COM definition)
    [Guid("2735B8F2-A172-4B88-8429-987BB98070C8")]
    [ComVisible(true)]
    public interface IAddEntityCompleted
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
        /// <summary />
        [DispId(4)]
        string EntityLink { get; }
    }

    /// <summary />
    public delegate void AddEntityCompletedEventHandler(object sender, AddEntityCompletedEventArgs eventArgs);
}
