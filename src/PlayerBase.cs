/*
 * The playback contract that AudioPlayer implements: opening by file type, transport control,
 * volume and balance, position and length in seconds or bytes, and video-only hooks, which the
 * audio player leaves empty.
 */
namespace Player
{
    using static Player.Helper;

    internal abstract class PlayerBase
    {
        internal abstract void Open(string fileName, FileTypeEnum fileType);

        internal abstract void Play();

        internal abstract void Pause();

        internal abstract void Stop();

        internal abstract void Resume();

        /// <summary>
        /// AudioPlayer treats this value as seconds.
        /// </summary>
        internal abstract void Seek(int value);

        internal abstract void SetVolume(int value);

        internal abstract void SetBalance(int value);

        internal abstract void Dispose();

        internal abstract double GetTotalTimeInSeconds();

        internal abstract long GetTotalTimeInBytes();

        internal abstract double GetCurrentPositionInSeconds();

        internal abstract long GetCurrentPositionInBytes();

        internal abstract string GetTotalTimeFormatted();

        internal abstract string GetCurrentPositionFormatted();

        internal abstract void SetVideoFullscreen();

        internal abstract void EnableSubtitles(bool value);
    }
}
