/*
 * Holds the handle of the current BASS stream in one lazily created shared instance. The audio
 * player writes the handle and the equalizer reads it, so both act on the same channel.
 */
namespace Player.Audio
{
    internal class AudioCommon
    {
        #region Fields

        private static readonly object Padlock = new object();

        private static AudioCommon instance = null;

        private int intCurrentStream;

        #endregion

        #region Constructors and Destructors

        private AudioCommon()
        {
            // Empty constructor
        }

        #endregion

        #region Properties

        internal static AudioCommon Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (Padlock)
                    {
                        // The null check is repeated inside the lock because another thread may
                        // have created the instance while this one waited.
                        if (instance == null)
                        {
                            instance = new AudioCommon();
                        }
                    }
                }

                return instance;
            }
        }

        internal int Stream
        {
            get
            {
                return this.intCurrentStream;
            }

            set
            {
                this.intCurrentStream = value;
            }
        }

        #endregion
    }
}
