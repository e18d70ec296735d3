using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Player.Config;
using Xunit;

// The player keeps its state in process-wide singletons, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Player.Tests
{
    /// <summary>
    /// WAV files, an HTTP server on 127.0.0.1 and the window's message loop for the tests.
    /// </summary>
    internal static class TestMedia
    {
        internal static readonly string Folder = Path.Combine(Path.GetTempPath(), "player-tests");

        /// <summary>
        /// Places the shipped FileExtensions.xml in Paths.UserFolder, which lies in the tests' own
        /// folder rather than in the user's settings.
        /// </summary>
        internal static void UseShippedFileExtensions()
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Folder);
            Directory.CreateDirectory(Paths.UserFolder);
            File.Copy(Path.Combine(Paths.ApplicationPath, "FileExtensions.xml"), Paths.UserFolder + "FileExtensions.xml", true);
        }

        internal static string Write(string name, byte[] content)
        {
            string path = Path.Combine(Folder, name);
            File.WriteAllBytes(path, content);
            return path;
        }

        /// <summary>
        /// A 16 bit stereo 44.1 kHz WAV of a tone, with LIST/INFO tags given as id, text pairs.
        /// </summary>
        internal static byte[] Wav(double seconds, params string[] info)
        {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write(Encoding.ASCII.GetBytes("RIFF"));
            writer.Write(-1);
            writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
            writer.Write(16);
            writer.Write((short)1);
            writer.Write((short)2);
            writer.Write(44100);
            writer.Write(44100 * 4);
            writer.Write((short)4);
            writer.Write((short)16);
            if (info.Length > 0)
            {
                MemoryStream list = new MemoryStream();
                BinaryWriter listWriter = new BinaryWriter(list);
                listWriter.Write(Encoding.ASCII.GetBytes("INFO"));
                for (int i = 0; i < info.Length; i += 2)
                {
                    byte[] text = Encoding.UTF8.GetBytes(info[i + 1] + "\0");
                    Array.Resize(ref text, text.Length + (text.Length & 1));
                    listWriter.Write(Encoding.ASCII.GetBytes(info[i]));
                    listWriter.Write(text.Length);
                    listWriter.Write(text);
                }

                writer.Write(Encoding.ASCII.GetBytes("LIST"));
                writer.Write((int)list.Length);
                writer.Write(list.ToArray());
            }

            int samples = (int)(seconds * 44100);
            writer.Write(Encoding.ASCII.GetBytes("data"));
            writer.Write(samples * 4);
            for (int i = 0; i < samples * 2; i++)
            {
                writer.Write((short)(8000 * Math.Sin(i / 40.0)));
            }

            return stream.ToArray();
        }

        /// <summary>
        /// Serves one request on 127.0.0.1: it sends the response and, once the gate is set, the
        /// rest. Answers the server's address.
        /// </summary>
        internal static string Serve(byte[] response, WaitHandle gate = null, byte[] rest = null)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            new Thread(() =>
            {
                using (TcpClient client = listener.AcceptTcpClient())
                {
                    NetworkStream stream = client.GetStream();
                    StreamReader request = new StreamReader(stream);
                    while (!string.IsNullOrEmpty(request.ReadLine()))
                    {
                    }

                    stream.Write(response, 0, response.Length);
                    if (gate != null && gate.WaitOne(10000))
                    {
                        stream.Write(rest, 0, rest.Length);
                    }
                }

                listener.Stop();
            }) { IsBackground = true }.Start();
            return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/";
        }

        /// <summary>
        /// Runs the window's message loop until the condition holds or five seconds pass.
        /// </summary>
        internal static bool Pump(Func<bool> condition)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition() && watch.ElapsedMilliseconds < 5000)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }

            return condition();
        }

        /// <summary>
        /// An ICY metadata block: its length in 16 byte units, then the text padded with zeros.
        /// </summary>
        internal static byte[] Meta(string text)
        {
            byte[] block = new byte[1 + ((Encoding.UTF8.GetByteCount(text) + 15) / 16 * 16)];
            block[0] = (byte)((block.Length - 1) / 16);
            Encoding.UTF8.GetBytes(text, 0, text.Length, block, 1);
            return block;
        }

        /// <summary>
        /// Drops the handlers of earlier windows: the program has one window, the tests many.
        /// </summary>
        internal static void ResetEvents()
        {
            typeof(Events).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>
        /// Runs a test on a new main window, shown as the program shows it, and closes it after.
        /// </summary>
        internal static void WithMainForm(Action<MainForm> test)
        {
            ResetEvents();
            MainForm form = new MainForm(string.Empty);
            form.Show();
            try
            {
                test(form);
            }
            finally
            {
                form.Close();
            }
        }

        internal static void Play(MainForm form, string item)
        {
            form.itemBox.Text = item;
            form.playButton.PerformClick();
        }
    }
}
