using Renlavex.UI;
using UnityEngine.UI;

namespace Renlavex.Actions
{
    /// <summary>
    /// Sets the text of the narration; ShowNarration puts it on screen.
    /// </summary>
    [System.Serializable]
    public class SetNarration : Action
    {
        public override string Name
        {
            get { return "SetNarration"; }
        }
        public override int ArgumentCount
        {
            get { return 1; }
        }
        public SetNarration(params string[] arguments) : base(arguments)
        {
        }
        protected override void OnStart()
        {
            // Passing true also finds the text while the narration is hidden.
            UIManager.narration.GetComponentInChildren<Text>(true).text = Arguments[0];
            Succeed();
        }
    }
}
