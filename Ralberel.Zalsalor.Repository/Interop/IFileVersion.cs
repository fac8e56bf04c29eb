/*
 * Gives COM clients a read-only view of one version of a file: title, link, comment, when and by
 * whom it was modified, and its version label.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
	[Guid("F71A9814-2EAA-42C4-ACA2-9D0037233315")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[ComVisible(true)]
    public interface IFileVersion
	{
		[DispId(1)]
        string Title
		{
			get;
		}

		[DispId(2)]
        string Link
		{
			get;
		}

		[DispId(3)]
        string Comment
		{
			get;
		}

		[DispId(4)]
        DateTime Modified
		{
			get;
		}

        [DispId(5)]
        string ModifiedBy
        {
            get;
        }

        [DispId(6)]
        string VersionLabel
        {
            get;
        }

        /// <summary>
        /// ModifiedN is an int kept beside the DateTime Modified; ISearchResult carries the same
        /// pair.
        /// </summary>
        [DispId(7)]
        int ModifiedN
        {
            get;
        }
    }
}
