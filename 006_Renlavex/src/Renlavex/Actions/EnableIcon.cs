/*
 * Adds a named action with its icon to an item's interactions, on the item and on its world icon
 * in the UI list alike. It fails only when the item is missing.
 */
using UnityEngine;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class EnableIcon : Action
    {
        private string actionName;
        private string icon;
        private GameObject item;
        private string itemName;
        private string description = string.Empty;
        private bool defaultAction;

        public override string Name
        {
            get { return "EnableIcon"; }
        }
        public override int ArgumentCount
        {
            get { return 3; }
        }
        public EnableIcon(string[] arguments) : base(arguments)
        {
            actionName = arguments[0];
            icon = arguments[1];
            itemName = arguments[2];
            if (arguments.Length > 3) description = arguments[3];
            // A fifth argument makes this the default action unless it reads "false" in any case:
            // "yes" or "TRUE" set it, "False" does not, and with four or fewer arguments it stays
            // false.
            if (arguments.Length > 4 && !arguments[4].ToLower().Equals("false")) defaultAction = true;
        }
        protected override void OnStart()
        {
            item = Place.Find(itemName);

            if (item != null)
            {
                var interactable = item.Interactable();
                if (interactable != null)
                {
                    interactable.Enable(actionName, icon, description, defaultAction);
                }

                // The same four values go to the world icon, so the item and its icon offer the
                // same entry.
                var worldIcon = UI.UIManager.list.Find(itemName);
                if (worldIcon != null)
                {
                    worldIcon.Interactable().Enable(actionName, icon, description, defaultAction);
                }
                Succeed();
                return;
            }
            Fail();
        }
    }
}
