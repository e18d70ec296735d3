/*
 * Scales the current stream's samples by a gain factor through a BASS DSP callback, and renders
 * spectrum images of that stream with the Bass.Net Visuals helper. The constructor binds the DSP
 * delegate. Start must run once AudioCommon.Instance.Stream exists, because it takes byte counts
 * from that stream and attaches the delegate to it. DrawSpectrum reads the drawing properties and
 * a static style shared by every instance, and passes them with the stream handle to one of eight
 * renderers.
 */
using System;
using System.Drawing;
using Un4seen.Bass;
using Un4seen.BassWasapi;
using Un4seen.Bass.Misc;
using System.Runtime.InteropServices;

namespace Player.Audio.Filters
{
    public class GraphicEqualizer
    {
        private Visuals vis = new Visuals();

        /// <summary>
        /// Held in a field so the delegate stays reachable for as long as this object lives; BASS
        /// calls it from native code, and a delegate passed only inline to BASS_ChannelSetDSP could
        /// be garbage-collected while still registered.
        /// </summary>
        private DSPPROC myDSPProc;

        /// <summary>
        /// Byte length of 30 ms of the stream, set in Start; for 44,100 Hz stereo 16-bit audio that
        /// is 1323 frames of 4 bytes, 5292 bytes.
        /// </summary>
        private int mslength;
        /// <summary>
        /// Read only in Start, where it is divided by 1000 to get seconds; at its default of 0 the
        /// byte count is 0.
        /// </summary>
        private int deviceLatencyMS;
        private int deviceLatencyBytes;
        /// <summary>
        /// Scratch array for the copying gain path; it is reallocated only when a block holds more
        /// samples than it can take, so steady block sizes reuse it.
        /// </summary>
        private float[] data;
        /// <summary>
        /// Multiplier for every sample; at exactly 1.0 both gain callbacks return at once and leave
        /// the buffer as it is.
        /// </summary>
        private float gainAmplification = 1.0f;

        internal GraphicEqualizer()
        {
            BassNet.Registration("registration@mail.example", "YOUR_REGISTRATION_KEY");
            Enabled = true;
            myDSPProc = new DSPPROC(MyDSPGainUnsafe);
        }       

        #region Fields
        /// <summary>
        /// Static, so a change through VisualisationStyle affects every instance; the default 3
        /// selects the dot renderer in DrawSpectrum.
        /// </summary>
        private static int visualisationStyle = 3;
       
        private Color color1, color2, backColor;
        private Boolean linear;
        private Boolean fullSpectrum;
        private Boolean highQuality;
        private Color color3;
        private int lineWidth, dotWidth, beanWidth, ellipseWidth, waveWidth, distance, peakWidth, peakDelay;

        public int drawAreaWidth { get; set; }
        public int drawAreaHeight { get; set; }

        #region Props
        public Color Color1
        {
            get { return this.color1; }
            set { this.color1 = value; }
        }
        public Color Color2
        {
            get { return this.color2; }
            set { this.color2 = value; }
        }
        public Color BackColor
        {
            get { return this.backColor; }
            set { this.backColor = value; }
        }
        public Boolean Linear
        {
            get { return this.linear; }
            set { this.linear = value; }
        }
        public Boolean FullSpectrum
        {
            get { return this.fullSpectrum; }
            set { this.fullSpectrum = value; }
        }
        public Boolean HighQuality
        {
            get { return this.highQuality; }
            set { this.highQuality = value; }
        }
        public Color Color3
        {
            get { return this.color3; }
            set { this.color3 = value; }
        }
        public Int32 LineWidth
        {
            get { return this.lineWidth; }
            set { this.lineWidth = value; }
        }
        public Int32 DotWidth
        {
            get { return this.dotWidth; }
            set { this.dotWidth = value; }
        }
        public Int32 BeanWidth
        {
            get { return this.beanWidth; }
            set { this.beanWidth = value; }
        }
        public Int32 EllipseWidth
        {
            get { return this.ellipseWidth; }
            set { this.ellipseWidth = value; }
        }
        public Int32 WaveWidth
        {
            get { return this.waveWidth; }
            set { this.waveWidth = value; }
        }
        public Int32 Distance
        {
            get { return this.distance; }
            set { this.distance = value; }
        }
        public Int32 PeakWidth
        {
            get { return this.peakWidth; }
            set { this.peakWidth = value; }
        }
        public Int32 PeakDelay
        {
            get { return this.peakDelay; }
            set { this.peakDelay = value; }
        }

        internal static int VisualisationStyle
        {
            get { return visualisationStyle; }
            set { visualisationStyle = value; }
        }

        /// <summary>
        /// When false, DrawSpectrum returns null without calling any renderer.
        /// </summary>
        internal bool Enabled { get; set; }

        #endregion

        #endregion

