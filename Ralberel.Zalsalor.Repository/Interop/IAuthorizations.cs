using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary />
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    // ReSharper disable once InconsistentNaming (imposed by COM definition)
    [Guid("A5F09E6D-1B39-414A-8154-A325E8115111")]
    public interface IAuthorizations
    {
        /// <summary>
        /// Add an authorization to the collection
        /// </summary>
        [DispId(1)]
        void Add(Authorization permission);
        /// <summary>
        /// Add an authorization to the collection asynchronously
        /// </summary>
        [DispId(2)]
        void AddAsync(Authorization permission, object userState);
        /// <summary>
        /// Return all known authorizations in collection
        /// </summary>
        [DispId(3)]
        AuthorizationEnumerator GetEnumerator();
        /// <summary>
        /// Remove an authorization from the collection
        /// </summary>
        [DispId(5)]
        void Remove(Authorization permission);
        /// <summary />
        [DispId(6)]
        Authorization CreateAuthorization(string logonName, int permissionLevel);
        /// <summary /> 
        [DispId(7)]
        int PermissionLevel { get; }
    }
}
