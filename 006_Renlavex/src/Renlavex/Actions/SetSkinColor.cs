/*
 * Sets a character's skin tone from a number between 0 and 10 blended across four reference
 * colors, records the argument in the profile, and paints the tone onto the body materials. The
 * constructor parses the number and defaults to 0. Set clamps it, computes the blend in Lerp, and
 * applies it to the Body_Skin material on the skin mesh and the naked body mesh.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Renlavex.Actions
{
    public class SetSkinColor : Action
    {
        public string name;
        public int skin;
        public static List<Color> colors = new List<Color> {
            new Color(255/255f, 240/255f, 236/255f),
            new Color(255/255f, 255/255f, 221/255f),
            new Color(255/255f, 180/255f, 122/255f),
            new Color(80/255f, 80/255f, 80/255f)
        };
        public override string Name
        {
            get { return "SetSkinColor"; }
        }
        public override int ArgumentCount
        {
            get { return 1; }
        }
        public SetSkinColor(params string[] arguments) : base(arguments)
        {
            name = arguments[0];
            // The number is not clamped here, so "15" stays 15 until Set brings it down to 10; an
            // unparseable value becomes 0.
            if (arguments.Length > 1)
                if (!int.TryParse(arguments[1], out skin))
                {
                    skin = 0;
                }
        }
        private void Set(GameObject character)
        {
            skin = Math.Min(Math.Max(skin, 0), 10);
            var color = Lerp();
            var skinOn = character.FindRecursive("Skin*");
            // body
            foreach (var material in skinOn.GetComponent<Renderer>().materials)
            {
                if (material.name.Equals("Body_Skin"))
                    material.color = color;
            }
            // naked body
            var nakedOn = character.FindRecursive("Naked*");
            foreach (var material in nakedOn.GetComponent<Renderer>().materials)
            {
                if (material.name.Equals("Body_Skin"))
                    material.color = color;
            }
        }
        protected override void OnStart()
        {
            var characterObj = GameObject.Find(Arguments[0]);
            Character character = null;
            if (characterObj && (character = characterObj.Character()))
            {
                // The raw argument string is stored, not the clamped number; without one, the
                // default tone.
                character.profile.skinColor = Arguments.Length > 1 ? Arguments[1] : skin.ToString();
            }
            else
            {
                Fail();
                return;
            }
            Set(characterObj);
            Succeed();
        }
        /// <summary>
        /// Two split points divide 0 to 10 into three ranges: below 2.6 blends colors 0 and 1,
        /// below 6.3 blends 1 and 2, and the rest blends 2 and 3. For skin 4 the factor is (4 -
        /// 2.6) / 3.7, about 0.38 of the way from color 1 to color 2; skin 10 gives exactly color 3
        /// and skin 0 exactly color 0.
        /// </summary>
        private Color Lerp()
        {
            float sep1 = 2.6f; // where the first color ends and second color starts
            float sep2 = 6.3f; // where second color ends and third color starts
            if (skin < sep1) // blending first 2 colors
                return Color.Lerp(colors[0], colors[1], skin / sep1);
            else if (skin < sep2) // blending middle 2 colors
                return Color.Lerp(colors[1], colors[2], (skin - sep1) / (sep2 - sep1));
            else // blending last 2 colors
                return Color.Lerp(colors[2], colors[3], (skin - sep2) / (10 - sep2));
        }
    }
}
