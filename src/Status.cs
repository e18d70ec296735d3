namespace Player
{
    /// <summary>
    /// Playback state kept across streams: the player applies Volume and Balance again to each new
    /// stream.
    /// </summary>
    public static class Status
    {
        public enum StatusEnum
        {
            Stopped,
            Playing,
            Paused
        }

        /// <summary>
        /// 0 to 100.
        /// </summary>
        public static int Volume { get; set; } = 100;

        /// <summary>
        /// -10 (left) to 10 (right).
        /// </summary>
        public static int Balance { get; set; }

        public static long CurrentPositionInBytes { get; set; }

        public static StatusEnum PlaybackStatus { get; set; }
    }
}
