// Stand-in for BASS (Un4seen.Bass): one stream of PCM data from a WAV file or an HTTP body, played by a
// clock, since there is no sound device here.
namespace Un4seen.Bass
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Threading;

    internal class Channel
    {
        internal readonly Dictionary<string, string> Info = new Dictionary<string, string>();

        internal readonly List<int> Effects = new List<int>();

        internal readonly ManualResetEvent FirstMeta = new ManualResetEvent(false);

        internal int Handle;

        internal int Freq;

        internal int Chans;

        internal int Bits;

        internal long FileLength = -1;

        internal long Downloaded;

        internal bool Complete;

        internal float Volume = 1;

        internal float Pan;

        internal DSPPROC Dsp;

        internal IDisposable Source;

        internal WebHeaderCollection Http;

        internal string Meta;

        internal IntPtr MetaPtr;

        private readonly List<Tuple<int, BASSSync, SYNCPROC, IntPtr>> syncs = new List<Tuple<int, BASSSync, SYNCPROC, IntPtr>>();

        private readonly Stopwatch clock = new Stopwatch();

        private byte[] data = new byte[0];

        private long length;

        private long position;

        private bool paused;

        internal int BlockAlign
        {
            get { return this.Chans * this.Bits / 8; }
        }

        internal long Length
        {
            get { lock (this) return this.length; }
        }

        /// <summary>
        /// Moves with the clock while the channel plays, up to the data that has arrived.
        /// </summary>
        internal long Position
        {
            get
            {
                lock (this)
                {
                    // Nothing here stalls for buffering: when the clock runs past the data that
                    // has arrived, the position waits at its end while the clock keeps counting,
                    // so data that arrives later makes the position jump ahead. BASS instead
                    // stalls a network stream until more data is buffered. With 44100 Hz, 2
                    // channels and 16 bits, each second adds 44100 × 4 = 176400 bytes.
                    long played = (long)(this.clock.Elapsed.TotalSeconds * this.Freq) * this.BlockAlign;
                    return Math.Min(this.position + played, this.length);
                }
            }

            set
            {
                lock (this)
                {
                    this.position = value;
                    if (this.clock.IsRunning)
                    {
                        this.clock.Restart();
                    }
                }
            }
        }

        internal BASSActive State
        {
            get
            {
                lock (this)
                {
                    return this.clock.IsRunning ? BASSActive.BASS_ACTIVE_PLAYING : this.paused ? BASSActive.BASS_ACTIVE_PAUSED : BASSActive.BASS_ACTIVE_STOPPED;
                }
            }
        }

        internal void Play(bool restart)
        {
            lock (this)
            {
                this.position = restart ? 0 : this.Position;
                this.paused = false;
                this.clock.Restart();
            }
        }

        internal void Halt(bool pause)
        {
            lock (this)
            {
                this.position = this.Position;
                this.paused = pause;
                this.clock.Reset();
            }
        }

        /// <summary>
        /// True once, when a playing channel whose data is complete reaches its end; it stops then.
        /// </summary>
        internal bool ReachedEnd()
        {
            lock (this)
            {
                if (!this.clock.IsRunning || !this.Complete || this.Position < this.length)
                {
                    return false;
                }

                this.Halt(false);
                return true;
            }
        }

        /// <summary>
        /// The loudness, 0 to 1, of the sample at a byte offset of the data.
        /// </summary>
        internal float Level(long offset)
        {
            lock (this)
            {
                offset -= offset % Math.Max(this.BlockAlign, 1);
                if (offset < 0 || offset + (this.Bits / 8) > this.length)
                {
                    return 0;
                }

                switch (this.Bits)
                {
                    case 8:
                        return Math.Abs(this.data[offset] - 128) / 128f;
                    case 16:
                        return Math.Abs((int)BitConverter.ToInt16(this.data, (int)offset)) / 32768f;
                    default:
                        return Math.Abs((long)BitConverter.ToInt32(this.data, (int)offset)) / 2147483648f;
                }
            }
        }

        internal void Append(byte[] buffer, int count)
        {
            lock (this)
            {
                if (this.length + count > this.data.Length)
                {
                    Array.Resize(ref this.data, (int)Math.Max(this.length + count, this.data.Length * 2L));
                }

                Array.Copy(buffer, 0, this.data, this.length, count);
                this.length += count;
            }
        }

        /// <summary>
        /// Reads a RIFF/WAVE header up to its data chunk, keeping the format and the LIST/INFO tags. Answers
        /// the data chunk's size, or -1 when this is no 8, 16 or 32 bit PCM WAVE.
        /// </summary>
        internal long ReadHeader(BinaryReader reader)
        {
            if (ChunkId(reader) != "RIFF")
            {
                return -1;
            }

            reader.ReadUInt32();
            if (ChunkId(reader) != "WAVE")
            {
                return -1;
            }

            // Only a fmt chunk with format tag 1, plain integer PCM, sets the format, so
            // floating-point or WAVE_FORMAT_EXTENSIBLE files leave it unset and are refused below,
            // as 24-bit PCM also is. BASS itself plays 24-bit, floating-point and extensible WAV
            // files.
            for (string id = ChunkId(reader); id != "data"; id = ChunkId(reader))
            {
                int size = reader.ReadInt32();
                byte[] chunk = reader.ReadBytes(size + (size & 1));
                if (id == "fmt " && BitConverter.ToInt16(chunk, 0) == 1)
                {
                    this.Chans = BitConverter.ToInt16(chunk, 2);
                    this.Freq = BitConverter.ToInt32(chunk, 4);
                    this.Bits = BitConverter.ToInt16(chunk, 14);
                }
                else if (id == "LIST" && Encoding.ASCII.GetString(chunk, 0, 4) == "INFO")
                {
                    for (int i = 4; i + 8 <= size;)
                    {
                        int textSize = BitConverter.ToInt32(chunk, i + 4);
                        this.Info[Encoding.ASCII.GetString(chunk, i, 4)] = Encoding.UTF8.GetString(chunk, i + 8, textSize).TrimEnd('\0');
                        i += 8 + textSize + (textSize & 1);
                    }
                }
            }

            long dataSize = reader.ReadUInt32();
            return this.Bits == 8 || this.Bits == 16 || this.Bits == 32 ? dataSize : -1;
        }

        internal string Tag(string id)
        {
            string text;
            return this.Info.TryGetValue(id, out text) ? text : string.Empty;
        }

        /// <summary>
        /// Reads the rest of an HTTP body into the data until it ends or the channel is freed.
        /// </summary>
        internal void Download(Stream body)
        {
            byte[] buffer = new byte[8192];
            try
            {
                for (int count = body.Read(buffer, 0, buffer.Length); count > 0; count = body.Read(buffer, 0, buffer.Length))
                {
                    this.Append(buffer, count);
                }
            }
            catch (Exception)
            {
            }

            this.Complete = true;
            this.FirstMeta.Set();
        }

        /// <summary>
        /// Keeps a metadata block's text; a later block with other text runs the META syncs.
        /// </summary>
        internal void SetMeta(string text)
        {
            string old = this.Meta;
            byte[] bytes = Encoding.UTF8.GetBytes(text + "\0");
            IntPtr pointer = Marshal.AllocHGlobal(bytes.Length);
            Marshal.Copy(bytes, 0, pointer, bytes.Length);
            lock (this)
            {
                Marshal.FreeHGlobal(this.MetaPtr);
                this.MetaPtr = pointer;
                this.Meta = text;
            }

            this.FirstMeta.Set();
            if (old != null && old != text)
            {
                this.RunSyncs(BASSSync.BASS_SYNC_META);
            }
        }

        internal int AddSync(BASSSync type, SYNCPROC proc, IntPtr user, int handle)
        {
            lock (this)
            {
                this.syncs.Add(Tuple.Create(handle, type, proc, user));
            }

            return handle;
        }

        /// <summary>
        /// Calls the syncs of one type on the calling thread, which is never the UI thread.
        /// </summary>
        internal void RunSyncs(BASSSync type)
        {
            Tuple<int, BASSSync, SYNCPROC, IntPtr>[] called;
            lock (this)
            {
                called = this.syncs.Where(sync => sync.Item2 == type).ToArray();
            }

            foreach (Tuple<int, BASSSync, SYNCPROC, IntPtr> sync in called)
            {
                sync.Item3(sync.Item1, this.Handle, 0, sync.Item4);
            }
        }

        internal void Free()
        {
            this.Halt(false);
            this.Source?.Dispose();
            lock (this)
            {
                Marshal.FreeHGlobal(this.MetaPtr);
                this.MetaPtr = IntPtr.Zero;
            }
        }

        private static string ChunkId(BinaryReader reader)
        {
            return Encoding.ASCII.GetString(reader.ReadBytes(4));
        }
    }

    /// <summary>
    /// An HTTP body with its ICY metadata blocks, which follow every metaint bytes of data, taken out and
    /// handed to the channel.
    /// </summary>
    internal class IcyStream : Stream
    {
        private readonly Stream body;

        private readonly int metaint;

        private readonly Channel channel;

        private int left;

        internal IcyStream(Stream body, int metaint, Channel channel)
        {
            this.body = body;
            this.metaint = metaint;
            this.channel = channel;
            this.left = metaint;
        }

        public override bool CanRead => true;

        public override bool CanSeek => false;

        public override bool CanWrite => false;

        public override long Length => throw new NotSupportedException();

        public override long Position
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            if (this.metaint > 0 && this.left == 0)
            {
                byte[] meta = new BinaryReader(this.body).ReadBytes(Math.Max(this.body.ReadByte() * 16, 0));
                this.channel.Downloaded += meta.Length + 1;
                if (meta.Length > 0)
                {
                    this.channel.SetMeta(Encoding.UTF8.GetString(meta).TrimEnd('\0'));
                }

                this.left = this.metaint;
            }

            int read = this.body.Read(buffer, offset, this.metaint > 0 ? Math.Min(count, this.left) : count);
            this.left -= read;
            this.channel.Downloaded += read;
            return read;
        }

        public override void Flush()
        {
        }

        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();

        public override void SetLength(long value) => throw new NotSupportedException();

        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
    }
}
