/*
 * Checks the file-type helpers against the shipped FileExtensions.xml: sorting items by extension
 * or protocol, which extensions are supported, the open dialog filter, loading a partial or absent
 * file, and taking a .pls playlist's first link.
 */
using System.IO;
using System.Text;
using Player.Config;
using Xunit;

namespace Player.Tests
{
    /// <summary>
    /// File types and playlists, read from the shipped FileExtensions.xml in the user's folder.
    /// </summary>
    public class HelperTests
    {
        /// <summary>
        /// Two entries with different links, so a result of /one shows that File1 wins over File2.
        /// </summary>
        private const string Playlist = "[playlist]\nNumberOfEntries=2\nFile1=http://127.0.0.1:8000/one\nTitle1=One\nFile2=http://127.0.0.1:8000/two\n";

        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts from a fresh copy, even
        /// after the theory below deletes or replaces the file.
        /// </summary>
        public HelperTests()
        {
            TestMedia.UseShippedFileExtensions();
        }

        /// <summary>
        /// Local files sort by extension alone and a .pls counts as an audio stream. A bare http
        /// link is expected to be audio, while an https .mp4 or a YouTube watch page is expected to
        /// be video.
        /// </summary>
        [Theory]
        [InlineData("/music/song.mp3", Helper.FileTypeEnum.LocalAudio)]
        [InlineData("/films/clip.avi", Helper.FileTypeEnum.LocalVideo)]
        [InlineData("/files/notes.xyz", Helper.FileTypeEnum.Unknown)]
        [InlineData("/radio/station.pls", Helper.FileTypeEnum.InternetAudioStream)]
        [InlineData("http://127.0.0.1:8000/live", Helper.FileTypeEnum.InternetAudioStream)]
        [InlineData("https://127.0.0.1/clip.mp4", Helper.FileTypeEnum.InternetVideoStream)]
        [InlineData("https://www.youtube.com/watch?v=abc", Helper.FileTypeEnum.InternetVideoStream)]
        public void CheckFileTypeSortsItemsByExtensionAndProtocol(string item, Helper.FileTypeEnum expected)
        {
            Assert.Equal(expected, Helper.CheckFileType(item));
        }

        /// <summary>
        /// The rows expect a case-insensitive match, so .MP3 passes, and a whole-extension match,
        /// so .mp fails although .mp3 and .mp2 begin with it.
        /// </summary>
        [Theory]
        [InlineData(".MP3", true)]
        [InlineData(".3gp", true)]
        [InlineData(".mp", false)]
        [InlineData(".", false)]
        public void IsSupportedMatchesWholeAudioAndVideoExtensions(string extension, bool expected)
        {
            Assert.Equal(expected, Helper.IsSupported(extension));
        }

        [Fact]
        public void OpenDialogFilterListsAudioVideoAllSupportedAndAllFiles()
        {
            string filter = Helper.GetFilterForOpenDialog();

            // The filter is label and pattern pairs joined by '|', as FileDialog.Filter reads it;
            // every pattern, the last included, ends in ';', hence *.3gp;) in the video list.
            Assert.StartsWith("Audio files (*.mp3;*.mp2;*.wav;", filter);
            Assert.Contains("|Video files (*.avi;", filter);
            Assert.Contains("*.3gp;)|", filter);
            Assert.Contains("|All supported files (*.mp3;", filter);
            Assert.EndsWith("|All files (*.*)|*.*", filter);
        }

        [Theory]
        [InlineData("<fileextension><audio><extension><mp3>MP3</mp3></extension></audio><video /></fileextension>", true, "Audio files (*.mp3;)|*.mp3;|Video files ()||All supported files (*.mp3;)|*.mp3;|All files (*.*)|*.*")]
        [InlineData(null, false, "Audio files ()||Video files ()||All supported files ()||All files (*.*)|*.*")]
        public void AnEmptyOrMissingSectionOrFileLeavesItsExtensionListEmpty(string xml, bool mp3, string filter)
        {
            // Deleting first makes the null row a missing file; File.Delete does not throw when
            // the file is absent.
            File.Delete(Paths.UserFolder + "FileExtensions.xml");
            if (xml != null)
            {
                File.WriteAllText(Paths.UserFolder + "FileExtensions.xml", xml);
            }

            FileExtensions extensions = new FileExtensions();
            Assert.Equal(mp3, extensions.IsSupported(".mp3"));
            Assert.Equal(filter, extensions.GetFilter());
        }

        /// <summary>
        /// Each entry gives a description and a MIME type joined by ';', and http is expected to
        /// give an empty string.
        /// </summary>
        [Theory]
        [InlineData("mp3", "MPEG Layer 3 audio;audio/mpeg")]
        [InlineData("xx3gp", "3GPP video;video/3gpp")]
        [InlineData("pls", "Shoutcast playlist;audio/x-scpls")]
        [InlineData("http", "")]
        public void GetExtensionDescribesAudioVideoAndRadioEntries(string extension, string expected)
        {
            Assert.Equal(expected, new FileExtensions().GetExtension(extension));
        }

        [Fact]
        public void GetURLFromPlsTakesTheFirstLinkOfALocalOrServedPlaylist()
        {
            // Serve returns the base address, so the request path station.pls is appended below.
            string served = TestMedia.Serve(Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Type: audio/x-scpls\r\n\r\n" + Playlist));

            Assert.Equal("http://127.0.0.1:8000/one", Helper.GetURLFromPls(TestMedia.Write("station.pls", Encoding.ASCII.GetBytes(Playlist))));
            Assert.Equal("http://127.0.0.1:8000/one", Helper.GetURLFromPls(served + "station.pls"));
            // A playlist with no File line yields an empty string.
            Assert.Equal(string.Empty, Helper.GetURLFromPls(TestMedia.Write("empty.pls", Encoding.ASCII.GetBytes("[playlist]\n"))));
        }
    }
}
