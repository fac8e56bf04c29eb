using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary />
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    // ReSharper disable once InconsistentNaming (imposed by COM definition)
    [Guid("8F67F4E1-36E8-4B32-A010-92D84AD70128")]
    public interface IAuthorization
    {
        /// <summary />
        [DispId(1)]
        string LogonName { get; }
        /// <summary />
        [DispId(2)]
        int PermissionLevel { get; }
    }
}
