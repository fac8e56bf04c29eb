using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary />
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("6BBEFFA7-4215-40B1-AC27-65C093C1D9A8")]
    public interface IClientEnumerator
    {
        /// <summary>
        /// </summary>
        [DispId(1)]
        Client Current { get; }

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
