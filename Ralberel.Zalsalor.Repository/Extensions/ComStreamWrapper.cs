/*
 * Adapts a COM IStream to a .NET Stream by forwarding reads, writes, seeks, size changes and
 * commits to it. The byte counts and positions that the COM calls return are marshaled back
 * through small unmanaged buffers.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Ralberel.Zalsalor.Repository.Extensions
{
    /// <summary>
    /// A Stream over a COM IStream, so COM callers can hand their streams to uploads. Disposing
    /// it releases nothing; the IStream stays its owner's.
    /// </summary>
    internal sealed class ComStreamWrapper : Stream
    {
        private readonly IStream m_stream;

        public ComStreamWrapper(IStream stream)
        {
            m_stream = stream;
        }

        public override bool CanRead => true;
        public override bool CanSeek => true;
        public override bool CanWrite => true;

        public override long Length
        {
            get
            {
                // With the name left out, no string comes back that would need freeing, and cbSize
                // holds the total size in bytes.
                m_stream.Stat(out var stat, 1); // STATFLAG_NONAME
                return stat.cbSize;
            }
        }

        public override long Position
        {
            // Seeking zero bytes from the current spot moves nothing and returns the current
            // position.
            get { return Seek(0, SeekOrigin.Current); }
            set { Seek(value, SeekOrigin.Begin); }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            // IStream.Read fills from the start of the array, so a nonzero offset reads into a
            // temporary array of count bytes and then copies the n bytes read into place. For
            // example, offset 10 and count 4 that read 3 bytes fill buffer[10] to buffer[12].
            var data = offset == 0 ? buffer : new byte[count];
            // IStream.Read reports the bytes read through a pointer, so four bytes of unmanaged
            // memory hold that count and are freed in finally.
            var read = Marshal.AllocHGlobal(sizeof(int));
            try
            {
                m_stream.Read(data, count, read);
                var n = Marshal.ReadInt32(read);
                if (data != buffer)
                    Array.Copy(data, 0, buffer, offset, n);
                return n;
            }
            finally
            {
                Marshal.FreeHGlobal(read);
            }
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            var data = buffer;
            // Write has the same offset rule as Read, so the slice is first copied into a fresh
            // array that starts at 0.
            if (offset != 0)
            {
                data = new byte[count];
                Array.Copy(buffer, offset, data, 0, count);
            }
            // The written byte count is not requested from the COM stream.
            m_stream.Write(data, count, IntPtr.Zero);
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            // The new position comes back through this buffer as a 64-bit value.
            var pos = Marshal.AllocHGlobal(sizeof(long));
            try
            {
                // SeekOrigin and STREAM_SEEK share their values.
                m_stream.Seek(offset, (int)origin, pos);
                return Marshal.ReadInt64(pos);
            }
            finally
            {
                Marshal.FreeHGlobal(pos);
            }
        }

        public override void SetLength(long value) => m_stream.SetSize(value);

        /// <summary>
        /// Commit is called with flag 0, the default commit mode.
        /// </summary>
        public override void Flush() => m_stream.Commit(0);
    }
}
