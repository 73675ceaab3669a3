/*
 * Makes the shared Controls.Input both visible and enabled and succeeds at once, so it also brings
 * back input that was hidden, not only input that DisableInput switched off.
 */
using UnityEngine;
using Renlavex.Controls;
using Renlavex.Entities;

namespace Renlavex.Actions
{
    public class EnableInput : Action
    {
        public override string Name
        {
            get { return "EnableInput"; }
        }
        public override int ArgumentCount
        {
            get { return 0; }
        }

        protected override void OnStart()
        {
            Controls.Input.isVisible = true;
            Controls.Input.isEnabled = true;
            Succeed();
        }

        public EnableInput() : base() {}
    }
}
