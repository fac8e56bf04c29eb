using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary />
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [Guid("069C01AF-7714-448A-8D0F-3076F2E1BEC5")]
    public interface IDocumentEnumerator
    {
        /// <summary>
        /// </summary>
        [DispId(1)]
        Document Current { get; }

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
