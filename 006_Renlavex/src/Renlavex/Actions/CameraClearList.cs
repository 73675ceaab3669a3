/*
 * Two action steps work on the UI list held by UIManager.list. AddToList adds an entry by object
 * name and copies onto it the buttons of the matching world object. ClearList empties the list.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using Renlavex.UI;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Actions {
    public class AddToList: Action
    {
        public override string Name { get { return "AddToList"; } }
        public override int ArgumentCount { get { return 1; } }
        private string description = string.Empty, objName;
        public AddToList(string[] arguments) : base(arguments) {
            this.objName = arguments[0];
            // The optional second argument is the entry's description; without it the description
            // stays empty.
            if (arguments.Length > 1)
                this.description = arguments[1];
        }

        protected override void OnStart() {
            ListScript list = UIManager.list;
            // Without a list there is nothing to add to, so the step fails.
            if (list) {
                GameObject obj = list.GetComponent<ListScript>().Add(objName, description);
                // A null from Add fails the step.
                if (obj == null) Fail();
                else
                {
                    GameObject objInWorld = Entities.Place.Find(objName);
                    if (objInWorld != null)
                    {
                        Interactable interactableObj = objInWorld.Interactable();
                        if (interactableObj != null)
                        {
                            List<Interactable.Button> buttons = interactableObj.GetButtons(out string icon);
                            foreach (Interactable.Button button in buttons)
                            {
                                // The last argument is true only for the button whose icon equals
                                // the icon reported by GetButtons.
                                obj.Interactable().Enable(button.name, button.icon, button.description, button.icon == icon);
                            }
                        }
                    }
                    // Succeeds even when no world object or interactable is found; the entry is
                    // then added with no buttons.
                    Succeed();
                }
            }
            else Fail();
        }
    }

    /// <summary>
    /// Clear list of objects.
    /// </summary>
    public class ClearList : Action
    {
        public override string Name { get { return "ClearList"; } }
        public override int ArgumentCount { get { return 0; } }

        protected override void OnStart() {
            ListScript list = UIManager.list;
            // Succeeds whether or not a list exists.
            if (list) {
                list.GetComponent<ListScript>().Clear();
                Succeed();
            } else
                Succeed();
        }
    }
}
