/*
 * Builds the player's window around one AudioPlayer and one AudioEqualizer that live as long as
 * the form; the player is disposed when the form closes. Buttons drive the player and record the
 * state through ShowStatus. Sliders write Volume and Balance into Status before handing them on,
 * and ten equalizer sliders made in code pass their band and value to the equalizer. Once a stream
 * starts, positionTimer polls the player to update the position label and seek bar, while the
 * Play, RadioSongChanged and PlaybackEnded events refresh the title, the info box and the status.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Player.Audio;
using Player.Audio.Filters;
using Player.Dialogs;

namespace Player
{
    /// <summary>
    /// The player's window: it creates the player, the equalizer and the spectrum and joins them to
    /// its controls.
    /// </summary>
    public partial class MainForm : Form
    {
        private readonly AudioPlayer audioPlayer = new AudioPlayer();
        private readonly AudioEqualizer audioEqualizer = new AudioEqualizer();
        /// <summary>
        /// Created in the constructor rather than the designer; each ranges from -150 to 150 and
        /// reports to the equalizer with its own index.
        /// </summary>
        internal readonly TrackBar[] equalizerBars = new TrackBar[10];

        public MainForm(string item)
        {
            InitializeComponent();
            itemBox.Text = item;

            for (int i = 0; i < equalizerBars.Length; i++)
            {
                // A copy for each pass: without it the lambda below would capture the shared loop
                // variable, and after the loop every bar would use 10 and index past the array.
                int band = i;
                equalizerBars[band] = new TrackBar();
                equalizerBars[band].Orientation = Orientation.Vertical;
                equalizerBars[band].AutoSize = false;
                equalizerBars[band].SetRange(-150, 150);
                equalizerBars[band].TickFrequency = 50;
                // Bands sit 32 pixels apart from x = 12, so band 0 is at 12 and band 9 at 300, on
                // the same row (y = 366) as the chorus and echo bars.
                equalizerBars[band].SetBounds(12 + (band * 32), 366, 30, 110);
                equalizerBars[band].ValueChanged += (sender, e) => audioEqualizer.SetEqualizer(band, equalizerBars[band].Value);
                Controls.Add(equalizerBars[band]);
            }

            GraphicEqualizer visualisation = graphicEqMask.Visualisation;
            visualisation.Color1 = Color.Lime;
            visualisation.Color2 = Color.Green;
            visualisation.Color3 = Color.White;
            visualisation.BackColor = Color.Black;
            visualisation.LineWidth = visualisation.DotWidth = visualisation.BeanWidth = 3;
            visualisation.EllipseWidth = visualisation.WaveWidth = visualisation.PeakWidth = 3;
            visualisation.Distance = 1;
            visualisation.PeakDelay = 10;

            // BASS raises these two on its own threads, so they are brought onto the UI thread.
            Player.Events.Instance.Play += (sender, e) => ShowStreamInfo();
            Player.Events.Instance.RadioSongChanged += (sender, e) => BeginInvoke(new MethodInvoker(ShowStreamInfo));
            Player.Events.Instance.PlaybackEnded += (sender, e) => BeginInvoke(new MethodInvoker(() => ShowStatus(Status.StatusEnum.Stopped)));
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // A start argument means the item is already in itemBox, so it plays as soon as the
            // window has loaded.
            if (Helper.IsStartedFromWExplorer)
            {
                playButton_Click(sender, e);
            }
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            audioPlayer.Dispose();
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            openFileDialog.Filter = Helper.GetFilterForOpenDialog();
            if (openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                itemBox.Text = openFileDialog.FileName;
            }
        }

        private void playButton_Click(object sender, EventArgs e)
        {
            string item = itemBox.Text;
            // The type comes from the text as entered, before a playlist is swapped for its URL,
            // and this is the type both stored and passed to Open.
            Helper.FileTypeEnum fileType = Helper.CheckFileType(item);
            CurrentStreamInfo.Instance.CurrentFile = fileType;

            // Lowercased so that .PLS and .M3U files are also read for their stream URL.
            string extension = Helper.GetFileExtension(item).ToLower();
            if (extension == ".pls" || extension == ".m3u")
            {
                item = Helper.GetURLFromPls(item);
            }

            // Any earlier stream is stopped first, and the status shows Stopped until the new one
            // actually starts, so a failed open leaves the label right.
            audioPlayer.Stop();
            ShowStatus(Status.StatusEnum.Stopped);

            if (fileType == Helper.FileTypeEnum.LocalAudio || fileType == Helper.FileTypeEnum.InternetAudioStream)
            {
                // Open shows PlaybackErrorForm itself and leaves no stream when the item fails.
                audioPlayer.Open(item, fileType);
                if (AudioCommon.Instance.Stream != 0)
                {
                    audioPlayer.Play();
                    ShowStatus(Status.StatusEnum.Playing);
                    // Only this line starts the timer; after Stop or the end of playback it keeps
                    // ticking, which is why the tick clamps negative answers.
                    positionTimer.Start();
                }
            }
            else
            {
                // This program has no back end for video or unknown types.
                CurrentStreamInfo.Instance.FilePath = item;
                new PlaybackErrorForm().Show();
            }
        }

        private void pauseButton_Click(object sender, EventArgs e)
        {
            audioPlayer.Pause();
            ShowStatus(Status.StatusEnum.Paused);
        }

        private void resumeButton_Click(object sender, EventArgs e)
        {
            audioPlayer.Resume();
            ShowStatus(Status.StatusEnum.Playing);
        }

        private void stopButton_Click(object sender, EventArgs e)
        {
            audioPlayer.Stop();
            ShowStatus(Status.StatusEnum.Stopped);
        }

        private void volumeBar_ValueChanged(object sender, EventArgs e)
        {
            // Stored in Status first so that the value is applied again to the next stream; the
            // bar keeps it between 0 and 100.
            Status.Volume = volumeBar.Value;
            audioPlayer.SetVolume(Status.Volume);
        }

        private void balanceBar_ValueChanged(object sender, EventArgs e)
        {
            Status.Balance = balanceBar.Value;
            audioPlayer.SetBalance(Status.Balance);
        }

        private void seekBar_Scroll(object sender, EventArgs e)
        {
            // The bar counts seconds, because the timer sets its Maximum to the total time in
            // seconds; Scroll fires only on user moves, so the timer setting Value does not seek.
            audioPlayer.Seek(seekBar.Value);
        }

        private void chorusBar_ValueChanged(object sender, EventArgs e)
        {
            audioEqualizer.SetChorus(chorusBar.Value);
        }

        private void echoBar_ValueChanged(object sender, EventArgs e)
        {
            audioEqualizer.SetEcho(echoBar.Value);
        }

        private void styleBox_ValueChanged(object sender, EventArgs e)
        {
            // Static, so it changes the style of every GraphicEqualizer; the designer limits it to
            // 0 through 8.
            GraphicEqualizer.VisualisationStyle = (int)styleBox.Value;
        }

        private void positionTimer_Tick(object sender, EventArgs e)
        {
            Status.CurrentPositionInBytes = audioPlayer.GetCurrentPositionInBytes();
            positionLabel.Text = audioPlayer.GetCurrentPositionFormatted() + " / " + audioPlayer.GetTotalTimeFormatted();
            // With no stream BASS answers -1, which the bar can't show.
            seekBar.Maximum = Math.Max((int)audioPlayer.GetTotalTimeInSeconds(), 0);
            // A TrackBar throws when Value leaves its range, so Value is clamped after Maximum is
            // set: with 200 s in total, 205 shows as 200 and -1 as 0.
            seekBar.Value = Math.Min(Math.Max((int)audioPlayer.GetCurrentPositionInSeconds(), 0), seekBar.Maximum);
        }

        private void ShowStatus(Status.StatusEnum status)
        {
            Status.PlaybackStatus = status;
            statusLabel.Text = status.ToString();
        }

        private void ShowStreamInfo()
        {
            CurrentStreamInfo info = CurrentStreamInfo.Instance;
            titleLabel.Text = info.FileName;
            infoBox.Text = string.Join(Environment.NewLine,
                "Album: " + info.Album,
                "Year: " + info.Year,
                "Genre: " + info.Genre,
                "Track: " + info.Track,
                "Comment: " + info.Comment,
                info.Kbps + " kbps, " + info.Frequency + ", " + info.Bytes + ", " + info.Channel,
                info.RadioChannelInfo);
        }
    }
}
