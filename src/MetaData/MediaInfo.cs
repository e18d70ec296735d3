using System;
using System.Runtime.InteropServices;

namespace Player.MetaData
{
    /// <summary>
    /// Reads a media file's technical report through the MediaInfo library's C API (Debian's
    /// libmediainfo0v5; App.config maps MediaInfo.dll to it for Mono).
    /// </summary>
    public class MediaInfo
    {
        private static readonly object Padlock = new Object();
        private static MediaInfo instance = null;

        private IntPtr handle;

        [DllImport("MediaInfo.dll")]
        private static extern IntPtr MediaInfoA_New();

        [DllImport("MediaInfo.dll")]
        private static extern UIntPtr MediaInfoA_Open(IntPtr handle, string fileName);

        [DllImport("MediaInfo.dll")]
        private static extern IntPtr MediaInfoA_Option(IntPtr handle, string option, string value);

        [DllImport("MediaInfo.dll")]
        private static extern IntPtr MediaInfoA_Inform(IntPtr handle, UIntPtr reserved);

        [DllImport("MediaInfo.dll")]
        private static extern void MediaInfoA_Close(IntPtr handle);

        private MediaInfo()
        {
            handle = MediaInfoA_New();
            // Mono hands strings to native code as UTF-8 on Linux.
            Option("CharSet", "UTF-8");
        }

        public static MediaInfo Instance
        {
            get
            {
                lock (Padlock)
                {
                    if (instance == null)
                    {
                        instance = new MediaInfo();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// Returns 1 when the file was opened, 0 when it was not.
        /// </summary>
        public int Open(string fileName)
        {
            return (int)MediaInfoA_Open(handle, fileName);
        }

        public string Option(string option, string value)
        {
            return Marshal.PtrToStringAnsi(MediaInfoA_Option(handle, option, value));
        }

        public string Inform()
        {
            return Marshal.PtrToStringAnsi(MediaInfoA_Inform(handle, UIntPtr.Zero));
        }

        public void Close()
        {
            MediaInfoA_Close(handle);
        }
    }
}
