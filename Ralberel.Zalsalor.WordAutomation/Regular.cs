/*
 * Wraps .NET regular expressions for COM callers. Regular holds the options text, pattern and
 * input that the caller sets, and Match parses the options, builds a Regex on each call and hands
 * the result to RegularMatch. Groups and captures are wrapped in RegularGroup and RegularCapture,
 * and their collections are copied into ComEnumerator arrays that scripts walk with MoveNext and
 * Current. Text can also cross the boundary through an IStream, encoded as UTF-8.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Text.RegularExpressions;
using Ralberel.Zalsalor.Repository.Extensions;

namespace Ralberel.Zalsalor.WordAutomation
{
    [ComVisible(true)]
    [Guid("2B8F4E61-7C3A-4D5E-9F10-A1B2C3D4E5F6")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [System.CLSCompliant(false)]
    public interface _IRegularGroup
    {
        [DispId(1)]
        int Index { get; }

        [DispId(2)]
        int Length { get; }

        [DispId(3)]
        string Value { get; }

        [DispId(4)]
        void WriteValueStream([MarshalAs(UnmanagedType.IUnknown)] object dest);

        [DispId(33)]
        bool Success { get; }

        [DispId(34)]
        RegularCaptureEnumerator Captures { get; }
    }

    /// <summary>
    /// One captured substring: where it starts, how long it is and its text. Streams carry the text
    /// as UTF-8.
    /// </summary>
    [ComVisible(true)]
    [Guid("5D6E7F80-9A1B-4C2D-8E3F-40516273849A")]
    [ProgId("RegularCapture")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class RegularCapture
    {
        private readonly Capture m_capture;

        internal RegularCapture(Capture capture)
        {
            m_capture = capture;
        }

        public int Index => m_capture.Index;

        public int Length => m_capture.Length;

        public string Value => m_capture.Value;

        /// <summary>Writes Value to the caller's IStream at its current position.</summary>
        public void WriteValueStream(object dest)
        {
            // GetBytes gives only the encoded text, with no byte-order mark. An "é" becomes two
            // bytes, so the number of bytes written can exceed Length.
            var bytes = new UTF8Encoding(false).GetBytes(Value);
            new ComStreamWrapper((IStream)dest).Write(bytes, 0, bytes.Length);
        }
    }

    [ComVisible(true)]
    [Guid("6E7F8091-AB2C-4D3E-9F40-5162738495AB")]
    [ProgId("RegularCaptureEnumerator")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class RegularCaptureEnumerator : ComEnumerator<RegularCapture>
    {
        /// <summary>
        /// CaptureCollection is not generic, so Cast is needed. The lazy Select runs once, when the
        /// base copies it to an array, so each capture is wrapped once.
        /// </summary>
        private RegularCaptureEnumerator(CaptureCollection captures)
            : base(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<Capture>(captures), c => new RegularCapture(c)))
        {
        }

        internal static RegularCaptureEnumerator FromCollection(CaptureCollection captures)
        {
            return new RegularCaptureEnumerator(captures);
        }
    }

    [ComVisible(true)]
    [Guid("7F8091A2-BC3D-4E4F-8051-6273849506BC")]
    [ProgId("RegularGroupEnumerator")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_IRegularGroupEnumerator))]
    public class RegularGroupEnumerator : ComEnumerator<RegularGroup>, _IRegularGroupEnumerator
    {
        /// <summary>
        /// Group 0, the whole match, comes first, followed by the numbered groups and then the
        /// named ones.
        /// </summary>
        private RegularGroupEnumerator(GroupCollection groups)
            : base(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<Group>(groups), g => new RegularGroup(g)))
        {
        }

        internal static RegularGroupEnumerator FromCollection(GroupCollection groups)
        {
            return new RegularGroupEnumerator(groups);
        }
    }

    /// <summary>
    /// Regular expressions for COM callers: set Options (RegexOptions names, such as
    /// "IgnoreCase, Multiline"), Pattern and Input, then Match.
    /// </summary>
    [ComVisible(true)]
    [Guid("8091A2B3-CD4E-4F50-9162-738495A607CD")]
    [ProgId("Regular")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_Regular))]
    public class Regular : _Regular
    {
        public string Options { get; set; }

        public string Pattern { get; set; }

        public string Input { get; set; }

        /// <summary>Reads the caller's IStream from its current position to its end, as UTF-8, into Input.</summary>
        public void ReadInputStream(object source)
        {
            // Input is replaced with everything read, and the reader skips a leading UTF-8
            // byte-order mark.
            using (var reader = new StreamReader(new ComStreamWrapper((IStream)source), Encoding.UTF8))
                Input = reader.ReadToEnd();
        }

        public RegularMatch Match(int startAt)
        {
            // Options "IgnoreCase|Multiline" becomes "IgnoreCase,Multiline", which Enum.Parse,
            // ignoring case and spaces, turns into both flags. An unknown name throws
            // ArgumentException, and blank Options means None.
            var options = string.IsNullOrWhiteSpace(Options)
                ? RegexOptions.None
                : (RegexOptions)Enum.Parse(typeof(RegexOptions), Options.Replace('|', ','), true);
            // A new Regex is built on every call, so a changed Pattern or Options takes effect at
            // once. Null Input counts as empty, and a startAt past its length throws.
            return new RegularMatch(new Regex(Pattern, options).Match(Input ?? string.Empty, startAt));
        }
    }
}
