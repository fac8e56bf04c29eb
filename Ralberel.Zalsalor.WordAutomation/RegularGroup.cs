/*
 * Wraps .NET regular expression groups and matches as COM-visible objects. RegularMatch extends
 * RegularGroup, which extends RegularCapture, following the Match, Group and Capture hierarchy.
 * Each wrapper keeps its underlying .NET object and builds enumerators or new wrappers from it on
 * every access.
 */
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Ralberel.Zalsalor.WordAutomation
{
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_IRegularGroup))]
	[System.Runtime.InteropServices.ComVisible(true), Guid("D9EE59CD-E392-4898-A3DC-5A1648DE573F"), ProgId("RegularGroup")]
	public class RegularGroup : RegularCapture, _IRegularGroup
	{
		private readonly Group m_group;

		internal RegularGroup(Group group)
			: base(group)
		{
			m_group = group;
		}

		#region _IRegularGroup

		/// <summary>
		/// Built anew from the wrapped group's capture collection on every read.
		/// </summary>
		public RegularCaptureEnumerator Captures => RegularCaptureEnumerator.FromCollection(m_group.Captures);

		/// <value>A value of true if the match attempt succeeded; otherwise, false.</value>
		public bool Success => m_group.Success;

		#endregion
	}

	/// <summary>
	///     Represents the results from a single regular expression match.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(true), Guid("3CF93089-F002-473D-892A-974FA82EF27B"), ProgId("RegularMatch")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_IRegularMatch))]
	public sealed class RegularMatch : RegularGroup, _IRegularMatch
	{
		private readonly Match m_match;

		internal RegularMatch(Match match)
			: base(match)
		{
			m_match = match;
		}

		#region _IRegularMatch

		public RegularMatch NextMatch()
		{
			// When no further match exists, .NET returns an unsuccessful empty match, so this
			// returns a wrapper whose Success is false, never null.
			return new RegularMatch(m_match.NextMatch());
		}

		public RegularGroupEnumerator Groups => RegularGroupEnumerator.FromCollection(m_match.Groups);

		#endregion
	}
}
