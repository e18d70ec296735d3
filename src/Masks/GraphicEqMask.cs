/*
 * Draws an equalizer spectrum into a docked picture box while local or internet audio plays. Play
 * and Stop events from the Events singleton start and stop both the GraphicEqualizer and a
 * BASSTimer. On each tick the image is replaced by a fresh DrawSpectrum result if the BASS stream
 * is playing, or cleared if not. Load and Resize copy the picture box size into the
 * visualisation's draw area so drawings match the control.
 */
using System;
using System.Drawing;
using Un4seen.Bass;
using Player.Audio;
using Player.Audio.Filters;
using Player;

namespace Player.Masks
{
    public partial class GraphicEqMask : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Tick interval in milliseconds for the BASSTimer; 50 ms gives about 20 redraws per
        /// second.
        /// </summary>
        int updateInterval = 50;

        private GraphicEqualizer visualisation;
        private BASSTimer updateTimer = null;

        public GraphicEqMask()
        {
            InitializeComponent();
            this.SetStyle(System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, false);
            visualisation = new GraphicEqualizer();
            this.Load += new EventHandler(GraphicEqMask_Load);
            this.Resize += new EventHandler(GraphicEqMask_Resize);
            Player.Events.Instance.Play += new EventHandler(OnPlay);
            Player.Events.Instance.Stop += new EventHandler(OnStop);
            // Created stopped; only OnPlay starts it, and OnStop or a non-audio play stops it.
            updateTimer = new BASSTimer(updateInterval);
            updateTimer.Tick += new EventHandler(TimerUpdate_Tick);
        }

        private void GraphicEqMask_Resize(object sender, EventArgs e)
        {
            visualisation.drawAreaWidth = GraphicEqImage.Width;
            visualisation.drawAreaHeight = GraphicEqImage.Height;
        }

        private void GraphicEqMask_Load(object sender, EventArgs e)
        {
            visualisation.drawAreaWidth = GraphicEqImage.Width;
            visualisation.drawAreaHeight = GraphicEqImage.Height;
        }

        /// <summary>
        /// The setter swaps the instance without copying the draw size, so a new visualisation gets
        /// its size only on the next Resize.
        /// </summary>
        public GraphicEqualizer Visualisation
        {
            get { return visualisation; }
            set { visualisation = value; }
        }

        private void TimerUpdate_Tick(object sender, EventArgs e)
        {
            try
            {
                // Checked on every tick, so a paused or ended stream clears the image even without
                // a Stop event.
                if (Bass.BASS_ChannelIsActive(AudioCommon.Instance.Stream) == BASSActive.BASS_ACTIVE_PLAYING)
                {
                    // The previous image is disposed before each new one is assigned, so only the
                    // latest drawing stays held by the picture box.
                    if (GraphicEqImage.Image != null)
                    {
                        GraphicEqImage.Image.Dispose();
                    }
                    GraphicEqImage.Image = Visualisation.DrawSpectrum();
                }
                else
                {
                    if (GraphicEqImage.Image != null)
                    {
                        GraphicEqImage.Image.Dispose();
                    }
                    GraphicEqImage.Image = null;
                }
            }
            catch
            {
            }
        }

        private void OnPlay(object sender, EventArgs e)
        {
            try
            {
                // Only the LocalAudio and InternetAudioStream types drive the spectrum. Any other
                // type stops the timer and leaves the visualisation unstarted.
                if (CurrentStreamInfo.Instance.CurrentFile != Helper.FileTypeEnum.LocalAudio && CurrentStreamInfo.Instance.CurrentFile != Helper.FileTypeEnum.InternetAudioStream)
                {
                    if (updateTimer != null)
                    {
                        updateTimer.Stop();
                    }
                    return;
                }
                visualisation.Start();
                updateTimer.Start();
            }
            catch
            {
                throw;
            }
        }

        private void OnStop(object sender, EventArgs e)
        {
            try
            {
                if (updateTimer != null)
                {
                    updateTimer.Stop();
                }
                // Clearing the image on stop keeps the last spectrum frame from staying on screen.
                if (GraphicEqImage.Image != null)
                {
                    GraphicEqImage.Image.Dispose();
                    GraphicEqImage.Image = null;
                }
                visualisation.Stop();
            }
            catch
            {
                throw;
            }
        }
    }
}
