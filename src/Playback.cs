using System;

namespace Player
{
    /// <summary>
    /// Process-wide playback choices.
    /// </summary>
    public class Playback
    {
        private static readonly object Padlock = new Object();
        private static Playback instance = null;

        private Playback()
        {
        }

        public static Playback Instance
        {
            get
            {
                lock (Padlock)
                {
                    if (instance == null)
                    {
                        instance = new Playback();
                    }
                    return instance;
                }
            }
        }

        /// <summary>
        /// True when the current item was chosen by the player, as a radio's next song is, rather
        /// than by the user.
        /// </summary>
        public bool IsAutomaticChoice { get; set; }
    }
}
