/*
 * Base for console messages; action holds the entire received line, prefix included.
 */
namespace ExperienceManager
{
    public abstract class Message
    {
        public string action { get; protected set; }
        public Message(string msg) { action = msg; }
    }
}
