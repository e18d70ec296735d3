// Stand-in for BASS's tag reader (Un4seen.Bass.AddOn.Tags): tags come from what the channel carries, a
// WAV's LIST/INFO chunk or a URL stream's ICY headers and StreamTitle.
namespace Un4seen.Bass.AddOn.Tags
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Text.RegularExpressions;

    public class TAG_INFO
    {
        public string title = string.Empty;
        /// <summary>
        /// The file name passed in is not kept by this stub, whereas Bass.Net's TAG_INFO stores it
        /// in its filename field.
        /// </summary>
        public string artist = string.Empty;
        public string album = string.Empty;
        public string year = string.Empty;
        public string comment = string.Empty;
        public string genre = string.Empty;
        public string track = string.Empty;
        public string bpm = string.Empty;

        public TAG_INFO(string file)
        {
        }

        /// <summary>
        /// Reads "StreamTitle='Artist - Title';" from a null-terminated META text; true when that changed
        /// the artist or the title.
        /// </summary>
        public bool UpdateFromMETA(IntPtr data, bool reserved, bool utf8)
        {
            if (data == IntPtr.Zero)
            {
                return false;
            }

            List<byte> bytes = new List<byte>();
            for (byte b = Marshal.ReadByte(data); b != 0; b = Marshal.ReadByte(data, bytes.Count))
            {
                bytes.Add(b);
            }

            Match match = Regex.Match((utf8 ? Encoding.UTF8 : Encoding.Default).GetString(bytes.ToArray()), "StreamTitle='(.*?)';");
            if (!match.Success)
            {
                return false;
            }

            string[] parts = match.Groups[1].Value.Split(new[] { " - " }, 2, StringSplitOptions.None);
            string newArtist = parts.Length == 2 ? parts[0] : string.Empty;
            string newTitle = parts[parts.Length - 1];
            bool changed = newArtist != this.artist || newTitle != this.title;
            this.artist = newArtist;
            this.title = newTitle;
            return changed;
        }
    }

    public static class BassTags
    {
        public static bool BASS_TAG_GetFromFile(int handle, TAG_INFO tags)
        {
            Channel channel = Bass.Get(handle);
            if (channel == null)
            {
                return false;
            }

            tags.title = channel.Tag("INAM");
            tags.artist = channel.Tag("IART");
            tags.album = channel.Tag("IPRD");
            tags.year = channel.Tag("ICRD");
            tags.comment = channel.Tag("ICMT");
            tags.genre = channel.Tag("IGNR");
            tags.track = channel.Tag("ITRK");
            if (channel.Http != null)
            {
                tags.album = channel.Http["icy-name"] ?? tags.album;
                tags.genre = channel.Http["icy-genre"] ?? tags.genre;
            }

            tags.UpdateFromMETA(channel.MetaPtr, false, true);
            return true;
        }

        public static bool BASS_TAG_GetFromURL(int handle, TAG_INFO tags)
        {
            return BASS_TAG_GetFromFile(handle, tags);
        }
    }
}
