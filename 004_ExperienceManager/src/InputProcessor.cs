/*
 * Forwards the full line of each InputMessage to OnInput subscribers and ignores other messages;
 * its empty Completed override keeps it subscribed for the whole run.
 */
namespace ExperienceManager
{
    class InputProcessor : Processor
    {
        public delegate void Received(string action);
        public event Received OnInput;
        public InputProcessor(ProcessCore core) : base(core) { }

        protected override void Process(Message message)
        {
            if (message is InputMessage)
            {
                OnInput?.Invoke(message.action);
            }
        }

        protected override void Completed() {/*never gets completed*/ }
    }
}
