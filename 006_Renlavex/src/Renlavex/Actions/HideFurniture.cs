/*
 * Hides the Furniture component on a named place and succeeds, failing if the place or the
 * component is missing; stopping shows it again.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions
{
    public class HideFurniture : Action
    {
        public override string Name => "HideFurniture";
        public override int ArgumentCount => 1;

        public HideFurniture(params string[] args) : base(args)
        {
        }

        protected override void OnStart()
        {
            var location = Place.Find(Arguments[0]);
            Furniture furniture = null;
            if (location && (furniture = location.GetComponent<Furniture>()))
            {
                furniture.Hide();
                Succeed();
            }
            else
            {

                Fail();
            }
        }

        /// <summary>
        /// Looks the furniture up again instead of keeping a reference, and does nothing if it is
        /// no longer found.
        /// </summary>
        protected override void OnStop()
        {
            var location = Place.Find(Arguments[0]);
            Furniture furniture = null;
            if (location && (furniture = location.GetComponent<Furniture>()))
            {
                furniture.Show();
            }
        }
    }
}
