using Renlavex.UI;
using UnityEngine;

namespace Renlavex.Actions
{
    /// <summary>
    /// Fades the picture in: the fade screen is hidden once the fade time has passed.
    /// </summary>
    public class FadeIn : Action
    {
        public const float DURATION = 1f;
        private float endTime;

        public override string Name => "FadeIn";
        public override int ArgumentCount => 0;

        public FadeIn() : base() { }

        protected override void OnStart()
        {
            endTime = Time.time + DURATION;
        }

        protected override void OnUpdate()
        {
            if (Time.time < endTime) return;
            if (UIManager.fadeScreen) UIManager.fadeScreen.SetActive(false);
            Succeed();
        }
    }
}
