/*
 * Abstract base for actions that hand their argument strings straight to Action; its OnUpdate only
 * calls the base.
 */
namespace Renlavex.Actions
{
    public abstract class Subaction : Action
    {
        public Subaction(params string[] arguments)
            : base(arguments)
        {
        }

        protected override void OnUpdate()
        {
            base.OnUpdate();
        }
    }
}
