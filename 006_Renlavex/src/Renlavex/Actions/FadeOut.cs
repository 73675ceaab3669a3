using Renlavex.UI;
using UnityEngine;

namespace Renlavex.Actions
{
    /// <summary>
    /// Fades the picture out: the fade screen is shown, and the action succeeds once the fade time
    /// has passed.
    /// </summary>
    public class FadeOut : Action
    {
        private float endTime;

        public override string Name => "FadeOut";
        public override int ArgumentCount => 0;

        public FadeOut() : base() { }

        protected override void OnStart()
        {
            if (UIManager.fadeScreen) UIManager.fadeScreen.SetActive(true);
            endTime = Time.time + FadeIn.DURATION;
        }

        protected override void OnUpdate()
        {
            if (Time.time >= endTime) Succeed();
        }
    }
}
