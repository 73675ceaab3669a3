/*
 * Seats a character on a seat object, both found by name, when the seat position allows it. The
 * step succeeds only if the seat was occupied.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using UnityEngine;
using Renlavex.Extensions;
using System.Linq;

namespace Renlavex.Actions
{
    public class CheckSeat : Subaction
    {
		public override string Name { get => "CheckSeat"; }
		public override int ArgumentCount { get => 2; }

		public CheckSeat(params string[] args) : base(args)
        {
        }

        protected override void OnStart()
        {
            GameObject characterObj = Entities.Place.Find(Arguments[0]);
            Character character;

            GameObject seatObj = Entities.Place.Find(Arguments[1]);

            //Check whether objects exist and whether character object really is a character
            if (seatObj && characterObj && (character = characterObj.Character()))
            {

                Entities.Seat seat = seatObj.GetComponent<Entities.Seat>();

                SeatPosition seatPosition = seatObj.GetComponent<SeatPosition>();

                //If position is controlled from seat parent
                if (seat)
                {
                    // A Seat component replaces any SeatPosition found on the same object with the
                    // seat's default position.
                    seatPosition = seat.GetPosition(seat.DefaultPosition);
                }


                if (seatPosition)
                {
                    // Occupy runs only after CanOccupy agrees; every other path falls through to
                    // Fail.
                    if (seatPosition.CanOccupy(character))
                    {
                        seatPosition.Occupy(character);
                        Succeed();
                        return;
                    }
                }
            }

            Fail();
        }
    }
}
