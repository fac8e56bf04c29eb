/*
 * Converts search results into grid rows of eight text cells and back. The getter array sets the
 * column order, and ToSearchResult reads the cells by the same positions, so the two must change
 * together.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Extensions
{
	static class SearchResultExtensions
	{
		static readonly Func<SearchResult, object>[] m_cellValueGetters = new Func<SearchResult, Object>[]
		{
			m => m.MatterNo,
			m => m.MatterSubject,
			m => m.ClientNo,
			m => m.ClientName,
			m => m.ResponsibleLawyer,
			m => m.MatterWorker,
			m => m.Secretary,
			m => m.MatterType,
		};

		public static DataGridViewRow ToRow(this SearchResult m)
		{
			var row = new DataGridViewRow();
			row.Cells.AddRange(
				m_cellValueGetters
					.Select(
						f => new DataGridViewTextBoxCell
						{
							Value = f(m)
						})
					.ToArray());
			// The source result is kept in Tag, but ToSearchResult builds a new object from the
			// cell values instead.
			row.Tag = m;
			return row;
		}

		public static SearchResult ToSearchResult(this DataGridViewRow r)
		{
			if (r == null)
				throw new ArgumentNullException("r");
			// v goes up by one per property, so cell 0 is MatterNo and cell 7 is MatterType. A row
			// with fewer cells throws ArgumentOutOfRangeException.
			int v = 0;
			SearchResult m = new SearchResult
			{
				MatterNo = (string)r.Cells[v++].Value,
				MatterSubject = (string)r.Cells[v++].Value,
				ClientNo = (string)r.Cells[v++].Value,
				ClientName = (string)r.Cells[v++].Value,
				ResponsibleLawyer = (string)r.Cells[v++].Value,
				MatterWorker = (string)r.Cells[v++].Value,
				Secretary = (string)r.Cells[v++].Value,
				MatterType = (string)r.Cells[v++].Value,
			};
			return m;
		}
	}
}
