/*
 * Changes a character's hair style by name and keeps the profile and the visible hair in step. The
 * name must be a HairStyles member, matched case-sensitively, and defaults to Bald. Some outfits
 * cover the hair: while one of them is worn, a non-bald style is only written to the profile.
 * Otherwise the old style is hidden, the new one shown, and the stored hair color applied to it.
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
    public class SetHairStyle : Action
    {
        public string characterName;
        public string hairStyleName;

        public override string Name
        {
            get { return "SetHairStyle"; }
        }
        public override int ArgumentCount
        {
            get { return 1; }
        }
        public SetHairStyle(params string[] arguments) : base(arguments)
        {
            characterName = arguments[0];
            if (arguments.Length > 1 && arguments[1].Length > 0)
                hairStyleName = arguments[1];
            else
                hairStyleName = HairStyles.Bald.ToString();
        }
        private GameObject CreateHair(Character character)
        {
            GameObject hairGameObject = null;
            return hairGameObject;
        }
        protected override void OnStart()
        {
            var characterObj = GameObject.Find(Arguments[0]);
            Character character = null;
            if (!characterObj || !(character = characterObj.Character()))
            {
                Fail();
                return;
            }
            if (Enum.IsDefined(typeof(HairStyles), hairStyleName))
            {
                Set(character, (HairStyles)Enum.Parse(typeof(HairStyles), hairStyleName));
                Succeed();
            }
            else
                Fail();
        }
        private void Set(Character character, HairStyles hairStyle)
        {
            var hairStyleComponent = character.GetComponent<Customization>();
            hairStyleComponent.Initialize();
            // The outfit is lowercased before the lookup, so an outfit stored as "Priest" or
            // "HeavyArmour" matches.
            List<string> hairPreventingArmors = new List<string> {
                "heavyarmour",
                "priest",
                "warlock",
                "witch",
                "bandit",
            };
            if (hairStyle != HairStyles.Bald && hairPreventingArmors.Contains(character.profile.outfit.ToLower()))
            {
                character.profile.hairStyle = hairStyle.ToString();
            }
            else
            {
                // Bald is never hidden, but choosing Bald still calls Show with "Bald" and
                // recolors that name.
                if (character.profile.hairStyle != HairStyles.Bald.ToString())
                {
                    hairStyleComponent.Hide(character.profile.hairStyle);
                }
                character.profile.hairStyle = hairStyle.ToString();
                hairStyleComponent.Show(hairStyle.ToString());
                // The color comes from the profile through SetHairColor.GetColor, so a color
                // chosen while the character was bald appears now.
                SetColor(character, SetHairColor.GetColor(character.profile.hairColor));
            }
        }
        private void SetColor(Character character, Color newColor)
        {
            var customization = character.GetComponent<Customization>();
            customization.Initialize();
            // This colors whichever style the profile now names, which Set has just updated.
            customization.SetColor(character.profile.hairStyle, newColor);
        }
    }
}
