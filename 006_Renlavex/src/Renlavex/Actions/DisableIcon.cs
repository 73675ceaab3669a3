/*
 * Removes a named action from an item's interactions, both on the item itself and on its matching
 * world icon in the UI list. It fails only when the item cannot be found; with the item present,
 * it succeeds even if neither an Interactable nor a world icon exists.
 */
using UnityEngine;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class DisableIcon : Action
    {
        private string actionName;
        private GameObject item;
        private string itemName;

        public override string Name
        {
            get { return "DisableIcon"; }
        }
        public override int ArgumentCount
        {
            get { return 2; }
        }

        public DisableIcon(string[] arguments) : base(arguments)
        {
            actionName = arguments[0];
            itemName = arguments[1];
        }
        protected override void OnStart()
        {
            item = Place.Find(itemName);

            if (item != null)
            {
                var interactable = item.Interactable();
                if (interactable != null)
                {
                    interactable.Disable(actionName);
                }
                // The world icon is looked up by the item's name, not by the action's name.
                var worldIcon = UI.UIManager.list.Find(itemName);
                if (worldIcon != null)
                {
                    worldIcon.Interactable().Disable(actionName);
                }
                Succeed();
                return;
            }
            Fail();
        }
    }
}
