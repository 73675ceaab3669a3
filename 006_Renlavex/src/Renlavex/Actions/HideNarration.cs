using Renlavex.UI;

namespace Renlavex.Actions
{
    /// <summary>
    /// Hides the narration, undoing ShowNarration.
    /// </summary>
    [System.Serializable]
    public class HideNarration : Action
    {
        public override string Name
        {
            get { return "HideNarration"; }
        }
        public override int ArgumentCount
        {
            get { return 0; }
        }
        protected override void OnStart()
        {
            UIManager.narration.SetActive(false);
            Succeed();
        }

        /// <summary>
        /// Stopping reverses the action by showing the narration again.
        /// </summary>
        protected override void OnStop()
        {
            UIManager.narration.SetActive(true);
        }

        public HideNarration() : base() {}
    }
}
