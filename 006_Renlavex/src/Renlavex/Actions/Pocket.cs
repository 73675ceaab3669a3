/*
 * Plays the pocket animation on a character for an item it carries, succeeding when the animation
 * finishes and then banishing the item. Stopping hands the item back to the right hand.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using System;
using UnityEngine;

namespace Renlavex.Actions
{
    [Signature("Pocket", Signature.ActionType.basic, Signature.ArgType.character, Signature.ArgType.item)]
    [Serializable]
    public class Pocket : Action
    {
        public override string Name => "Pocket";
        public override int ArgumentCount => 2;
        private GameObject item;
        private Character character;

        public Pocket(string[] arguments) : base(arguments) { }

        protected override void OnStart()
        {
            character = GameObject.Find(Arguments[0])?.Character();
            item = character?.gameObject.Find<Item>(Arguments[1]);
            if (!character || !item)
                Fail();
            else
                character.Animate(Character.Animations.Pocket, a =>
                {
                    // The callback may arrive after the action has stopped or failed; checking
                    // Running keeps Succeed from throwing.
                    if (Status == Status.Running && a == CharacterAnimation.AnimationExitEvent.OnFinished)
                        Succeed();
                }, true);
        }

        protected override void OnSucceed()
        {
            item.Banish();
            base.OnSucceed();
        }

        /// <summary>
        /// Stop is also allowed after success, so this also runs after the item was banished.
        /// </summary>
        protected override void OnStop() { if (character && item) character.HoldRight(item); }
    }
}
