// Stand-in for BASS and its .NET wrapper (Un4seen.Bass), which no registry serves: only the members that
// src/ calls. There is no sound device here: a playing channel is a clock and nothing is heard.
namespace Un4seen.Bass
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Threading;

    public delegate void SYNCPROC(int handle, int channel, int data, IntPtr user);

    public delegate void DOWNLOADPROC(IntPtr buffer, int length, IntPtr user);

    public delegate bool RECORDPROC(int handle, IntPtr buffer, int length, IntPtr user);

    public delegate void DSPPROC(int handle, int channel, IntPtr buffer, int length, IntPtr user);

    public enum BASSInit { BASS_DEVICE_LATENCY }

    /// <summary>
    /// Members here are numbered 0, 1 and 2 in order, unlike BASS, where BASS_DEFAULT is 0 and the
    /// others are separate bit flags.
    /// </summary>
    public enum BASSFlag { BASS_DEFAULT, BASS_STREAM_STATUS, BASS_RECORD_PAUSE }

    public enum BASSSync { BASS_SYNC_END, BASS_SYNC_META, BASS_SYNC_WMA_CHANGE }

    public enum BASSAttribute { BASS_ATTRIB_VOL, BASS_ATTRIB_PAN }

    public enum BASSMode { BASS_POS_BYTES }

    public enum BASSConfig { BASS_CONFIG_NET_AGENT, BASS_CONFIG_NET_PREBUF, BASS_CONFIG_NET_PLAYLIST, BASS_CONFIG_WMA_PREBUF }

    public enum BASSChannelType { BASS_CTYPE_STREAM_WAV, BASS_CTYPE_STREAM_WMA }

    public enum BASSStreamFilePosition { BASS_FILEPOS_CURRENT, BASS_FILEPOS_DOWNLOAD, BASS_FILEPOS_END, BASS_FILEPOS_WMA_BUFFER }

    public enum BASSTag { BASS_TAG_META }

    public enum BASSActive { BASS_ACTIVE_STOPPED, BASS_ACTIVE_PLAYING, BASS_ACTIVE_PAUSED }

    public enum BASSFXType { BASS_FX_DX8_PARAMEQ, BASS_FX_DX8_CHORUS, BASS_FX_DX8_ECHO }

    public enum BASSFXPhase { BASS_FX_PHASE_NEG_90 }

    public class BASS_CHANNELINFO
    {
        public int freq;
        public int chans;
        public BASSChannelType ctype;
        public bool Is8bit;
        public bool Is32bit;
    }

    public class BASS_DX8_PARAMEQ
    {
        public float fCenter;
        public float fBandwidth;
        public float fGain;
    }

    public class BASS_DX8_CHORUS
    {
        public float fWetDryMix, fDepth, fFeedback, fFrequency, fDelay;
        public int lWaveform;
        public BASSFXPhase lPhase;

        public BASS_DX8_CHORUS(float wetDryMix, float depth, float feedback, float frequency, int waveform, float delay, BASSFXPhase phase)
        {
            this.fWetDryMix = wetDryMix;
            this.fDepth = depth;
            this.fFeedback = feedback;
            this.fFrequency = frequency;
            this.lWaveform = waveform;
            this.fDelay = delay;
            this.lPhase = phase;
        }
    }

    public class BASS_DX8_ECHO
    {
        public float fWetDryMix, fFeedback, fLeftDelay, fRightDelay;
        public bool lPanDelay;

        public BASS_DX8_ECHO(float wetDryMix, float feedback, float leftDelay, float rightDelay, bool panDelay)
        {
            this.fWetDryMix = wetDryMix;
            this.fFeedback = feedback;
            this.fLeftDelay = leftDelay;
            this.fRightDelay = rightDelay;
            this.lPanDelay = panDelay;
        }
    }

    public static class BassNet
    {
        /// <summary>
        /// Checks no key and grants nothing: the stand-in runs unregistered.
        /// </summary>
        public static void Registration(string email, string key)
        {
        }
    }

    public static class Utils
    {
        /// <summary>
        /// Formats seconds as "H:MM:SS", the "HMMSS" form that the player asks for.
        /// </summary>
        public static string FixTimespan(double seconds, string format)
        {
            TimeSpan time = TimeSpan.FromSeconds(Math.Max(seconds, 0));
            return string.Format("{0}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
        }
    }

    /// <summary>
    /// A Windows Forms timer, so that its ticks come on the UI thread.
    /// </summary>
    public class BASSTimer : System.Windows.Forms.Timer
    {
        public BASSTimer(int interval)
        {
            this.Interval = interval;
        }
    }

    public static class Bass
    {
        private static readonly Dictionary<int, Channel> Channels = new Dictionary<int, Channel>();

        /// <summary>
        /// The parameters kept for each FX handle; null until they are first set.
        /// </summary>
        private static readonly Dictionary<int, object> Effects = new Dictionary<int, object>();

        private static readonly Dictionary<BASSConfig, object> Config = new Dictionary<BASSConfig, object>();

        private static int lastHandle;

        /// <summary>
        /// The silent output: it moves no sound, it only ends the channels whose clock reached their end.
        /// </summary>
        private static Timer output;

        public static bool BASS_Init(int device, int freq, BASSInit flags, IntPtr win)
        {
            lock (Channels)
            {
                // Starts only the silent output clock and returns true on every call, unlike BASS,
                // which opens a real device and fails when it is already initialised.
                output = output ?? new Timer(Output, null, 20, 20);
            }

            return true;
        }

        public static bool BASS_Free()
        {
            Channel[] open;
            lock (Channels)
            {
                open = Channels.Values.ToArray();
                Channels.Clear();
                output?.Dispose();
                output = null;
            }

            foreach (Channel channel in open)
            {
                channel.Free();
            }

            return true;
        }

        /// <summary>
        /// Loads nothing and gives an empty dictionary, unlike BASS.NET, which loads each plugin
        /// found in the folder.
        /// </summary>
        public static Dictionary<int, string> BASS_PluginLoadDirectory(string directory)
        {
            return new Dictionary<int, string>();
        }

        public static int BASS_PluginLoad(string file)
        {
            // Always fails with 0, unlike BASS, which loads the plugin and returns its handle.
            return 0;
        }

        public static bool BASS_PluginFree(int handle)
        {
            return true;
        }

        public static bool BASS_SetConfig(BASSConfig option, int value)
        {
            // There is no WMA add-on, so its option is refused.
            if (option == BASSConfig.BASS_CONFIG_WMA_PREBUF)
            {
                return false;
            }

            Config[option] = value;
            return true;
        }

        public static bool BASS_SetConfigPtr(BASSConfig option, IntPtr value)
        {
            Config[option] = value;
            return true;
        }

        public static bool BASS_RecordInit(int device)
        {
            // No recording is possible here: init always fails, where BASS would open the
            // recording device.
            return false;
        }

        public static bool BASS_RecordFree()
        {
            return false;
        }

        public static int BASS_RecordStart(int freq, int chans, BASSFlag flags, RECORDPROC proc, IntPtr user)
        {
            return 0;
        }

        public static int BASS_StreamCreateFile(string file, long offset, long length, BASSFlag flags)
        {
            try
            {
                // Offset, length and flags are ignored and the data is read into memory at once,
                // unlike BASS, which honours offset and length and decodes WAV, AIFF, MP3, MP2,
                // MP1 and OGG from the file as it plays.
                using (BinaryReader reader = new BinaryReader(File.OpenRead(file)))
                {
                    Channel channel = new Channel();
                    long size = channel.ReadHeader(reader);
                    if (size < 0)
                    {
                        return 0;
                    }

                    byte[] data = reader.ReadBytes((int)Math.Min(size, reader.BaseStream.Length - reader.BaseStream.Position));
                    channel.Append(data, data.Length);
                    channel.FileLength = channel.Downloaded = reader.BaseStream.Length;
                    channel.Complete = true;
                    return Add(channel);
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// Opens an HTTP stream of WAV data; a background thread reads its body. Returns once the WAV header
        /// and, where the server sends metadata, its first block have arrived.
        /// </summary>
        public static int BASS_StreamCreateURL(string url, int offset, BASSFlag flags, DOWNLOADPROC proc, IntPtr user)
        {
            Channel channel = new Channel();
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Headers.Add("Icy-MetaData", "1");
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                channel.Source = response;
                channel.Http = response.Headers;
                channel.FileLength = response.ContentLength;

                if ((flags & BASSFlag.BASS_STREAM_STATUS) != 0 && proc != null)
                {
                    IntPtr text = Marshal.StringToHGlobalAnsi(response.Headers.ToString());
                    proc(text, 0, user);
                    Marshal.FreeHGlobal(text);
                }

                int metaint;
                int.TryParse(response.Headers["icy-metaint"], out metaint);
                IcyStream body = new IcyStream(response.GetResponseStream(), metaint, channel);
                if (channel.ReadHeader(new BinaryReader(body)) < 0)
                {
                    response.Close();
                    return 0;
                }

                Add(channel);
                new Thread(() => channel.Download(body)) { IsBackground = true }.Start();
                if (metaint > 0)
                {
                    channel.FirstMeta.WaitOne();
                }

                return channel.Handle;
            }
            catch (Exception)
            {
                channel.Free();
                return 0;
            }
        }

        public static bool BASS_StreamFree(int handle)
        {
            Channel channel;
            lock (Channels)
            {
                if (!Channels.TryGetValue(handle, out channel))
                {
                    return false;
                }

                Channels.Remove(handle);
            }

            channel.Free();
            return true;
        }

        public static long BASS_StreamGetFilePosition(int handle, BASSStreamFilePosition mode)
        {
            Channel channel = Get(handle);
            if (channel == null || mode == BASSStreamFilePosition.BASS_FILEPOS_WMA_BUFFER)
            {
                return -1;
            }

            switch (mode)
            {
                case BASSStreamFilePosition.BASS_FILEPOS_END:
                    return channel.FileLength;
                case BASSStreamFilePosition.BASS_FILEPOS_DOWNLOAD:
                    return channel.Downloaded;
                default:
                    return channel.Position;
            }
        }

        public static bool BASS_ChannelPlay(int handle, bool restart)
        {
            Channel channel = Get(handle);
            channel?.Play(restart);
            return channel != null;
        }

        public static bool BASS_ChannelPause(int handle)
        {
            Channel channel = Get(handle);
            channel?.Halt(true);
            return channel != null;
        }

        public static bool BASS_ChannelStop(int handle)
        {
            Channel channel = Get(handle);
            channel?.Halt(false);
            return channel != null;
        }

        public static BASSActive BASS_ChannelIsActive(int handle)
        {
            Channel channel = Get(handle);
            return channel == null ? BASSActive.BASS_ACTIVE_STOPPED : channel.State;
        }

        public static long BASS_ChannelGetLength(int handle)
        {
            Channel channel = Get(handle);
            return channel == null ? -1 : channel.Length;
        }

        public static long BASS_ChannelGetPosition(int handle)
        {
            Channel channel = Get(handle);
            return channel == null ? -1 : channel.Position;
        }

        public static bool BASS_ChannelSetPosition(int handle, long pos, BASSMode mode)
        {
            Channel channel = Get(handle);
            if (channel == null || pos < 0 || pos > channel.Length)
            {
                return false;
            }

            channel.Position = pos;
            return true;
        }

        public static double BASS_ChannelBytes2Seconds(int handle, long pos)
        {
            Channel channel = Get(handle);
            return channel == null || pos < 0 ? -1 : (double)pos / (channel.Freq * channel.BlockAlign);
        }

        public static long BASS_ChannelSeconds2Bytes(int handle, double pos)
        {
            Channel channel = Get(handle);
            return channel == null || pos < 0 ? -1 : (long)(pos * channel.Freq) * channel.BlockAlign;
        }

        public static BASS_CHANNELINFO BASS_ChannelGetInfo(int handle)
        {
            BASS_CHANNELINFO info = new BASS_CHANNELINFO();
            return BASS_ChannelGetInfo(handle, info) ? info : null;
        }

        public static bool BASS_ChannelGetInfo(int handle, BASS_CHANNELINFO info)
        {
            Channel channel = Get(handle);
            if (channel == null)
            {
                return false;
            }

            info.freq = channel.Freq;
            info.chans = channel.Chans;
            info.ctype = BASSChannelType.BASS_CTYPE_STREAM_WAV;
            info.Is8bit = channel.Bits == 8;
            info.Is32bit = channel.Bits == 32;
            return true;
        }

        public static bool BASS_ChannelSetAttribute(int handle, BASSAttribute attrib, float value)
        {
            Channel channel = Get(handle);
            if (channel == null)
            {
                return false;
            }

            if (attrib == BASSAttribute.BASS_ATTRIB_VOL)
            {
                channel.Volume = value;
            }
            else
            {
                channel.Pan = value;
            }

            return true;
        }

        public static int BASS_ChannelSetSync(int handle, BASSSync type, long param, SYNCPROC proc, IntPtr user)
        {
            Channel channel = Get(handle);
            return channel == null ? 0 : channel.AddSync(type, proc, user, NewHandle());
        }

        public static int BASS_ChannelSetDSP(int handle, DSPPROC proc, IntPtr user, int priority)
        {
            Channel channel = Get(handle);
            if (channel == null)
            {
                return 0;
            }

            // Keeps one DSP per channel, replacing any earlier one, and ignores priority, unlike
            // BASS, which chains several DSPs in priority order.
            channel.Dsp = proc;
            return NewHandle();
        }

        public static int BASS_ChannelSetFX(int handle, BASSFXType type, int priority)
        {
            Channel channel = Get(handle);
            if (channel == null)
            {
                return 0;
            }

            lock (Channels)
            {
                int fx = NewHandle();
                // The effect is only recorded and changes no sound, and priority is ignored,
                // unlike BASS, which applies effects in priority order.
                Effects[fx] = null;
                channel.Effects.Add(fx);
                return fx;
            }
        }

        public static bool BASS_FXSetParameters(int handle, object par)
        {
            lock (Channels)
            {
                if (!Effects.ContainsKey(handle))
                {
                    return false;
                }

                Effects[handle] = FormatterServices.GetUninitializedObject(par.GetType());
                CopyFields(par, Effects[handle]);
                return true;
            }
        }

        public static bool BASS_FXGetParameters(int handle, object par)
        {
            lock (Channels)
            {
                object kept;
                // Fails until parameters have been set, unlike BASS, where a new effect already
                // reports its default parameters.
                if (!Effects.TryGetValue(handle, out kept) || kept == null)
                {
                    return false;
                }

                CopyFields(kept, par);
                return true;
            }
        }

        public static string[] BASS_ChannelGetTagsICY(int handle)
        {
            return HeaderLines(handle, "icy-");
        }

        public static string[] BASS_ChannelGetTagsHTTP(int handle)
        {
            return HeaderLines(handle, string.Empty);
        }

        public static string[] BASS_ChannelGetTagsMETA(int handle)
        {
            Channel channel = Get(handle);
            return channel?.Meta == null ? null : new[] { channel.Meta };
        }

        public static string[] BASS_ChannelGetTagsOGG(int handle)
        {
            // Always null here, where BASS returns an OGG stream's Vorbis comments.
            return null;
        }

        /// <summary>
        /// The META tag as a null-terminated UTF-8 string that the channel keeps.
        /// </summary>
        public static IntPtr BASS_ChannelGetTags(int handle, BASSTag tags)
        {
            // The tags argument is ignored and the META text is always returned.
            Channel channel = Get(handle);
            return channel == null ? IntPtr.Zero : channel.MetaPtr;
        }

        internal static Channel Get(int handle)
        {
            lock (Channels)
            {
                Channel channel;
                Channels.TryGetValue(handle, out channel);
                return channel;
            }
        }

        private static int Add(Channel channel)
        {
            lock (Channels)
            {
                channel.Handle = NewHandle();
                Channels[channel.Handle] = channel;
                return channel.Handle;
            }
        }

        private static int NewHandle()
        {
            return Interlocked.Increment(ref lastHandle);
        }

        private static void CopyFields(object from, object to)
        {
            foreach (FieldInfo field in from.GetType().GetFields())
            {
                field.SetValue(to, field.GetValue(from));
            }
        }

        private static string[] HeaderLines(int handle, string prefix)
        {
            Channel channel = Get(handle);
            if (channel?.Http == null)
            {
                return null;
            }

            string[] lines = channel.Http.AllKeys
                .Where(key => key.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                .Select(key => key + ": " + channel.Http[key]).ToArray();
            return lines.Length > 0 ? lines : null;
        }

        private static void Output(object state)
        {
            Channel[] open;
            lock (Channels)
            {
                open = Channels.Values.ToArray();
            }

            foreach (Channel channel in open)
            {
                // ReachedEnd also stops the channel, so its END syncs run once.
                if (channel.ReachedEnd())
                {
                    channel.RunSyncs(BASSSync.BASS_SYNC_END);
                }
            }
        }
    }
}
