using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Ralberel.Zalsalor.WordAutomation.Properties;

namespace Ralberel.Zalsalor.WordAutomation
{
	internal static class AskSave
	{
		public static DialogResult ShowDialog(IWin32Window owner, string documentName)
		{
			// The resource text is a format string whose first placeholder receives the document
			// name.
			return MessageBox.Show(owner,
				string.Format(System.Globalization.CultureInfo.CurrentCulture, Resources.WannaSave, documentName),
				Resources.MicrosoftWord,
				MessageBoxButtons.YesNoCancel,
				MessageBoxIcon.Exclamation,
				MessageBoxDefaultButton.Button1);
		}
	}
	///
	/// <summary>
	///     User access enumerator.
	/// </summary>
	///
	[System.Runtime.InteropServices.ComVisible(true), Guid("E35DF020-8798-4021-A62F-B956EFF1B4BB"), ProgId("UserAccessEnumerator")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_IUserAccessEnumerator))]
	public class UserAccessEnumerator : _IUserAccessEnumerator, System.Collections.Generic.IEnumerable<UserAccess>, System.Collections.IEnumerable
	{
		/// <summary>
		/// The sequence is re-enumerated on every Reset, so a lazy source is evaluated again each
		/// time.
		/// </summary>
		private readonly System.Collections.Generic.IEnumerable<UserAccess> m_list;

		private System.Collections.Generic.IEnumerator<UserAccess> m_e;

		internal UserAccessEnumerator(System.Collections.Generic.IEnumerable<UserAccess> list)
		{
			m_list = list;
		}

		/// <summary>
		/// Scripting clients walk the list by calling MoveNext, then Current; the first call starts
		/// enumeration automatically.
		/// </summary>
		public bool MoveNext()
		{
			if (m_e == null)
				Reset();

			return m_e.MoveNext();
		}

		public void Reset()
		{
			m_e = m_list.GetEnumerator();
		}

		public UserAccess Current
		{
			get
			{
				// Reading Current before any MoveNext starts a fresh enumerator, so the result is
				// the default value, null.
				if (m_e == null)
					Reset();

				// ReSharper disable once PossibleNullReferenceException
				return m_e.Current;
			}
		}

		#region IEnumerable

		/// <summary>Returns an enumerator that iterates through the collection.</summary>
		/// <returns>
		/// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
		/// </returns>
		/// <filterpriority>1</filterpriority>
		public System.Collections.Generic.IEnumerator<UserAccess> GetEnumerator()
		{
			// Returns an independent enumerator, so foreach over this object does not disturb the
			// MoveNext and Current state.
			return m_list.GetEnumerator();
		}

		/// <summary>Returns an enumerator that iterates through a collection.</summary>
		/// <returns>An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.</returns>
		/// <filterpriority>2</filterpriority>
		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		#endregion // IEnumerable
	}

	///
	/// <summary>
	///     User access.
	/// </summary>
	///
	[System.Runtime.InteropServices.ComVisible(true), Guid("43910EB4-5028-4784-A1BA-28D6805B508A"), ProgId("UserAccess")]
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(_IUserAccess))]
	[Serializable]
	public class UserAccess : _IUserAccess
	{
		internal UserAccess(string element, string rights)
		{
			Element = element;
			Rights = rights;
		}

		public string Element { get; private set; }
		public string Rights { get; private set; }
	}
}
