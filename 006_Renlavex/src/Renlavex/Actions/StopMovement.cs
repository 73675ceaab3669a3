/*
 * Enables the character's nav mesh obstacle and succeeds immediately.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using System;
using UnityEngine;

namespace Renlavex.Actions
{
    [Serializable]
    public class StopMovement : Action
    {
        public override string Name => "StopMovement";
        public override int ArgumentCount => 1;

        public StopMovement(params string[] arguments) : base(arguments)
        {
            // The character is resolved when the action is built, not when it starts, so it must
            // already exist then.
            character = GameObject.Find(arguments[0])?.Character();
        }

        private Character character;

        protected override void OnStart()
        {
            character.controls.EnableNavMeshObstacle();
            Succeed();
        }
    }
}
