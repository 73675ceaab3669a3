/*
 * A furniture seat that records itself on the occupying character before the base occupancy logic
 * runs.
 */
using UnityEngine;

public class SeatPosition : OccupiedPosition<Renlavex.Entities.Character>
{
	public override void Occupy(Renlavex.Entities.IPlaceable<Renlavex.Entities.Character> t)
	{
		((t as Renlavex.Entities.Character)).occupiedPosition = this;
		base.Occupy(t);
	}

	internal void UpdateName()
	{
		this.name = string.Format("{0}.{1}", GetComponentInParent<Furniture>().name, this.name);
	}
}
