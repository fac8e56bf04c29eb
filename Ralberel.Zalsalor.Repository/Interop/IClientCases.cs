using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary />
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    // ReSharper disable once InconsistentNaming (imposed by COM definition)
    [Guid("902C0090-5CB7-4626-AB50-328D11BF3922")]
    [ComVisible(true)]
    public interface IClientCases
    {
        /// <summary>
        /// </summary>
        [DispId(1)]
        string Add(ref ClientCase clientCase);
        /// <summary>
        /// </summary>
        [DispId(2)]
        void AddAsync(ClientCase clientCase, object userState);
        /// <summary>
        /// </summary>
        [DispId(3)]
        ClientCase GetById(string caseId);
        /// <summary>
        /// </summary>
        [DispId(4)]
        ClientCaseEnumerator GetByTitleContains(string title);
        /// <summary>
        /// </summary>
        [DispId(5)]
        ClientCase CreateCase(string caseId);
        /// <summary>
        /// </summary>
        [DispId(6)]
        void Update(ClientCase clientCase);
    }
}
