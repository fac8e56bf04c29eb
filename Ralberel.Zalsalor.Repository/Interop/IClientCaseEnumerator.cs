using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary />
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    // ReSharper disable once InconsistentNaming (imposed by COM definition)
    [Guid("9F9F51AB-F5B5-460B-B40C-14A7B5CE0608")]
    public interface IClientCaseEnumerator
    {
        /// <summary>
        /// 
        /// </summary>
        [DispId(1)]
        ClientCase Current { get; }

        /// <summary />
        [DispId(2)]
        bool MoveNext();
        /// <summary />
        [DispId(3)]
        void Reset();
        /// <summary />
        [DispId(4)]
        int Count { get; }
    }
}
