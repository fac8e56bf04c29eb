using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary />
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    // ReSharper disable once InconsistentNaming (imposed by COM definition)
    [Guid("C57970A3-623B-4210-9037-20C6C379BE2E")]
    [ComVisible(true)]
    public interface IClients
    {
        /// <summary>
        /// Create a new client.
        /// </summary>
        [DispId(1)]
        string Add(ref Client client);
        /// <summary>
        /// </summary>
        [DispId(2)]
        void AddAsync(Client client, object userState);
        /// <summary>
        /// </summary>
        [DispId(3)]
        Client GetById(string clientId);
        /// <summary>
        /// </summary>
        [DispId(4)]
        ClientEnumerator GetByTitleContains(string title);
        /// <summary>
        /// </summary>
        [DispId(5)]
        Client CreateClient(string clientId, string administrator);
        /// <summary>
        /// </summary>
        [DispId(6)]
        SearchResultEnumerator GlobalFind(string query);
        /// <summary>
        /// </summary>
        [DispId(7)]
        void Update(Client client);
        /// <summary>
        /// </summary>
        [DispId(8)]
        void Upload(string url, string filePath);
        /// <summary>
        /// </summary>
        [DispId(9)]
        void UploadStream(string url, [System.Runtime.InteropServices.In, MarshalAs(UnmanagedType.IUnknown)] object source);
        /// <summary>
        /// 
        /// </summary>
        [DispId(10)]
        void WarmUp();
    }
}
