/*
 * Makes an object clickable through a list of named action buttons; having at least one button
 * makes it active. While it is active and input is enabled, hovering turns on every child Outline.
 * The highlight is dropped on mouse exit, when the component is disabled, or in Update once the
 * object becomes inactive or input is switched off. OpenIfActive hands the buttons to the shared
 * radial menu, and PerformDefaultAction sends the default action as an input message naming this
 * object.
 */
using Renlavex.UI;
using UnityEngine;
using cakeslice;
using System.Linq;
using System;
using System.Collections.Generic;

namespace Renlavex.Entities
{
    // Must include an Outline script for material outline efffect on item/furniture mouse over
    [RequireComponent(typeof(Outline))]
    public class Interactable : MonoBehaviour
    {
        public string defaultAction { get; private set; } = null;

        static readonly Color REGULAR_OUTLINE_COLOR = Color.clear;
        static float BORDER_SIZE = 0.07f;

        bool highlighted;

        bool active { get { return buttons.Count > 0; } }

        List<Button> buttons = new List<Button>();

        void Start()
        {
            Renderer[] renderers = GetComponentsInChildren<Renderer>();
            foreach (var r in renderers)
            {
                foreach (var m in r.materials)
                    if (m.shader.name == "Custom/OutlineShader")
                    {
                        // Reading r.materials gives this renderer its own material instances, so
                        // these settings do not change the shared materials.
                        m.SetVector("_BorderColor", REGULAR_OUTLINE_COLOR);
                        m.SetFloat("_Border", BORDER_SIZE);
                    }
            }
        }

        RadialMenuScript menu
        {
            get
            {
                return UIManager.menu;
            }
        }

        public Arrow[] Arrows
        {
            get
            {
                return GetComponentsInChildren<Arrow>();
            }
        }

        public Transform Arrow(Transform relative)
        {
            // Returns the arrow nearest to the given transform, or null when the object has none.
            return Arrows.OrderBy(z => Vector3.Distance(relative.position, z.transform.position)).FirstOrDefault();
        }

        internal List<Button> GetButtons(out string defaultAction)
        {
            // Returns the live list, so any change the caller makes affects this object's buttons.
            defaultAction = this.defaultAction;

            return buttons;
        }

        public bool PerformDefaultAction()
        {
            if (defaultAction != null)
            {
                // Example: default action open on an object named Door sends the text input open
                // Door.
                Api.Messenger.Upload($"input {defaultAction} {gameObject.name}", true);
                return true;
            }
            return false;
        }

        public void Enable(string name, string icon, string description, bool isDefault)
        {
            // The default is set even when a button of that name already exists. A duplicate name
            // adds no second button.
            if (isDefault) defaultAction = name;

            if (!buttons.Any(z => z.name.Equals(name)))
                buttons.Add(new Button(name, icon, description));
        }

        public Button Disable(string name)
        {
            var button = buttons.FirstOrDefault(z => z.name.Equals(name));
            if (button != null)
            {
                // Removing the default action's button also clears the default, so
                // PerformDefaultAction then returns false.
                if (defaultAction == button.name) defaultAction = null;
                buttons.Remove(button);
                return button;
            }

            return null;
        }

        public bool OpenIfActive(bool listMode = false)
        {
            if (active && enabled)
            {
                menu.Open(gameObject.name, buttons, listMode);
                return true;
            }
            return false;
        }

        public void OnDisable()
        {
            Highlight(false);
        }

        public void OnMouseOver()
        {
            // Highlights only once per hover. If the object is not active or input is off, an
            // existing highlight is removed while the pointer stays over the object.
            if (active && enabled && Controls.Input.isEnabled)
            {
                if (!highlighted) Highlight(true);
            }
            else if (highlighted)
            {
                Highlight(false);
            }
        }

        public void OnMouseExit()
        {
            if (highlighted) Highlight(false);
        }

        void Update()
        {
            // Covers cases the mouse callbacks miss, such as the last button being disabled while
            // the pointer rests on the object.
            if ((!active || !Controls.Input.isEnabled) && highlighted)
                Highlight(false);
        }

        void Highlight(bool apply)
        {
            highlighted = apply;
            foreach (Outline o in GetComponentsInChildren<Outline>())
                o.enabled = apply;
        }

        public class Button
        {
            public Button(string name, string icon, string description)
            {
                this.name = name;
                this.icon = icon;
                this.description = description;
            }

            public string name { get; set; } = null;

            public string icon { get; set; } = null;

            public string description { get; set; } = null;
        }
    }
}
