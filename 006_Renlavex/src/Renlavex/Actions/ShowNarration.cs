using Renlavex.UI;

namespace Renlavex.Actions
{
    /// <summary>
    /// Shows the narration set by SetNarration.
    /// </summary>
    [System.Serializable]
    public class ShowNarration : Action
    {
        public override string Name
        {
            get { return "ShowNarration"; }
        }
        public override int ArgumentCount
        {
            get { return 0; }
        }
        protected override void OnStart()
        {
            UIManager.narration.SetActive(true);
            Succeed();
        }

        /// <summary>
        /// Stopping reverses the action by hiding the narration again.
        /// </summary>
        protected override void OnStop()
        {
            UIManager.narration.SetActive(false);
        }

        public ShowNarration() : base() {}
    }
}
