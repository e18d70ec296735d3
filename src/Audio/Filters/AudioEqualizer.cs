/*
 * Keeps a ten-band parametric equalizer plus chorus and echo effects on the current BASS stream.
 * The constructor subscribes to Play. Each Play of local or internet audio adds fresh equalizer
 * effects to AudioCommon.Instance.Stream, sets their centre frequencies, and then applies the
 * stored gains and the chorus and echo mixes. The setters store their value first, so settings
 * carry over to later streams even when no effect handle exists yet.
 */
namespace Player.Audio.Filters
{
    using System;

    using Un4seen.Bass;
    using Un4seen.Bass.AddOn.Fx;

    internal class AudioEqualizer
    {
        #region Fields

        /// <summary>
        /// Effect handles for the ten bands. They are replaced on every Play and stay 0 before the
        /// first one.
        /// </summary>
        private int[] fxEQ = new int[10];

        /// <summary>
        /// Gains as the caller gave them, before the sign flip, so SynchronizeAllValues can apply
        /// them again.
        /// </summary>
        private int[] eqValues = new int[10];

        private int fxChorusHandle;

        private int fxEchoHandle;

        /// <summary>
        /// SetUpFX overwrites fWetDryMix with the stored value, which is 0 until SetChorus or
        /// SetEcho is called. So only the other preset fields here take effect.
        /// </summary>
        private BASS_DX8_CHORUS chorus = new BASS_DX8_CHORUS(0, 25, 90, 5, 1, 0, BASSFXPhase.BASS_FX_PHASE_NEG_90);

        private BASS_DX8_ECHO echo = new BASS_DX8_ECHO(90, 50, 500, 500, false);

        private float chorusValue;

        private float echoValue;

        #endregion

        #region Constructors and Destructors

        internal AudioEqualizer()
        {
            Events.Instance.Play += new EventHandler(this.OnPlay);

            this.EnableEqualizer = true;
        }

        #endregion

        #region Properties

        public bool EnableEqualizer { get; set; }

        #endregion

        #region Methods

        internal void SynchronizeAllValues()
        {
            int band = 0;

            foreach (int gain in this.eqValues)
            {
                this.SetEqualizer(band, gain);
                band++;
            }
        }

        internal void SetEqualizer(int band, int gain)
        {
            try
            {
                // The sign is flipped and the value divided by ten. For example, a gain of 30 sets
                // the band to -3.0 dB.
                int g = gain * -1;

                BASS_DX8_PARAMEQ p = new BASS_DX8_PARAMEQ();

                // Before the first Play the handle is 0, the read fails and the band is left
                // alone, but the value is still stored for later.
                if (Bass.BASS_FXGetParameters(this.fxEQ[band], p))
                {
                    p.fGain = g / 10f;
                    Bass.BASS_FXSetParameters(this.fxEQ[band], p);
                }

                // A band outside 0 to 9 throws, the empty catch absorbs it, and nothing is stored.
                this.eqValues[band] = gain;
            }
            catch
            {
            }
        }

        internal void SetChorus(int value)
        {
            this.chorusValue = value;
            this.chorus.fWetDryMix = value;

            // Before the first Play this targets handle 0. The stored mix is applied once SetUpFX
            // runs.
            Bass.BASS_FXSetParameters(this.fxChorusHandle, this.chorus);
        }

        internal void SetEcho(int value)
        {
            this.echoValue = value;
            this.echo.fWetDryMix = value;

            Bass.BASS_FXSetParameters(this.fxEchoHandle, this.echo);
        }

        private void OnPlay(object sender, EventArgs e)
        {
            if (CurrentStreamInfo.Instance.CurrentFile != Helper.FileTypeEnum.LocalAudio && CurrentStreamInfo.Instance.CurrentFile != Helper.FileTypeEnum.InternetAudioStream)
            {
                return;
            }

            BASS_DX8_PARAMEQ p = new BASS_DX8_PARAMEQ();

            for (int i = 0; i < this.fxEQ.Length; i++)
            {
                // A new set of ten effects is created on each Play, all at priority 0.
                this.fxEQ[i] = Bass.BASS_ChannelSetFX(AudioCommon.Instance.Stream, BASSFXType.BASS_FX_DX8_PARAMEQ, 0);
            }

            // Every band shares this bandwidth of 18 semitones. Only the centre frequency changes
            // below.
            p.fBandwidth = 18;
            p.fCenter = 80;
            Bass.BASS_FXSetParameters(this.fxEQ[0], p);

            p.fCenter = 180;
            Bass.BASS_FXSetParameters(this.fxEQ[1], p);

            p.fCenter = 310;
            Bass.BASS_FXSetParameters(this.fxEQ[2], p);

            p.fCenter = 600;
            Bass.BASS_FXSetParameters(this.fxEQ[3], p);

            p.fCenter = 1000;
            Bass.BASS_FXSetParameters(this.fxEQ[4], p);

            p.fCenter = 3000;
            Bass.BASS_FXSetParameters(this.fxEQ[5], p);

            p.fCenter = 6000;
            Bass.BASS_FXSetParameters(this.fxEQ[6], p);

            p.fCenter = 10000;
            Bass.BASS_FXSetParameters(this.fxEQ[7], p);

            p.fCenter = 12000;
            Bass.BASS_FXSetParameters(this.fxEQ[8], p);

            // A centre may be at most a third of the sample rate, so 14 kHz suits 44.1 kHz streams.
            p.fCenter = 14000;
            Bass.BASS_FXSetParameters(this.fxEQ[9], p);

            // Must follow handle creation, because SetEqualizer reads each band's parameters
            // through these new handles.
            this.SynchronizeAllValues();
            this.SetUpFX();
        }

        private void SetUpFX()
        {
            try
            {
                // Chorus and echo use priorities 1 and 2, above the equalizer bands' 0.
                this.fxChorusHandle = Bass.BASS_ChannelSetFX(AudioCommon.Instance.Stream, BASSFXType.BASS_FX_DX8_CHORUS, 1);

                this.chorus.fWetDryMix = this.chorusValue;
                Bass.BASS_FXSetParameters(this.fxChorusHandle, this.chorus);

                this.fxEchoHandle = Bass.BASS_ChannelSetFX(AudioCommon.Instance.Stream, BASSFXType.BASS_FX_DX8_ECHO, 2);

                this.echo.fWetDryMix = this.echoValue;
                Bass.BASS_FXSetParameters(this.fxEchoHandle, this.echo);
            }
            catch
            {
                throw;
            }
        }

        #endregion
    }
}
