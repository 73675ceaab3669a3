/*
 * Plays the sheathe animation on a character for a named item and, when the animation finishes,
 * succeeds and banishes the item. Fails at once if the character or the item is not found.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using System;
using UnityEngine;

namespace Renlavex.Actions
{
    [Signature("Sheathe", Signature.ActionType.basic, Signature.ArgType.character, Signature.ArgType.item)]
    [Serializable]
    public class Sheathe : Action
    {
        public override string Name => "Sheathe";
        public override int ArgumentCount => 2;
        private GameObject sword;
        private Character character;

        public Sheathe(string[] arguments) : base(arguments) { }

        protected override void OnStart()
        {
            character = GameObject.Find(Arguments[0])?.Character();
            sword = character?.gameObject.Find<Item>(Arguments[1]);
            if (!character || !sword)
                Fail();
            else
            {
                character.Animate(Character.Animations.Sheathe, a =>
                {
                    // Skips a second Succeed if the finished event arrives again after success.
                    if (Status != Status.Succeeded && a == CharacterAnimation.AnimationExitEvent.OnFinished)
                        Succeed();
                }, true);
            }
        }

        /// <summary>
        /// Unlike Pocket, there is no OnStop here, so stopping does not give the item back.
        /// </summary>
        protected override void OnSucceed() { sword.Banish(); }
    }
}
