/*
 * Drives the player end to end through MainForm. Each test writes a generated WAV or playlist,
 * fills the item box and clicks Play, then checks the labels, the info box, Status fields and the
 * BASS channel itself. Tests that wait on playback pump the window's message loop so timers and
 * events can update the form. One test instead starts Program.Main on its own thread with a file
 * argument.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Player.Audio;
using Player.Config;
using Player.Dialogs;
using Un4seen.Bass;
using Xunit;

namespace Player.Tests
{
    /// <summary>
    /// The jobs of the window, each through MainForm as the program joins it.
    /// </summary>
    public class PlayerTests
    {
        /// <summary>
        /// A fresh instance per test means each test starts with the shipped FileExtensions.xml in
        /// place.
        /// </summary>
        public PlayerTests()
        {
            TestMedia.UseShippedFileExtensions();
        }

        private static int Stream
        {
            get { return AudioCommon.Instance.Stream; }
        }

        [Fact]
        public void StartWithAFileCopiesTheFileTypesOpensMainFormAndPlaysIt()
        {
            string wav = TestMedia.Write("start.wav", TestMedia.Wav(3, "INAM", "Song", "IART", "Band"));
            // Removed so the last assertion shows that startup puts the file types back in the
            // user folder.
            File.Delete(Paths.UserFolder + "FileExtensions.xml");
            Status.PlaybackStatus = Status.StatusEnum.Stopped;
            // Clears the Events singleton so handlers from earlier tests' windows don't act on
            // this one.
            TestMedia.ResetEvents();
            // A background thread can't keep the test process alive if Main never returns.
            Thread program = new Thread(() => Program.Main(new[] { wav })) { IsBackground = true };
            program.Start();

            Form form = null;
            // Waits up to ten seconds for the window to open and for the item passed to Main to be
            // playing.
            bool playing = SpinWait.SpinUntil(() => (form = Application.OpenForms["MainForm"]) != null && Status.PlaybackStatus == Status.StatusEnum.Playing, 10000);
            // The window belongs to the program's thread, so Close is marshalled there through
            // Invoke.
            form?.Invoke(new MethodInvoker(form.Close));
            program.Join(5000);
            // The flag is static, so it is read and reset before asserting; a failed assertion
            // then can't leave it set for later tests.
            bool startedWithItem = Helper.IsStartedFromWExplorer;
            Helper.IsStartedFromWExplorer = false;

            Assert.True(playing);
            Assert.True(startedWithItem);
            Assert.Equal("Band - Song", CurrentStreamInfo.Instance.FileName);
            Assert.True(File.Exists(Paths.UserFolder + "FileExtensions.xml"));
        }

        [Fact]
        public void AWavPlaysWithItsTagsOrFileNameAsTitleAndShowsItsFormat()
        {
            string tagged = TestMedia.Write("tagged.wav", TestMedia.Wav(3, "INAM", "Song", "IART", "Band", "IPRD", "Album", "ICRD", "1999"));
            string plain = TestMedia.Write("plain.wav", TestMedia.Wav(1, "ITRK", "7"));
            TestMedia.WithMainForm(form =>
            {
                TestMedia.Play(form, tagged);
                Assert.Equal("Band - Song", form.titleLabel.Text);
                Assert.Contains("Album: Album", form.infoBox.Text);
                Assert.Contains("Year: 1999", form.infoBox.Text);
                // The generated WAV is 44100 Hz, 16 bit, two channels: 44100 × 16 × 2 = 1,411,200
                // bits a second, shown as 1411 kbps.
                Assert.Contains("1411 kbps, 44 KHz, 16 bits, Stereo", form.infoBox.Text);
                Assert.True(TestMedia.Pump(() => Status.CurrentPositionInBytes > 0 && form.positionLabel.Text.EndsWith(" / 0:00:03")));

                TestMedia.Play(form, plain);
                // Without INAM or IART tags, the title falls back to the file name without its
                // extension.
                Assert.Equal("plain", form.titleLabel.Text);
                Assert.Contains("Track: 7", form.infoBox.Text);
                Assert.Equal(0u, CurrentStreamInfo.Instance.BeatsPerMinute);
            });
        }

        [Fact]
        public void PauseHoldsThePositionResumeGoesOnAndStopStops()
        {
            string wav = TestMedia.Write("pause.wav", TestMedia.Wav(3));
            TestMedia.WithMainForm(form =>
            {
                TestMedia.Play(form, wav);
                form.pauseButton.PerformClick();
                // An unchanged position 100 ms after Pause shows the channel really halted, not
                // only the label.
                long paused = Bass.BASS_ChannelGetPosition(Stream);
                Thread.Sleep(100);
                Assert.Equal(paused, Bass.BASS_ChannelGetPosition(Stream));
                Assert.Equal("Paused", form.statusLabel.Text);

                form.resumeButton.PerformClick();
                Assert.True(TestMedia.Pump(() => Bass.BASS_ChannelGetPosition(Stream) > paused));
                Assert.Equal(Status.StatusEnum.Playing, Status.PlaybackStatus);

                form.stopButton.PerformClick();
                Assert.Equal(BASSActive.BASS_ACTIVE_STOPPED, Bass.BASS_ChannelIsActive(Stream));
                Assert.Equal(Status.StatusEnum.Stopped, Status.PlaybackStatus);
            });
        }

        [Fact]
        public void VolumeAndBalanceAreKeptInStatusAndAppliedToEachNewStream()
        {
            string wav = TestMedia.Write("volume.wav", TestMedia.Wav(1));
            TestMedia.WithMainForm(form =>
            {
                form.volumeBar.Value = 40;
                form.balanceBar.Value = -5;
                for (int i = 0; i < 2; i++)
                {
                    TestMedia.Play(form, wav);
                    // The test expects the volume to be the bar value divided by 100 (40 gives
                    // 0.4) and the pan the bar value divided by 10 (-5 gives -0.5). The second
                    // pass shows a fresh stream gets them too.
                    Assert.Equal(0.4f, Bass.Get(Stream).Volume);
                    Assert.Equal(-0.5f, Bass.Get(Stream).Pan);
                }

                Assert.Equal(40, Status.Volume);
                Assert.Equal(-5, Status.Balance);
            });
        }

        [Fact]
        public void SeekMovesToTheChosenSecondAndThePositionShowsAsHMMSS()
        {
            string wav = TestMedia.Write("seek.wav", TestMedia.Wav(4));
            TestMedia.WithMainForm(form =>
            {
                TestMedia.Play(form, wav);
                // The seek bar's maximum is the length in whole seconds once the 4 second file is
                // loaded.
                Assert.True(TestMedia.Pump(() => form.seekBar.Maximum == 4));
                form.seekBar.Value = 2;
                // Setting Value does not raise Scroll, so the protected OnScroll is invoked by
                // reflection, as a user drag would raise it.
                typeof(TrackBar).GetMethod("OnScroll", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form.seekBar, new object[] { EventArgs.Empty });

                // The WAV holds 44100 frames of 4 bytes each second, 176400 bytes, so second 2
                // lies between byte 352800 and byte 529200.
                Assert.InRange(Bass.BASS_ChannelGetPosition(Stream), 2 * 176400, 3 * 176400);
                Assert.True(TestMedia.Pump(() => form.positionLabel.Text == "0:00:02 / 0:00:04"));
            });
        }

        [Fact]
        public void TheEndOfAStreamShowsPlaybackStopped()
        {
            string wav = TestMedia.Write("end.wav", TestMedia.Wav(0.5));
            TestMedia.WithMainForm(form =>
            {
                TestMedia.Play(form, wav);
                Assert.Equal("Playing", form.statusLabel.Text);
                Assert.True(TestMedia.Pump(() => form.statusLabel.Text == "Stopped"));
                Assert.Equal(Status.StatusEnum.Stopped, Status.PlaybackStatus);
            });
        }

        [Fact]
        public void ARadioPlaylistStreamsWithIcyTagsAndFollowsANewStreamTitle()
        {
            byte[] audio = TestMedia.Wav(1);
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nicy-name: Test FM\r\nicy-genre: Rock\r\nicy-metaint: 8192\r\n\r\n");
            // With icy-metaint 8192, a metadata block follows every 8192 audio bytes. The First
            // block comes after the first 8192 bytes and then 8192 more follow, so the Second
            // block in rest falls on the next slot. StreamTitle='Band - First'; is 27 bytes,
            // padded to 32, so Meta writes 2 and then the text.
            byte[] first = head.Concat(audio.Take(8192)).Concat(TestMedia.Meta("StreamTitle='Band - First';")).Concat(audio.Skip(8192).Take(8192)).ToArray();
            byte[] rest = TestMedia.Meta("StreamTitle='Band - Second';").Concat(audio.Skip(16384).Take(8192)).ToArray();
            ManualResetEvent nextSong = new ManualResetEvent(false);
            // The server holds rest until nextSong is set, so the title stays Band - First until
            // the test releases it.
            string station = TestMedia.Serve(first, nextSong, rest);
            string playlist = TestMedia.Write("radio.pls", Encoding.ASCII.GetBytes("[playlist]\nFile1=" + station + "live\n"));
            TestMedia.WithMainForm(form =>
            {
                TestMedia.Play(form, playlist);
                Assert.Equal("Band - First", form.titleLabel.Text);
                Assert.Contains("Album: Test FM", form.infoBox.Text);
                Assert.Contains("Genre: Rock", form.infoBox.Text);
                Assert.Contains("URL: " + station + "live", form.infoBox.Text);
                Assert.Contains("ICY: icy-metaint: 8192", form.infoBox.Text);
                Assert.Contains("Meta: StreamTitle='Band - First';", form.infoBox.Text);

                nextSong.Set();
                Assert.True(TestMedia.Pump(() => form.titleLabel.Text == "Band - Second"));
            });
        }

        [Theory]
        [InlineData("broken.mp3")]
        [InlineData("clip.avi")]
        public void AnItemThatCannotBePlayedOpensPlaybackErrorFormWithMediaInfosReport(string name)
        {
            string item = TestMedia.Write(name, Encoding.ASCII.GetBytes("not a media file"));
            TestMedia.WithMainForm(form =>
            {
                TestMedia.Play(form, item);
                // Single also asserts that exactly one error window opened.
                PlaybackErrorForm error = Application.OpenForms.OfType<PlaybackErrorForm>().Single();
                Control details = error.Controls["advancedDetails"];
                Control buttons = error.Controls["topPanel"];
                Assert.Contains(item, details.Text);
                Assert.Contains("File size", details.Text);

                ((Button)buttons.Controls["moreInfo"]).PerformClick();
                Assert.True(details.Visible);
                ((Button)buttons.Controls["moreInfo"]).PerformClick();
                Assert.False(details.Visible);
                ((Button)buttons.Controls["closeButton"]).PerformClick();
                Assert.True(error.IsDisposed);
            });
        }

        [Fact]
        public void EqualizerChorusAndEchoValuesReachEachNewStreamsEffects()
        {
            string wav = TestMedia.Write("equalizer.wav", TestMedia.Wav(1));
            TestMedia.WithMainForm(form =>
            {
                form.equalizerBars[2].Value = 50;
                form.chorusBar.Value = 30;
                form.echoBar.Value = 20;
                TestMedia.Play(form, wav);
                TestMedia.Play(form, wav);
                List<int> effects = Bass.Get(Stream).Effects;
                BASS_DX8_PARAMEQ band = new BASS_DX8_PARAMEQ();
                BASS_DX8_CHORUS chorus = new BASS_DX8_CHORUS(0, 0, 0, 0, 0, 0, BASSFXPhase.BASS_FX_PHASE_NEG_90);
                BASS_DX8_ECHO echo = new BASS_DX8_ECHO(0, 0, 0, 0, false);

                // The test expects twelve effects, with the equalizer band at its bar's index,
                // chorus at 10 and echo at 11. Playing twice shows that a new stream gets the
                // stored values.
                Assert.Equal(12, effects.Count);
                Assert.True(Bass.BASS_FXGetParameters(effects[2], band));
                Assert.Equal(310f, band.fCenter);
                // The assertions expect the gain to be the bar value negated and divided by ten:
                // 50 gives -5, and -100 gives 10.
                Assert.Equal(-5f, band.fGain);
                Assert.True(Bass.BASS_FXGetParameters(effects[10], chorus));
                Assert.Equal(30f, chorus.fWetDryMix);
                Assert.True(Bass.BASS_FXGetParameters(effects[11], echo));
                Assert.Equal(20f, echo.fWetDryMix);

                // Moving a bar during playback updates the live effect without another Play.
                form.equalizerBars[2].Value = -100;
                Bass.BASS_FXGetParameters(effects[2], band);
                Assert.Equal(10f, band.fGain);
            });
        }

        [Fact]
        public void SpectrumDrawsThePlayingStreamInTheChosenStyleAndBlanksOtherwise()
        {
            string wav = TestMedia.Write("spectrum.wav", TestMedia.Wav(5));
            TestMedia.WithMainForm(form =>
            {
                // The spectrum image is expected to match this box's size.
                PictureBox spectrum = (PictureBox)form.graphicEqMask.Controls[0];
                TestMedia.Play(form, wav);
                Assert.True(TestMedia.Pump(() => spectrum.Image != null));
                Assert.Equal(spectrum.Size, spectrum.Image.Size);

                // The test expects style 8 to leave no image and style 3 to draw again, and
                // pausing to blank it.
                form.styleBox.Value = 8;
                Assert.True(TestMedia.Pump(() => spectrum.Image == null));
                form.styleBox.Value = 3;
                Assert.True(TestMedia.Pump(() => spectrum.Image != null));

                form.pauseButton.PerformClick();
                Assert.True(TestMedia.Pump(() => spectrum.Image == null));
            });
        }
    }
}
