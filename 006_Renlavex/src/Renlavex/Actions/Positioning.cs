/*
 * Moves an entity to a destination through PositionObject and records where it was, so that
 * stopping the step puts it back.
 */
using Renlavex.Entities;
using UnityEngine;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
	public class Positioning : Subaction
	{
		private PositionObject positioning;
        private string hand;
        private string name;
        private string position;
        private GameObject target;
        private GameObject originalPlace;
		private Vector3 originalPosition;
		public override string Name { get { return "Positioning"; } }
		public override int ArgumentCount { get { return 1; } }

		/// <summary>
		/// Arguments are the entity name, an optional destination name and an optional hand.
		/// </summary>
		public Positioning(params string[] arguments) : base(arguments)
		{
            name = arguments[0];

            if (arguments.Length > 1)
                position = arguments[1];

            if (arguments.Length > 2)
                hand = arguments[2];
		}

		protected override void OnStart()
		{
            target = Entities.Place.Find(name);

            if (!target || !target.Entity())
            {
                Fail();
                return;
            }

            // The origin must be recorded before PositionObject moves the object.
            SetOrigin();

            // dest is null when no destination name was given or nothing was found under it.
            var dest = SetDestination();
            positioning = new PositionObject(target, dest, hand);

			// The step's outcome is whatever Handle returns.
			if(!positioning.Handle())
			{
				Fail();
			}
            else
            {
				Succeed();
            }
		}

		private GameObject SetDestination()
		{
			GameObject dest = null;

			if(position != null)
				dest = Entities.Place.Find(position);

			return dest;
		}

		private void SetOrigin()
		{
			// Limbo takes precedence for items; without a current place the parent itself is
			// restored.
			if (target.GetComponent<Item>() && target.GetComponent<Item>().IsInLimbo) originalPlace = Place.Limbo;
			else if (target.Entity().CurrentPlace != null) originalPlace = target.Entity().CurrentPlace.gameObject;
			else if (target.transform.parent) originalPlace = target.transform.parent.gameObject;

			// This local position is relative to the current parent, but OnStop applies it under
			// originalPlace, which may be a different object.
			originalPosition = target.transform.localPosition;
		}

		protected override void OnStop()
		{
			// With no recorded origin the object is reparented to the scene root.
			target.transform.SetParent(originalPlace ? originalPlace.transform : null);

			target.transform.localPosition = originalPosition;

			base.OnStop();
		}

		protected override void OnSucceed()
		{
			base.OnSucceed();
		}
	}
}
