/*
 * Moves a character in a straight line to a destination object's position and succeeds on arrival.
 * Its colliders are off and the run animation plays during the walk.
 */
using UnityEngine;
using Renlavex.Entities;
using Renlavex.Controls;
using System.Linq;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
	public class WalkThrough : Subaction
	{
		private Character character;
		private Transform destination;
		private float fraction = 0, speed = 2f;
		public override string Name { get { return "WalkThrough"; } }
		public override int ArgumentCount { get { return 2; } }

		private Vector3 start, dest;

		public WalkThrough(params string[] arguments) : base(arguments)
		{
		}

		protected override void OnStart()
		{
			character = GameObject.Find(Arguments[0])?.Character();
			destination = GameObject.Find(Arguments[1])?.transform;

			if (character && destination)
			{
				// The character's returnPosition is cleared before the walk begins.
				character.controls.returnPosition = null;
				dest = destination.transform.position;
				start = character.transform.position;

                character.Animate(Character.Animations.Run);
                // The character faces the destination once, at the start; its heading is not
                // updated afterwards.
                character.transform.LookAt(dest);

                // De character moet géén collider hebben anders kom je vast terecht te zitten

				character.GetComponents<Collider>().ToList().ForEach(z => z.enabled = false);
				// Replaces the default speed of 2 with the character's control speed.
				speed = character.controls.GetSpeed();
			}
			else
			{
				Fail();
			}
		}

		protected override void OnUpdate()
		{
			var step = Time.deltaTime * speed;

			character.transform.position = Vector3.MoveTowards(character.transform.position, dest, step);

			// A squared distance below 0.1 means the character is within about 0.32 units of the
			// destination.
			if (Vector3.SqrMagnitude(dest - character.transform.position) < 0.1f)
			{
				Succeed();
			}
		}

		protected override void OnSucceed()
		{
			// Colliders are re-enabled and the animation stopped both here and in OnStop.
			character.GetComponents<Collider>().ToList().ForEach(z => z.enabled = true);
            character.animation.StopPlayingAnimation();
        }

		protected override void OnStop()
		{
			character.GetComponents<Collider>().ToList().ForEach(z => z.enabled = true);
			character.animation.StopPlayingAnimation();
		}
	}
}
