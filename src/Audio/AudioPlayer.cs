/*
 * Plays local audio files and internet audio streams through the BASS library. Open creates the
 * stream: local files get an end-of-stream sync, and URLs go through StartStreaming, which
 * buffers, reads tags and sets metadata syncs. Play then reads tags, chooses a display name and
 * starts the channel. The stream handle lives in AudioCommon.Instance.Stream, track details in
 * CurrentStreamInfo.Instance, and each action is reported through Events.Instance. Open must run
 * before Play and the other channel calls. Dispose frees BASS, and the next Open initializes it
 * again.
 */
namespace Player.Audio
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using Player.Dialogs;
    using static Player.Helper;

    using Un4seen.Bass;
    using Un4seen.Bass.AddOn.Tags;
    using Un4seen.Bass.AddOn.Wma;

    internal class AudioPlayer : PlayerBase
    {
        #region Constants

        /// <summary>
        /// Size of _recbuffer. Each recording callback copies its chunk to the start of this
        /// buffer.
        /// </summary>
        private const int StreamBuffer = 1048510;

        #endregion

        #region Delegates

        private delegate void UpdateMessageDelegate(string txt);

        private delegate void UpdateStatusDelegate(string txt);

        private delegate void UpdateTagDelegate();

        #endregion

        #region Fields

        /// <summary>
        /// Passed as the BASS network user agent when a stream is started.
        /// </summary>
        private IntPtr _useragent;

        private int _wmaPlugIn;

        private byte[] _recbuffer = new byte[StreamBuffer];

        private IntPtr _mainhWnd = IntPtr.Zero;

        /// <summary>
        /// Keeping the callback in a field keeps the delegate alive while native BASS code can
        /// still call it.
        /// </summary>
        private DOWNLOADPROC _myDownloadProc; /* Download callback function instance */

        /// <summary>
        /// Running total of recorded bytes. StartStreaming resets it and Recording compares it with
        /// its stop limit.
        /// </summary>
        private int _bytesWritten;

        /// <summary>
        /// Filled by Play or StartStreaming, refreshed by MetaSync, and copied into
        /// CurrentStreamInfo by UpdateTagDisplay.
        /// </summary>
        private TAG_INFO _tags;

        /// <summary>
        /// Holds whichever sync delegate was set last, either OnSongEnded or MetaSync, so it stays
        /// alive for BASS.
        /// </summary>
        private SYNCPROC _mySync; /* syncs */

        private RECORDPROC _myRecProc; /* recording callback function instance */

        private static MethodInvoker _mi;

        /// <summary>
        /// Set by Open. Play and UpdateTagDisplay use it to choose how the display name is built.
        /// </summary>
        private FileTypeEnum _fileType;

        /// <summary>
        /// True only after a successful BASS_Init and reset by DisposeBass. Open checks it to
        /// initialize again after a dispose or a failed start.
        /// </summary>
        private bool _bassInit;

        #endregion

        #region Constructors and Destructors

        internal AudioPlayer()
        {
            BassNet.Registration("registered.user@example.com", "REGISTRATION_KEY");
            // If BASS_Init fails here, _bassInit stays false and the next Open tries again.
            InitializeBass();
        }

        #endregion

        #region Properties

        private IntPtr useragent
        {
            get
            {
                return this._useragent;
            }

            set
            {
                this._useragent = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Any failure is caught and reported through the playback error dialog instead of being
        /// rethrown here. This includes a zero handle from BASS_StreamCreateFile, which is turned
        /// into an exception, and any exception from StartStreaming.
        /// </summary>
        internal override void Open(string file, FileTypeEnum fileType)
        {
            try
            {
                if (!this._bassInit)
                {
                    this.InitializeBass();
                }

                // Clearing artist and title stops tags from the previous track from steering the
                // name that Play chooses.
                CurrentStreamInfo.Instance.Artist = string.Empty;
                CurrentStreamInfo.Instance.Title = string.Empty;
                CurrentStreamInfo.Instance.FilePath = file;

                // set the file type
                this._fileType = fileType;

                if (fileType == FileTypeEnum.LocalAudio)
                {
                    // An offset and length of 0 open the whole file.
                    AudioCommon.Instance.Stream = Bass.BASS_StreamCreateFile(file, 0, 0, BASSFlag.BASS_DEFAULT);

                    if (AudioCommon.Instance.Stream != 0)
                    {
                        // set sync for end of stream
                        this._mySync = this.OnSongEnded;
                        // BASS calls OnSongEnded when this channel reaches its end.
                        Bass.BASS_ChannelSetSync(AudioCommon.Instance.Stream, BASSSync.BASS_SYNC_END, 0, this._mySync, IntPtr.Zero);
                    }
                    else
                    {
                        throw new Exception();
                    }
                }
                else if (fileType == FileTypeEnum.InternetAudioStream)
                {
                    // Other file types create no stream here.
                    this.StartStreaming(file);
                }

                if (Events.Instance.Open != null)
                {
                    Events.Instance.Open(null, null);
                }

                // Volume and pan are per-channel attributes, so the stored settings must be
                // applied to every new handle.
                this.SetVolume(Status.Volume);
                this.SetBalance(Status.Balance);
            }
            catch
            {
                ShowPlaybackError();
            }
        }

        /// <summary>
        /// For a local file, the name is "Artist - Title" or the file name without extension. For
        /// anything else, it is "Artist - Title", then the album, then the radio name, which is
        /// also copied into Artist. For example, artist "A" and title "B" give "A - B".
        /// </summary>
        internal override void Play()
        {
            try
            {
                // The path is only a starting value. UpdateTagDisplay runs only when
                // BASS_TAG_GetFromFile succeeds in reading tags from the stream.
                this._tags = new TAG_INFO(CurrentStreamInfo.Instance.FilePath);

                if (BassTags.BASS_TAG_GetFromFile(AudioCommon.Instance.Stream, this._tags))
                {
                    this.UpdateTagDisplay();
                }

                if (this._fileType == FileTypeEnum.LocalAudio && !CurrentStreamInfo.Instance.IsYoutubeLink)
                {
                    if (CurrentStreamInfo.Instance.Artist != string.Empty)
                    {
                        CurrentStreamInfo.Instance.FileName = CurrentStreamInfo.Instance.Artist + " - " + CurrentStreamInfo.Instance.Title;
                    }
                    else
                    {
                        CurrentStreamInfo.Instance.FileName = Path.GetFileNameWithoutExtension(CurrentStreamInfo.Instance.FilePath);
                    }
                }
                else
                {
                    if (CurrentStreamInfo.Instance.Artist != string.Empty)
                    {
                        CurrentStreamInfo.Instance.FileName = CurrentStreamInfo.Instance.Artist + " - " + CurrentStreamInfo.Instance.Title;
                    }
                    else if (CurrentStreamInfo.Instance.Album != string.Empty)
                    {
                        CurrentStreamInfo.Instance.FileName = CurrentStreamInfo.Instance.Album;
                    }
                    else
                    {
                        CurrentStreamInfo.Instance.Artist = CurrentStreamInfo.Instance.RadioName;
                        CurrentStreamInfo.Instance.FileName = CurrentStreamInfo.Instance.RadioName;
                    }
                }

                // start the stream and start playback
                Bass.BASS_ChannelPlay(AudioCommon.Instance.Stream, false); // play the file/stream FALSE means do not replay if already playing

                if (Events.Instance.Play != null)
                {
                    Events.Instance.Play(null, null);
                }
            }
            catch
            {
                throw;
            }
        }

        internal override void Pause()
        {
            Bass.BASS_ChannelPause(AudioCommon.Instance.Stream);

            if (Events.Instance.Pause != null)
            {
                Events.Instance.Pause(null, null);
            }
        }

        internal override void Stop()
        {
            // A handle of 0 means no stream is open, so nothing is stopped and no Stop event is
            // raised.
            if (AudioCommon.Instance.Stream != 0)
            {
                Bass.BASS_ChannelStop(AudioCommon.Instance.Stream);

                if (Events.Instance.Stop != null)
                {
                    Events.Instance.Stop(null, null);
                }
            }
        }

        internal override void Resume()
        {
            // Internet streams resume with restart set to true, so playback starts over instead of
            // continuing from the paused buffer. Local files continue where they paused.
            if (CurrentStreamInfo.Instance.CurrentFile == FileTypeEnum.InternetAudioStream)
            {
                Bass.BASS_ChannelPlay(AudioCommon.Instance.Stream, true);
            }
            else
            {
                Bass.BASS_ChannelPlay(AudioCommon.Instance.Stream, false);
            }

            if (Events.Instance.Resume != null)
            {
                Events.Instance.Resume(null, null);
            }
        }

        internal override void SetVolume(int value)
        {
            // Only -1 skips the call. Any other handle gets the attribute and the VolumeChanged
            // event.
            if (AudioCommon.Instance.Stream == -1)
            {
                return;
            }

            // A percentage becomes BASS's 0 to 1 scale. For example, 75 becomes 0.75.
            float fVol = (float)value / 100;

            Bass.BASS_ChannelSetAttribute(AudioCommon.Instance.Stream, BASSAttribute.BASS_ATTRIB_VOL, fVol);

            if (Events.Instance.VolumeChanged != null)
            {
                Events.Instance.VolumeChanged(null, null);
            }
        }

        internal override void SetBalance(int value)
        {
            // For example, -5 gives a pan of -0.5, which leans left.
            float fPan = (float)value / 10; // Converting to a float between -1 and 1

            Bass.BASS_ChannelSetAttribute(AudioCommon.Instance.Stream, BASSAttribute.BASS_ATTRIB_PAN, fPan);
        }

        internal override void Seek(int value)
        {
            // Seconds are turned into a byte offset using the stream's own sample format before
            // the position is set.
            Bass.BASS_ChannelSetPosition(AudioCommon.Instance.Stream, Bass.BASS_ChannelSeconds2Bytes(AudioCommon.Instance.Stream, value), BASSMode.BASS_POS_BYTES);
        }

        internal override void SetVideoFullscreen()
        {
        }

        internal override void EnableSubtitles(bool value)
        {
        }

        internal override void Dispose()
        {
            // Stop runs first, while BASS is still initialized, so the channel is stopped and the
            // Stop event is raised before everything is freed.
            this.Stop();
            this.DisposeBass();
        }

        internal override double GetTotalTimeInSeconds()
        {
            // Converts the channel length in bytes to seconds using the stream's format.
            return Bass.BASS_ChannelBytes2Seconds(AudioCommon.Instance.Stream, Bass.BASS_ChannelGetLength(AudioCommon.Instance.Stream));
        }

        internal override long GetTotalTimeInBytes()
        {
            return Bass.BASS_ChannelGetLength(AudioCommon.Instance.Stream);
        }

        internal override double GetCurrentPositionInSeconds()
        {
            // Converts Status.CurrentPositionInBytes rather than asking the channel, so the result
            // is only as fresh as that value.
            return Bass.BASS_ChannelBytes2Seconds(AudioCommon.Instance.Stream, Status.CurrentPositionInBytes);
        }

        internal override long GetCurrentPositionInBytes()
        {
            return Bass.BASS_ChannelGetPosition(AudioCommon.Instance.Stream);
        }

        internal override string GetTotalTimeFormatted()
        {
            return string.Format("{0:#0.00}", Utils.FixTimespan(this.GetTotalTimeInSeconds(), "HMMSS"));
        }

        internal override string GetCurrentPositionFormatted()
        {
            return string.Format("{0:#0.00}", Utils.FixTimespan(this.GetCurrentPositionInSeconds(), "HMMSS"));
        }

        private void OnSongEnded(int handle, int channel, int data, IntPtr user)
        {
            // The status is set to Stopped only when a PlaybackEnded handler is attached.
            if (Events.Instance.PlaybackEnded != null)
            {
                Status.PlaybackStatus = Status.StatusEnum.Stopped;
                Events.Instance.PlaybackEnded(this, null);
            }
        }

        private void InitializeBass()
        {
            try
            {
                // initialize bass
                if (Bass.BASS_Init(-1, 44100, BASSInit.BASS_DEVICE_LATENCY, this._mainhWnd))
                {
                    // Load dll after bass_init
                    Bass.BASS_PluginLoadDirectory(Application.StartupPath);

                    this._bassInit = true;
                }
                else
                {
                    this._bassInit = false;
                }
            }
            catch
            {
                throw;
            }
        }

        private void DisposeBass()
        {
            try
            {
                // Frees output, then recording, then all plugins (0 selects every plugin), and
                // clears the flag so Open initializes BASS again.
                Bass.BASS_Free();
                Bass.BASS_RecordFree();
                Bass.BASS_PluginFree(0);
                this._bassInit = false;
            }
            catch
            {
                throw;
            }
        }

        private static void ShowPlaybackError()
        {
            try
            {
                // Calls from a non-UI thread are sent to the thread that owns MainForm before the
                // dialog is created. If no open form is named MainForm, the indexer returns null
                // and the exception propagates.
                if (Application.OpenForms["MainForm"].InvokeRequired)
                {
                    Application.OpenForms["MainForm"].Invoke(new MethodInvoker(() => ShowPlaybackError()));
                }
                else
                {
                    PlaybackErrorForm dlgError = new PlaybackErrorForm();
                    // The dialog is shown without blocking, so Open returns straight after
                    // reporting.
                    dlgError.Show();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Frees the previous stream and opens the URL, falling back to the WMA add-on. It then
        /// waits for buffering, gathers tag text, attaches metadata syncs and starts a paused
        /// recording channel.
        /// </summary>
        private void StartStreaming(string file)
        {
            try
            {
                Bass.BASS_SetConfigPtr(BASSConfig.BASS_CONFIG_NET_AGENT, this.useragent);
                // With no pre-buffering, stream creation does not wait for data. The polling loops
                // below do the waiting instead.
                Bass.BASS_SetConfig(BASSConfig.BASS_CONFIG_NET_PREBUF, 0);
                Bass.BASS_SetConfig(BASSConfig.BASS_CONFIG_NET_PLAYLIST, 1);

                this._wmaPlugIn = Bass.BASS_PluginLoad("bass.aac.dll");

                // A false result when setting WMA_PREBUF is taken to mean the WMA add-on is
                // absent, so it is loaded and the option is set again.
                if (!Bass.BASS_SetConfig(BASSConfig.BASS_CONFIG_WMA_PREBUF, 0))
                {
                    this._wmaPlugIn = Bass.BASS_PluginLoad("basswma.dll");
                    Bass.BASS_SetConfig(BASSConfig.BASS_CONFIG_WMA_PREBUF, 0);
                }

                this._myDownloadProc = new DOWNLOADPROC(DownloadProc);

                // The old stream is freed before the empty check, so an empty URL returns with no
                // stream playing.
                Bass.BASS_StreamFree(AudioCommon.Instance.Stream);
                bool blnWma = false;

                if (file == string.Empty)
                {
                    return;
                }

                // RadioChannelInfo is appended to and is not cleared here, so text from earlier
                // streams stays ahead of this line.
                CurrentStreamInfo.Instance.RadioChannelInfo += "URL: " + file + Environment.NewLine;

                // BASS_STREAM_STATUS makes BASS pass the server's status and header text to
                // DownloadProc while connecting.
                AudioCommon.Instance.Stream = Bass.BASS_StreamCreateURL(file, 0, BASSFlag.BASS_STREAM_STATUS, this._myDownloadProc, IntPtr.Zero);

                if (AudioCommon.Instance.Stream == 0) // failed - try wma API?
                {
                    AudioCommon.Instance.Stream = BassWma.BASS_WMA_StreamCreateFile(file, 0L, 0L, BASSFlag.BASS_DEFAULT);

                    if (AudioCommon.Instance.Stream != 0)
                    {
                        blnWma = true;
                    }
                    else
                    {
                        throw new Exception("Unable to play URL. The server may be offline or the file name is incorrect", null);
                    }
                }

                this._tags = new TAG_INFO(file);

                BASS_CHANNELINFO info = Bass.BASS_ChannelGetInfo(AudioCommon.Instance.Stream);
                // A URL stream that BASS reports as WMA also switches to the WMA buffer wait
                // below.
                if (info.ctype == BASSChannelType.BASS_CTYPE_STREAM_WMA)
                {
                    blnWma = true;
                }

                long fileLength;

                if (!blnWma)
                {
                    // Polls until more than 75% of the file is downloaded ahead of the play
                    // position. For example, 800,000 downloaded, 0 played and a 1,000,000-byte
                    // length gives 80, which ends the wait. A length of -1 ends it at once.
                    do
                    {
                        fileLength = Bass.BASS_StreamGetFilePosition(AudioCommon.Instance.Stream, BASSStreamFilePosition.BASS_FILEPOS_END);

                        if (fileLength == -1)
                        {
                            break;
                        }

                        float percentagebeforeplay = ((Bass.BASS_StreamGetFilePosition(AudioCommon.Instance.Stream, BASSStreamFilePosition.BASS_FILEPOS_DOWNLOAD) - Bass.BASS_StreamGetFilePosition(AudioCommon.Instance.Stream, BASSStreamFilePosition.BASS_FILEPOS_CURRENT)) * 100f) / fileLength;
                        if (percentagebeforeplay > 75f)
                        {
                            break;
                        }
                    }
                    while (true);
                }
                else
                {
                    long iBufferFill;
                    do
                    {
                        // The WMA buffer position is a fill percentage. The loop ends when it
                        // exceeds 75 or returns -1.
                        iBufferFill = Bass.BASS_StreamGetFilePosition(AudioCommon.Instance.Stream, BASSStreamFilePosition.BASS_FILEPOS_WMA_BUFFER);
                    }
                    while (!(iBufferFill == -1 || iBufferFill > 75));
                }

                this.ChannelGetTagsICY();

                if (BassTags.BASS_TAG_GetFromURL(AudioCommon.Instance.Stream, this._tags))
                {
                    this.UpdateTagDisplay();
                }

                this._mySync = this.MetaSync;
                // The same MetaSync delegate handles both in-stream metadata changes and WMA tag
                // changes.
                Bass.BASS_ChannelSetSync(AudioCommon.Instance.Stream, BASSSync.BASS_SYNC_META, 0, this._mySync, IntPtr.Zero);
                Bass.BASS_ChannelSetSync(AudioCommon.Instance.Stream, BASSSync.BASS_SYNC_WMA_CHANGE, 0, this._mySync, IntPtr.Zero);

                int recHandle = 0;

                if (Bass.BASS_RecordInit(-1))
                {
                    this._bytesWritten = 0;
                    this._myRecProc = new RECORDPROC(this.Recording);

                    // start recording at 44.1Khz 16bit stereo
                    recHandle = Bass.BASS_RecordStart(44100, 2, BASSFlag.BASS_RECORD_PAUSE, this._myRecProc, IntPtr.Zero);
                }

                Bass.BASS_ChannelPlay(recHandle, false);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Adds ICY tags, or HTTP headers when there are none, with the prefix "ICY: ". It then
        /// adds META tags, or OGG comments when there are none, with the prefix "Meta: ".
        /// </summary>
        private void ChannelGetTagsICY()
        {
            try
            {
                // Retrieve meta data
                string[] tags = Bass.BASS_ChannelGetTagsICY(AudioCommon.Instance.Stream);

                if (tags == null)
                {
                    tags = Bass.BASS_ChannelGetTagsHTTP(AudioCommon.Instance.Stream);
                }

                if (tags != null)
                {
                    foreach (string tag in tags)
                    {
                        CurrentStreamInfo.Instance.RadioChannelInfo += "ICY: " + tag + Environment.NewLine;
                    }
                }

                // Retrieve meta data
                tags = Bass.BASS_ChannelGetTagsMETA(AudioCommon.Instance.Stream);

                if (tags != null)
                {
                    foreach (string tag in tags)
                    {
                        CurrentStreamInfo.Instance.RadioChannelInfo += "Meta: " + tag + Environment.NewLine;
                    }
                }
                else
                {
                    // Try OGG comments
                    tags = Bass.BASS_ChannelGetTagsOGG(AudioCommon.Instance.Stream);

                    if (tags != null)
                    {
                        foreach (string tag in tags)
                        {
                            CurrentStreamInfo.Instance.RadioChannelInfo += "Meta: " + tag + Environment.NewLine;
                        }
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        private void DownloadProc(IntPtr buffer, int length, IntPtr user)
        {
            try
            {
                // A zero length with a non-null buffer is how BASS delivers the text requested by
                // BASS_STREAM_STATUS, not audio data.
                if (buffer != IntPtr.Zero && length == 0)
                {
                    string content = Marshal.PtrToStringAnsi(buffer);

                    this._myRecProc = new RECORDPROC(this.Recording);
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Each chunk overwrites the start of _recbuffer. Returning false tells BASS to stop
        /// recording. For example, 17,640-byte chunks give 793,800 bytes after 45 calls, which
        /// continues, and 811,440 after the 46th, which stops.
        /// </summary>
        private bool Recording(int handle, IntPtr buffer, int length, IntPtr user)
        {
            if (length > 0 && buffer != IntPtr.Zero)
            {
                Marshal.Copy(buffer, this._recbuffer, 0, length);

                this._bytesWritten += length;
                if (this._bytesWritten < 800000)
                {
                    return true; // continue recording
                }
                else
                {
                    return false;
                }
            }

            // Empty or null buffers do not count toward the limit and never stop recording.
            return true; // continue recording
        }

        private void MetaSync(int handle, int channel, int data, IntPtr user) // synchronizer
        {
            try
            {
                // Re-reads the channel's META tags into _tags. The display is refreshed only when
                // that update reports a result.
                if (this._tags.UpdateFromMETA(Bass.BASS_ChannelGetTags(channel, BASSTag.BASS_TAG_META), false, true)) // got anything?
                {
                    this.UpdateTagDisplay();
                }
            }
            catch
            {
                throw;
            }
        }

        private void UpdateTagDisplay()
        {
            try
            {
                int iTmp;

                CurrentStreamInfo.Instance.Album = this._tags.album;
                CurrentStreamInfo.Instance.Artist = this._tags.artist;
                CurrentStreamInfo.Instance.Title = this._tags.title;
                CurrentStreamInfo.Instance.Comment = this._tags.comment;
                CurrentStreamInfo.Instance.Genre = this._tags.genre;

                // Year, track and bpm are copied only when they parse as integers. Otherwise the
                // previous values in CurrentStreamInfo stay.
                if (this._tags.year != string.Empty && int.TryParse(this._tags.year, out iTmp))
                {
                    CurrentStreamInfo.Instance.Year = Convert.ToUInt32(this._tags.year);
                }

                if (this._tags.track != string.Empty && int.TryParse(this._tags.track, out iTmp))
                {
                    CurrentStreamInfo.Instance.Track = Convert.ToUInt32(iTmp);
                }

                if (int.TryParse(this._tags.bpm, out iTmp))
                {
                    CurrentStreamInfo.Instance.BeatsPerMinute = Convert.ToUInt32(iTmp);
                }

                if (this._fileType == FileTypeEnum.InternetAudioStream)
                {
                    // For an internet stream, the name needs both artist and title. Otherwise the
                    // radio name is used.
                    if (CurrentStreamInfo.Instance.Artist != string.Empty && CurrentStreamInfo.Instance.Title != string.Empty)
                    {
                        CurrentStreamInfo.Instance.FileName = CurrentStreamInfo.Instance.Artist + " - " + CurrentStreamInfo.Instance.Title;
                    }
                    else
                    {
                        CurrentStreamInfo.Instance.FileName = CurrentStreamInfo.Instance.RadioName;
                    }
                }

                BASS_CHANNELINFO c = new BASS_CHANNELINFO();
                Bass.BASS_ChannelGetInfo(AudioCommon.Instance.Stream, c);

                long filelen = Bass.BASS_StreamGetFilePosition(AudioCommon.Instance.Stream, BASSStreamFilePosition.BASS_FILEPOS_END);

                // Bytes divided by 125 times the seconds gives kilobits per second, and adding 0.5
                // before the cast rounds. For example, 4,000,000 bytes over 200 s gives 160.5,
                // shown as 160.
                int iBitrateEst = (int)(((filelen / (125 * this.GetTotalTimeInSeconds())) + 0.5));

                CurrentStreamInfo.Instance.Kbps = iBitrateEst.ToString();
                // Integer division drops the fraction, so 44100 Hz is shown as "44 KHz".
                int iFrequency = c.freq / 1000;
                string kHz = iFrequency.ToString() + " KHz";

                string txtBits = string.Empty;
                string txtChannels = string.Empty;

                // Only one or two channels get a label. Other channel counts leave the text empty.
                if (c.chans == 1)
                {
                    txtChannels = "Mono";
                }

                if (c.chans == 2)
                {
                    txtChannels = "Stereo";
                }

                if (c.Is32bit)
                {
                    txtBits = "32 bits";
                }

                // The 8-bit check runs after the 32-bit one, and a stream with neither flag is
                // labeled 16 bits.
                if (c.Is8bit)
                {
                    txtBits = "8 bits";
                }

                if (txtBits == string.Empty)
                {
                    txtBits = "16 bits";
                }

                CurrentStreamInfo.Instance.Frequency = kHz;
                CurrentStreamInfo.Instance.Bytes = txtBits;
                CurrentStreamInfo.Instance.Channel = txtChannels;

                if (CurrentStreamInfo.Instance.CurrentFile == FileTypeEnum.InternetAudioStream)
                {
                    Playback.Instance.IsAutomaticChoice = true;
                    // This event is invoked without a null check, so a subscriber must be attached
                    // before an internet stream's tags are updated.
                    Events.Instance.RadioSongChanged(null, null);
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion
    }
}
