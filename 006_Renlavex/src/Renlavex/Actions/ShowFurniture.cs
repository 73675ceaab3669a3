/*
 * Shows the Furniture component on a named place and succeeds, failing if the place or the
 * component is missing; stopping hides it again.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions
{
    public class ShowFurniture : Action
    {
        public override string Name => "ShowFurniture";
        public override int ArgumentCount => 1;

        public ShowFurniture(params string[] args) : base(args)
        {
        }

        protected override void OnStart()
        {
            var location = Place.Find(Arguments[0]);
            Furniture furniture = null;
            if (location && (furniture = location.GetComponent<Furniture>()))
            {
                furniture.Show();
                Succeed();
            }
            else
            {
                
                Fail();
            }
        }

        /// <summary>
        /// Looks the furniture up again at stop time and does nothing if it is gone.
        /// </summary>
        protected override void OnStop()
        {
            var location = Place.Find(Arguments[0]);
            Furniture furniture = null;
            if (location && (furniture = location.GetComponent<Furniture>()))
            {
                furniture.Hide();
            }
        }
    }
}