        public void Start()
        {
            try
            {
                // BASS converts seconds to bytes from the stream's own sample rate, channel count
                // and sample size, so the values differ between streams; the long result is
                // narrowed to int.
                mslength = (int)Bass.BASS_ChannelSeconds2Bytes(AudioCommon.Instance.Stream, 0.03);
                deviceLatencyBytes = (int)Bass.BASS_ChannelSeconds2Bytes(AudioCommon.Instance.Stream,
                    deviceLatencyMS / 1000.0);
                // The final 2 is the DSP priority; BASS calls a channel's DSP functions from
                // highest priority to lowest.
                Bass.BASS_ChannelSetDSP(AudioCommon.Instance.Stream, myDSPProc, IntPtr.Zero, 2);
            }
            catch
            {
                // Rethrows with the original stack, so errors from the BASS calls reach the caller
                // unchanged.
                throw;
            }
        }


        public void Stop()
        {
        }
        
        /// <summary>
        /// Copying gain path: moves length/4 floats into the managed array, scales them and copies
        /// them back; a 4096-byte block gives 1024 samples, and any 1 to 3 trailing bytes are left
        /// alone.
        /// </summary>
        private void MyDSPGain(Int32 handle, Int32 channel, IntPtr buffer, Int32 length, Int32 user)
        {
            try
            {
                if (gainAmplification == 1f || length == 0 || buffer == IntPtr.Zero)
                {
                    return;
                }
                int count = length / 4;
                if (data == null || data.Length < count)
                {
                    data = new float[count];
                }
                Marshal.Copy(buffer, data, 0, count);
                for (int i = 0; i < count; i++)
                {
                    data[i] *= gainAmplification;
                }
                Marshal.Copy(data, 0, buffer, count);
            }
            catch { }
        }        

        /// <summary>
        /// In-place gain path bound in the constructor: reads the BASS buffer as 32-bit floats and
        /// scales them through a pointer without copying; the empty catch stops any exception from
        /// leaving the callback into native code.
        /// </summary>
        [System.Security.SecurityCritical]
        private unsafe void MyDSPGainUnsafe(Int32 handle, Int32 channel, IntPtr buffer, Int32 length, IntPtr user)
        {
             try
             {
                 if (gainAmplification == 1f || length == 0 || buffer == IntPtr.Zero)
                 {
                     return;
                 }
                 int count = length / 4;
                 float* PTR = (float*)(void*)buffer;
                 for (int i = 0; i < count; i++)
                 {
                     PTR[i] *= gainAmplification;
                 }
             }
             catch { }
        }

        #region Draws

        /// <summary>
        /// Returns a new image of the current stream's spectrum sized by drawAreaWidth and
        /// drawAreaHeight, or null when drawing is disabled or the style has no renderer, so
        /// callers must handle null.
        /// </summary>
        public Image DrawSpectrum()
        {            
            if (Enabled == false)
            {
                return null;
            } 

            // Styles 0 to 7 select the plain, line, ellipse, dot, line-with-peaks, wave, bean and
            // text renderers; Distance is passed only to styles 1 to 4.
            switch (visualisationStyle)
            {
                case 0:
                    return vis.CreateSpectrum(AudioCommon.Instance.Stream,
                        drawAreaWidth, drawAreaHeight, Color1, Color2,
                        BackColor, Linear, FullSpectrum, HighQuality);
                case 1:
                    return vis.CreateSpectrumLine(AudioCommon.Instance.Stream,
                        drawAreaWidth, drawAreaHeight, Color1, Color2,
                        BackColor, LineWidth, Distance,
                        Linear, FullSpectrum, HighQuality);
                case 2:
                    return vis.CreateSpectrumEllipse(AudioCommon.Instance.Stream,
                        drawAreaWidth, drawAreaHeight, Color1, Color2,
                        BackColor, EllipseWidth, Distance,
                        Linear, FullSpectrum, HighQuality);
                case 3:
                    return vis.CreateSpectrumDot(AudioCommon.Instance.Stream,
                        drawAreaWidth, drawAreaHeight, Color1, Color2,
                        BackColor, DotWidth, Distance,
                        Linear, FullSpectrum, HighQuality);
                case 4:
                    // The only style that uses Color3, PeakWidth and PeakDelay.
                    return vis.CreateSpectrumLinePeak(AudioCommon.Instance.Stream,
                        drawAreaWidth, drawAreaHeight, Color1, Color2, Color3,
                        BackColor, LineWidth, PeakWidth, Distance, PeakDelay,
                        Linear, FullSpectrum, HighQuality);
                case 5:
                    return vis.CreateSpectrumWave(AudioCommon.Instance.Stream,
                        drawAreaWidth, drawAreaHeight, Color1, Color2,
                        BackColor, WaveWidth, Linear, FullSpectrum, HighQuality);
                case 6:
                    return vis.CreateSpectrumBean(AudioCommon.Instance.Stream,
                        drawAreaWidth, drawAreaHeight, Color1, Color2,
                        BackColor, BeanWidth, Linear, FullSpectrum, HighQuality);
                case 7:
                    // Draws with the file name taken from CurrentStreamInfo at the moment of the
                    // call.
                    return vis.CreateSpectrumText(AudioCommon.Instance.Stream,
                        drawAreaWidth, drawAreaHeight, Color1, Color2,
                        BackColor, CurrentStreamInfo.Instance.FileName, Linear, FullSpectrum, HighQuality);  
                // Style 8 and any value outside 0 to 8 give null, the same result as a disabled
                // equalizer.
                case 8:
                    return null;
                default:
                    return null;
            }
        }

        
        #endregion
    }
}
