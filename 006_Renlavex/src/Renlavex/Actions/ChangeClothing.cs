/*
 * Swaps a character's outfit through its Customization component; the first argument names the
 * character and the optional second names the outfit, otherwise Naked. The old outfit is hidden,
 * the new one shown, and hair is hidden under a fixed set of outfits and shown under the rest.
 * Fails if the character is not found or the outfit does not exist.
 */
using System;
using UnityEngine;
using Renlavex.Entities;
using Renlavex.Extensions;
using System.Collections.Generic;

namespace Renlavex.Actions
{
    public class ChangeClothing : Action
    {
        public override string Name => "ChangeClothing";
        public override int ArgumentCount => 1;
        public string outfit = Outfits.Naked.ToString();

        public string name;
        private Character character;

        public ChangeClothing(params string[] arguments) : base(arguments)
        {
            name = arguments[0];
            if (arguments.Length > 1) outfit = arguments[1];
        }

        protected override void OnStart()
        {
            var character = GameObject.Find(Arguments[0]);
            if (character && (this.character = character.Character()))
            {
                var customization = this.character.GetComponent<Customization>();
                customization.Initialize();
                if (customization.OutfitExists(outfit))
                {
                    // Matched against the lowercased outfit, so e.g. Priest also hides the hair; a
                    // bald character's hair is left untouched.
                    var l = new List<string>() { "heavyarmour", "priest", "warlock", "witch", "bandit" } ;
                    if (this.character.profile.hairStyle != HairStyles.Bald.ToString())
                        if (l.Contains(outfit.ToLower()))
                        {
                            customization.Hide(this.character.profile.hairStyle);
                        }
                        else
                        {
                            customization.Show(this.character.profile.hairStyle);
                        }
                    // The old outfit is read from the profile here before the next line overwrites
                    // it, so this order must stay.
                    if (this.character.profile.outfit != Outfits.Naked.ToString())
                    {
                        customization.Hide(this.character.profile.outfit);
                    }
                    this.character.profile.outfit = outfit;
                    customization.Show(this.character.profile.outfit);
                    Succeed();
                }
                else
                {
                    Fail();
                }
            }
            else Fail();
        }
    }
}
