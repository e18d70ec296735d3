/*
 * Keeps one shared set of handler slots for player and open-panel notifications; Instance creates
 * the object lazily under a lock, so concurrent first calls still get the same instance.
 */
using System;

namespace Player
{
    public class Events
    {
        private static readonly object Padlock = new Object();
        private static Events instance = null;

        private Events()
        {
        }

        public static Events Instance
        {
            get
            {
                lock (Padlock)
                {
                    if (instance == null)
                    {
                        instance = new Events();
                    }
                    return instance;
                }
            }
        }      

        #region OpenPanel        
        /// <summary>
        /// Plain delegate properties rather than events, so any code may replace a handler or
        /// invoke it; an unset slot is null and must be checked before calling.
        /// </summary>
        public EventHandler Open { get; set; }
        public EventHandler BeforeOpen { get; set; }
        #endregion

        #region Seekbar/ PlayerControls
    
        public EventHandler Play { get; set; }
        public EventHandler Pause { get; set; }
        public EventHandler Stop { get; set; }
        public EventHandler Resume { get; set; }
        public EventHandler Seeking { get; set; }
        public EventHandler VolumeChanged { get; set; }
        public EventHandler Dispose { get; set; }
        public EventHandler PlaybackEnded { get; set; }
        public EventHandler RadioSongChanged { get; set; }      

        #endregion
    }
}
