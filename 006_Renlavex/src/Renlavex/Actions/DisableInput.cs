/*
 * Switches off the shared Controls.Input flag and succeeds at once, taking no arguments; unlike
 * EnableInput, it leaves visibility as it is.
 */
using UnityEngine;
using Renlavex.Controls;
using Renlavex.Entities;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class DisableInput : Action
    {
        public override string Name
        {
            get { return "DisableInput"; }
        }
        public override int ArgumentCount
        {
            get { return 0; }
        }
        protected override void OnStart()
        {
            Controls.Input.isEnabled = false;
            Succeed();
        }

        public DisableInput() : base() {}
    }
}
