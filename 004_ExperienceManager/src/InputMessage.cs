/*
 * Message subclass for console lines whose first word is input.
 */
namespace ExperienceManager
{
    class InputMessage : Message
    {
        public InputMessage(string msg) : base(msg){ }
    }
}
