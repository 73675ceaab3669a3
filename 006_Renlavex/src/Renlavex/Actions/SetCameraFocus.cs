/*
 * Points the camera at a named object found with GameObject.Find, assigning whatever its Entity()
 * lookup returns. It fails only when no object has that name.
 */
using UnityEngine;
using Renlavex.Entities;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class SetCameraFocus : Action
    {
        private string name;
        public override string Name
        {
            get { return "SetCameraFocus"; }
        }
        public override int ArgumentCount
        {
            get { return 1; }
        }
        public SetCameraFocus(params string[] arguments) : base(arguments)
        {
            name = arguments[0];
        }
        protected override void OnStart()
        {
            var target = GameObject.Find(name);

            if (target != null)
            {
                Controls.Camera.Target = target.Entity();
                Succeed();
                return;
            }
            Fail();
        }
    }
}
