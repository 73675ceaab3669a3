/*
 * Base for message handlers: the constructor subscribes Process to the core's messages, and
 * Completed or Failed unsubscribe it. Interrupt only calls Failed, so overrides of Failed also run
 * on interruption.
 */
namespace ExperienceManager
{
    public abstract class Processor
    {
        private ProcessCore core;

        public Processor(ProcessCore core)
        {
            this.core = core;
            core.OnNewMessage += Process;
        }

        protected abstract void Process(Message message);

        protected virtual void Completed()
        {
            core.OnNewMessage -= Process;
        }

        protected virtual void Failed()
        {
            core.OnNewMessage -= Process;
        }

        public void Interrupt()
        {
            Failed();
        }
    }
}
