using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary>
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    // ReSharper disable once InconsistentNaming (imposed by COM definition)
    [Guid("8E21E707-EE0B-49B4-B076-BDD2ECA4CE47")]
    [ComVisible(true)]
    public interface IClient
    {
        /// <summary>
        /// </summary>
        [DispId(1)]
        string Id { get; }
        /// <summary>
        /// </summary>
        [DispId(2)]
        string Title { get; set; }
        /// <summary>
        /// </summary>
        [DispId(3)]
        Documents Documents { get; }
        /// <summary>
        /// </summary>
        [DispId(4)]
        ClientCases Cases { get; }
        /// <summary>
        /// </summary>
        [DispId(5)]
        FileProperties Properties { get; }
        /// <summary>
        /// </summary>
        [DispId(6)]
        string Link { get; }
        /// <summary>
        /// </summary>
        [DispId(7)]
        string Administrator { get; }
        /// <summary>
        /// </summary>
        [DispId(8)]
        Authorizations Authorizations { get; }
    }
}
