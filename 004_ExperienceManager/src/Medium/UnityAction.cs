namespace Medium
{
    /// <summary>
    /// One command for the game, without "start ", and how the next step waits for it.
    /// </summary>
    public class UnityAction
    {
        public string action { get; set; }

        /// <summary>
        /// null: the next step starts at once; false: it waits for "succeeded"; true: it goes on at
        /// "started".
        /// </summary>
        public bool? dontwait { get; set; }

        public UnityAction(string action, bool dontwait)
        {
            this.action = action;
            this.dontwait = dontwait;
        }
    }
}
