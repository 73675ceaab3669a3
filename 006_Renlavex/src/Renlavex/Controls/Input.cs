using Renlavex.Api;

namespace Renlavex.Controls
{
    /// <summary>
    /// Whether the player's controls are shown and whether they are taken. Both start off; the
    /// experience manager turns them on with EnableInput.
    /// </summary>
    public static class Input
    {
        public static bool isEnabled { get; set; }
        public static bool isVisible { get; set; }

        /// <summary>
        /// Back to the start state; tells the experience manager with "input Reset".
        /// </summary>
        public static void Reset()
        {
            isEnabled = false;
            isVisible = false;
            Messenger.Upload("input Reset");
        }
    }
}
