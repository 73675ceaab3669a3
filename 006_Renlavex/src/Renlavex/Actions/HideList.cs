/*
 * An argument-free action that does its whole work on start: it hides the list through UIManager.
 */
using Renlavex.UI;

namespace Renlavex.Actions
{
    /// <summary>
    /// Hides the on-screen list shown by ShowList.
    /// </summary>
    [System.Serializable]
    public class HideList : Action
    {
        public override string Name
        {
            get { return "HideList"; }
        }
        public override int ArgumentCount
        {
            get { return 0; }
        }
        protected override void OnStart()
        {
            UIManager.list.Hide();
            // Succeeding inside OnStart lets ActionManager answer it as succeeded right after
            // started, in the same frame.
            Succeed();
        }

        public HideList() : base() {}
    }
}
