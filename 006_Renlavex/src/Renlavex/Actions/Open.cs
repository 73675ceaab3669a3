/*
 * Opens a named piece of furniture, finishes when the opening animation ends, and closes it again
 * if the step is stopped.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions
{
    public class Open : Subaction
    {
		public override string Name { get { return "Open"; } }
		public override int ArgumentCount { get { return 1; } }

		public Open(params string[] arguments) : base(arguments) { }

        protected override void OnStart()
        {
            var obj = GameObject.Find(Arguments[0]);
            if (obj)
            {
                Furniture furniture = obj.GetComponent<Furniture>();
                if (furniture && furniture.HasAnimation)
                {
                    // Succeed runs through the callback, so the step stays running while the door
                    // opens.
                    furniture.Open((() => Succeed()));
                }
                else
                {
                    // Furniture without an animation, or no Furniture at all, counts as already
                    // open.
                    Succeed();
                }
            }
            else
            {
                Fail();
            }
        }

		protected override void OnStop()
		{
            // The object is looked up again by name because OnStart keeps no reference to it.
            var obj = GameObject.Find(Arguments[0]);
            if (obj)
            {
                Furniture furniture = obj.GetComponent<Furniture>();
                // Closing on stop has no callback and only applies to animated furniture.
                if (furniture && furniture.HasAnimation)
                    furniture.Close(null);
            }
        }
	}
}
