using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Extensions;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
	/// <summary>
	/// The search bar: scope, query text and help. A change is reported once typing has paused for
	/// the LazyTyping setting.
	/// </summary>
	public class ToolStripView : UserControl, IToolStripView
	{
		private static readonly Scope[] m_allScopes = { Scope.Mine, Scope.Recent, Scope.Clients, Scope.Matters, Scope.AllMatters };
		private static readonly Dictionary<Scope, string> m_names = new Dictionary<Scope, string>
		{
			{ Scope.Mine, Resources.ScopeMine }, { Scope.Recent, Resources.ScopeRecent }, { Scope.Clients, Resources.ScopeClients },
			{ Scope.Matters, Resources.ScopeMatters }, { Scope.AllMatters, Resources.ScopeAllMatters }
		};
		private List<Scope> m_scopes = new List<Scope>();
		private readonly ComboBox m_scope = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "Scope", Dock = DockStyle.Left, Width = 120 };
		private readonly TextBox m_query = new TextBox { Name = "Query", Dock = DockStyle.Fill };
		private readonly LinkLabel m_help = new LinkLabel { Text = Resources.Help, Name = "Help", Dock = DockStyle.Right, AutoSize = true, Padding = new Padding(4, 4, 4, 0) };
		private readonly Timer m_lazyTyping = new Timer { Interval = Math.Max(1, (int)Settings.Default.LazyTyping.TotalMilliseconds) };
		private bool m_viewStateChanged;

		public event EventHandler Help;
		public event EventHandler QueryTextChanged;
		public event EventHandler ViewStateChanged;
		public event EventHandler OnCompanyChanged;

		public ToolStripView()
		{
			ShowClientButton = true;
			// Plain controls in a row, as CheckInView's search bar: under Mono a ToolStrip left the
			// query box 1 pixel wide and grew to the scope list's height.
			Controls.Add(m_query);
			Controls.Add(new Label { Text = Resources.Search, Dock = DockStyle.Left, AutoSize = true, TextAlign = ContentAlignment.MiddleLeft, Padding = new Padding(4, 4, 0, 0) });
			Controls.Add(m_scope);
			Controls.Add(m_help);
			Height = m_query.PreferredHeight + 2;
			m_scope.SelectedIndexChanged += (sender, e) =>
			{
				m_viewStateChanged = true;
				Restart();
			};
			m_query.TextChanged += (sender, e) => Restart();
			m_help.Click += (sender, e) => OnHelp();
			m_lazyTyping.Tick += (sender, e) =>
			{
				// A change made before the bar is on a form waits for it: a search has no window to
				// report to before (the settings form may be shown first).
				if (FindForm() == null)
					return;
				m_lazyTyping.Stop();
				var viewStateChanged = m_viewStateChanged;
				m_viewStateChanged = false;
				(viewStateChanged ? ViewStateChanged : QueryTextChanged).Raise(this);
			};
		}

		/// <summary>
		/// The mail dialog sizes the bar automatically: it is as high as its query box.
		/// </summary>
		public override Size GetPreferredSize(Size proposedSize)
		{
			return new Size(base.GetPreferredSize(proposedSize).Width, m_query.PreferredHeight + 2);
		}

		public Scope ViewState
		{
			get { return m_scopes[Math.Max(0, m_scope.SelectedIndex)]; }
			set { m_scope.SelectedIndex = m_scopes.IndexOf(value); }
		}

		public string QueryText
		{
			get { return m_query.Text; }
			set { m_query.Text = value ?? string.Empty; }
		}

		/// <summary>
		/// Whether the scope list offers the client scope.
		/// </summary>
		public bool ShowClientButton
		{
			get { return m_scopes.Contains(Scope.Clients); }
			set
			{
				var scope = m_scopes.Count == 0 ? Scope.Mine : ViewState;
				m_scopes = m_allScopes.Where(x => value || x != Scope.Clients).ToList();
				m_scope.Items.Clear();
				m_scope.Items.AddRange(m_scopes.Select(x => (object)m_names[x]).ToArray());
				ViewState = m_scopes.Contains(scope) ? scope : m_scopes[0];
			}
		}

		public void OnHelp()
		{
			Help.Raise(this);
		}

		/// <summary>
		/// Lets the user pick the company whose matters are searched.
		/// </summary>
		public void ShowCompanyView()
		{
			OnCompanyChanged.Raise(this);
		}

		private void Restart()
		{
			m_lazyTyping.Stop();
			m_lazyTyping.Start();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_lazyTyping.Dispose();
			base.Dispose(disposing);
		}
	}
}
