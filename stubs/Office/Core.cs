// Stand-in for Microsoft.Office.Core (office.dll): the shared Office types.
namespace Microsoft.Office.Core
{
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0
    }
}
