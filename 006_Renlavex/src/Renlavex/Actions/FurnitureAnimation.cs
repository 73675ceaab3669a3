/*
 * Plays the open or close animation of a named piece of furniture and finishes when the animation
 * ends. Stopping the step plays the opposite animation.
 */
using Renlavex.Entities;
using UnityEngine;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    public class FurnitureAnimation : Subaction
    {

        public enum Animation { Open, Close }
        Furniture furniture;

		public override string Name { get { return "FurnitureAnimation"; } }
		public override int ArgumentCount { get { return 1; } }

        /// <summary>
        /// The direction is stored as the second argument string, and OnStart and OnStop compare it
        /// by name.
        /// </summary>
        public FurnitureAnimation(string name, Animation animationType = Animation.Open) : base(new string[] { name, animationType.ToString() }) { }

        protected override void OnStart()
        {
            var obj = GameObject.Find(Arguments[0]);
            if (obj)
            {
                furniture = obj.GetComponent<Furniture>();
                if (furniture && furniture.HasAnimation)
                {
                    if (Arguments[1] == Animation.Open.ToString())
                    {
                        // Succeed is the completion callback, so the step runs until the animation
                        // ends.
                        furniture.Open(Succeed);
                    }
                    else
                    {
                        furniture.Close(Succeed);
                    }
                }
                else
                {
                    // An object without Furniture or without an animation succeeds at once.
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
            // Stopping reverses the chosen animation, without a callback.
            if (Arguments[1] == Animation.Open.ToString())
            {
                furniture.Close(null);
            }
            else
            {
                furniture.Open(null);
            }
        }
    }
}
