using System;
using System.Collections.Generic;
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
		private readonly ToolStripComboBox m_scope = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "Scope" };
		private readonly ToolStripTextBox m_query = new ToolStripTextBox { Name = "Query", AutoSize = false, Width = 180 };
		private readonly ToolStripButton m_help = new ToolStripButton(Resources.Help) { Name = "Help", Alignment = ToolStripItemAlignment.Right };
		private readonly Timer m_lazyTyping = new Timer { Interval = Math.Max(1, (int)Settings.Default.LazyTyping.TotalMilliseconds) };
		private bool m_viewStateChanged;

		public event EventHandler Help;
		public event EventHandler QueryTextChanged;
		public event EventHandler ViewStateChanged;
		public event EventHandler OnCompanyChanged;

		public ToolStripView()
		{
			ShowClientButton = true;
			var strip = new ToolStrip(m_scope, new ToolStripLabel(Resources.Search), m_query, m_help) { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Fill };
			Controls.Add(strip);
			Height = strip.Height;
			m_scope.SelectedIndexChanged += (sender, e) =>
			{
				m_viewStateChanged = true;
				Restart();
			};
			m_query.TextChanged += (sender, e) => Restart();
			m_help.Click += (sender, e) => OnHelp();
			m_lazyTyping.Tick += (sender, e) =>
			{
				m_lazyTyping.Stop();
				var viewStateChanged = m_viewStateChanged;
				m_viewStateChanged = false;
				(viewStateChanged ? ViewStateChanged : QueryTextChanged).Raise(this);
			};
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
