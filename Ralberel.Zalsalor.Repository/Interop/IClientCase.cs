using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    ///<summary></summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    // ReSharper disable once InconsistentNaming (imposed by COM definition)
    [Guid("3DDA0A7D-8082-4304-97D3-A66D0910CC5D")]
    [ComVisible(true)]
    public interface IClientCase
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
        [DispId(4)]
        Documents Documents { get; }
        /// <summary>
        /// </summary>
        [DispId(5)]
        FileProperties Properties { get; }
        /// <summary>
        /// </summary>
        [DispId(6)]
        Authorizations Authorizations { get; }
        /// <summary>
        /// </summary>
        [DispId(7)]
        string Link { get; }
    }
}
