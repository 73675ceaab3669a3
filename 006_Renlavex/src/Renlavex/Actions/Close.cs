/*
 * Closes a named piece of furniture and finishes when its closing animation does.
 */
using Renlavex.Entities;
using UnityEngine;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    public class Close : Subaction
    {
		public override string Name { get { return "Close"; } }
		public override int ArgumentCount { get { return 1; } }

		public Close(params string[] args) : base(args) { }

        protected override void OnStart()
        {
            var doorObj = GameObject.Find(Arguments[0]);
            if (doorObj)
            {
                Furniture furniture = doorObj.GetComponent<Furniture>();
                if (furniture && furniture.HasAnimation)
                {
                    // Succeed is passed as the callback, so the step keeps running until Furniture
                    // reports that the animation has ended.
                    furniture.Close(Succeed);
                }
                else
                {
                    // An object without Furniture or without an animation counts as already
                    // closed.
                    Succeed();
                }
            }
            else
            {
                Fail();
            }
        }
	}
}
