/*
 * Keeps one shared, changeable record of the item being played, reached only through Instance,
 * which creates it on first use. MainForm sets CurrentFile from the type it detects and, for items
 * it can't play, FilePath, then reads the tag and format fields back in ShowStreamInfo when
 * playback starts or a radio song changes. Text fields start as empty strings and the numbers as
 * zero, so a field that was never filled shows as blank or 0.
 */
using System;
using System.Collections.Generic;

namespace Player
{
    /// <summary>
    /// Process-wide description of the item being played: its path, type, tags and format. Text
    /// starts empty, since the player compares it with string.Empty.
    /// </summary>
    public class CurrentStreamInfo
    {
        private static readonly object Padlock = new Object();
        private static CurrentStreamInfo instance = null;

        /// <summary>
        /// Private, so Instance is the only way to get an object.
        /// </summary>
        private CurrentStreamInfo()
        {
        }

        public static CurrentStreamInfo Instance
        {
            get
            {
                // The null check and the creation run under one lock, so two threads reading
                // Instance at the same moment still get the same object.
                lock (Padlock)
                {
                    if (instance == null)
                    {
                        instance = new CurrentStreamInfo();
                    }
                    return instance;
                }
            }
        }

        #region File

        public string FilePath { get; set; } = string.Empty;
        public string FileName { get; set; } = string.Empty;
        public string FileExtension { get; set; } = string.Empty;
        public Helper.FileTypeEnum CurrentFile { get; set; }
        public bool IsYoutubeLink { get; set; }

        /// <summary>
        /// Names of the filters a video back end loaded; null where none was built.
        /// </summary>
        public List<string> FilterGraph { get; set; }

        #endregion

        #region Tags

        public string Artist { get; set; } = string.Empty;
        public string Title { get; set; } = string.Empty;
        public string Album { get; set; } = string.Empty;
        public string Comment { get; set; } = string.Empty;
        public string Genre { get; set; } = string.Empty;
        public UInt32 Year { get; set; }
        public UInt32 Track { get; set; }
        public UInt32 BeatsPerMinute { get; set; }

        #endregion

        #region Format

        public string Kbps { get; set; } = string.Empty;
        public string Frequency { get; set; } = string.Empty;
        public string Bytes { get; set; } = string.Empty;
        public string Channel { get; set; } = string.Empty;

        #endregion

        #region Radio

        public string RadioName { get; set; } = string.Empty;
        public string RadioChannelInfo { get; set; } = string.Empty;

        #endregion
    }
}
