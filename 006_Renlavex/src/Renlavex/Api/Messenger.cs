/*
 * Passes each uploaded message and its send and log flags to Listen subscribers, doing nothing if
 * none are attached.
 */
using Renlavex.Actions;

namespace Renlavex.Api
{
    public static class Messenger
    {
        public static event Send Listen;

        public static void Upload(string message, bool send = true, bool log = false)
        {
            if (Listen != null)
                Listen(message, send, log);
        }
    }
}
