// Stand-in for BASS's spectrum renderer (Un4seen.Bass.Misc): every style draws the same plain picture, a
// bitmap in the back colour with bars in the first colour, their heights from the channel's samples.
namespace Un4seen.Bass.Misc
{
    using System.Drawing;

    public class Visuals
    {
        public Bitmap CreateSpectrum(int channel, int width, int height, Color color1, Color color2, Color background, bool linear, bool fullSpectrum, bool highQuality)
        {
            return Draw(channel, width, height, color1, background, null);
        }

        public Bitmap CreateSpectrumLine(int channel, int width, int height, Color color1, Color color2, Color background, int lineWidth, int distance, bool linear, bool fullSpectrum, bool highQuality)
        {
            return Draw(channel, width, height, color1, background, null);
        }

        public Bitmap CreateSpectrumEllipse(int channel, int width, int height, Color color1, Color color2, Color background, int ellipseWidth, int distance, bool linear, bool fullSpectrum, bool highQuality)
        {
            return Draw(channel, width, height, color1, background, null);
        }

        public Bitmap CreateSpectrumDot(int channel, int width, int height, Color color1, Color color2, Color background, int dotWidth, int distance, bool linear, bool fullSpectrum, bool highQuality)
        {
            return Draw(channel, width, height, color1, background, null);
        }

        public Bitmap CreateSpectrumLinePeak(int channel, int width, int height, Color color1, Color color2, Color color3, Color background, int lineWidth, int peakWidth, int distance, int peakDelay, bool linear, bool fullSpectrum, bool highQuality)
        {
            return Draw(channel, width, height, color1, background, null);
        }

        public Bitmap CreateSpectrumWave(int channel, int width, int height, Color color1, Color color2, Color background, int waveWidth, bool linear, bool fullSpectrum, bool highQuality)
        {
            return Draw(channel, width, height, color1, background, null);
        }

        public Bitmap CreateSpectrumBean(int channel, int width, int height, Color color1, Color color2, Color background, int beanWidth, bool linear, bool fullSpectrum, bool highQuality)
        {
            return Draw(channel, width, height, color1, background, null);
        }

        public Bitmap CreateSpectrumText(int channel, int width, int height, Color color1, Color color2, Color background, string text, bool linear, bool fullSpectrum, bool highQuality)
        {
            return Draw(channel, width, height, color1, background, text);
        }

        /// <summary>
        /// Bar heights here are raw sample magnitudes of consecutive frames from the current
        /// position, one 3-pixel bar for every 4 pixels of width, with no FFT, and color2, the peak
        /// colour and all the style options are ignored; Bass.Net's Visuals draws a real FFT
        /// spectrum from the channel's data, shading from color1 to color2.
        /// </summary>
        private static Bitmap Draw(int handle, int width, int height, Color color, Color background, string text)
        {
            Channel channel = Bass.Get(handle);
            Bitmap bitmap = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Brush brush = new SolidBrush(color))
            {
                graphics.Clear(background);
                for (int x = 0; channel != null && x < width; x += 4)
                {
                    float bar = channel.Level(channel.Position + (x / 4 * channel.BlockAlign)) * height;
                    graphics.FillRectangle(brush, x, height - bar, 3, bar);
                }

                if (text != null)
                {
                    graphics.DrawString(text, SystemFonts.DefaultFont, brush, 0, 0);
                }
            }

            return bitmap;
        }
    }
}
