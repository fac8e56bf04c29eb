/*
 * Describes one file property to COM clients; Id and DataType are read-only, while Title and
 * Required can be set.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
	[Guid("6B40CB59-A0B5-41C6-9AAE-C460D446166E")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
	[ComVisible(true)]
    public interface IFileProperty
	{
		[DispId(1)]
        string Id
		{
			get;
		}

		[DispId(2)]
        string Title
		{
			get;
			set;
		}

		/// <summary>
		/// DataType is a plain int, so callers pass and compare raw numbers.
		/// </summary>
		[DispId(3)]
        int DataType
		{
			get;
		}

		[DispId(4)]
        bool Required
		{
			get;
			set;
		}
	}
}
