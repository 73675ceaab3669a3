/*
 * Recolors a character's hair by name and records the name in its profile. The hairColors members
 * and the colors list share one order, so a member's number is its index, from Red at 0 to Gray at
 * 4; GetColor relies on this to turn a stored name into a color. Names are matched
 * case-sensitively, so "red" fails while "Red" works.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using System;
using System.Collections.Generic;
using UnityEngine;
using Input = Renlavex.Controls.Input;

namespace Renlavex.Actions
{
    public class SetHairColor : Action
    {
        public string name;
        public string hairColor;
        public enum hairColors { Red, Blonde, Black, Brown, Gray }

        internal static List<Color> colors = new List<Color> {
            new Color(200/255f, 60/255f, 60/255f), // Red
            new Color(255/255f, 190/255f, 60/255f), // Blonde
            Color.black, // Black
            new Color(95/255f, 50/255f, 0/255f), // Brown
            Color.gray, // Gray
        };
        public override string Name
        {
            get { return "SetHairColor"; }
        }
        public override int ArgumentCount
        {
            get { return 1; }
        }
        public SetHairColor(params string[] arguments) : base(arguments)
        {
            name = arguments[0];
            if (arguments.Length > 1 && arguments[1].Length > 0)
                hairColor = arguments[1];
            else
                hairColor = "Black";
        }
        protected override void OnStart()
        {
            var characterObj = GameObject.Find(Arguments[0]);
            Character character = null;
            if (characterObj && (character = characterObj.Character()))
            {
                // Only a hairColors name is stored, since GetColor later parses the profile value.
                if (Enum.IsDefined(typeof(hairColors), hairColor)) character.profile.hairColor = hairColor;
            }
            else
            {
                Fail();
                return;
            }

            if (Enum.IsDefined(typeof(hairColors), hairColor))
            {
                Set(character, (hairColors)Enum.Parse(typeof(hairColors), hairColor));
                Succeed();
            }
            else
            {
                Fail();
            }
        }
        /// <summary>
        /// A bald character only has the name recorded and no hair is recolored; SetHairStyle later
        /// reads the stored name back through GetColor when it shows a style.
        /// </summary>
        private void Set(Character character, hairColors newColor)
        {
            if (character.profile.hairStyle != HairStyles.Bald.ToString())
            {
                var hairStyle = character.GetComponent<Customization>();
                hairStyle.Initialize();
                hairStyle.SetColor(character.profile.hairStyle, colors[(int)newColor]);
            }
        }

        /// <summary>
        /// Enum.Parse throws on a name that is not a hairColors member, so the argument must be a
        /// valid member name such as a value this action has stored.
        /// </summary>
        internal static Color GetColor(string hairColor)
        {
            return colors[(int)Enum.Parse(typeof(hairColors), hairColor)];
        }
    }
}
