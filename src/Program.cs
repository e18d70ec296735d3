using System;
using System.IO;
using System.Windows.Forms;
using Player.Config;

namespace Player
{
    internal static class Program
    {
        /// <summary>
        /// Starts the player. A file or URL given as the argument is opened and played once the
        /// window has loaded.
        /// </summary>
        [STAThread]
        internal static void Main(string[] args)
        {
            // Helper and FileExtensions read the user's copy, so the default that ships with the
            // program is copied there at the first start.
            if (!File.Exists(Paths.UserFolder + "FileExtensions.xml"))
            {
                Directory.CreateDirectory(Paths.UserFolder);
                File.Copy(Path.Combine(Paths.ApplicationPath, "FileExtensions.xml"), Paths.UserFolder + "FileExtensions.xml");
            }

            Helper.IsStartedFromWExplorer = args.Length > 0;
            Application.EnableVisualStyles();
            Application.Run(new MainForm(Helper.IsStartedFromWExplorer ? args[0] : string.Empty));
        }
    }
}
