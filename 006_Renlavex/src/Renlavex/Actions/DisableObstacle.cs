/*
 * Turns off a character's navigation mesh obstacle and succeeds even when no character with that
 * name is found. OnStop turns the obstacle back on; MultiAction stops earlier steps when a later
 * one fails or when it is itself stopped.
 */
using UnityEngine;
using Renlavex.Entities;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class DisableObstacle : Action
    {
        public override string Name
        {
            get { return "DisableObstacle"; }
        }
        public override int ArgumentCount
        {
            get { return 1; }
        }

        public DisableObstacle(params string[] arguments) : base(arguments) {}
        protected override void OnStart()
        {
            var characterObj = Place.Find(Arguments[0]);
            Character character = null;
            if (characterObj && (character = characterObj.Character()))
            {
                character.controls.DisableNavMeshObstacle();
            }
            Succeed();
        }
        protected override void OnStop() // if cancelled early
        {
            // The character is looked up again here rather than kept from OnStart.
            var characterObj = Place.Find(Arguments[0]);
            Character character = null;
            if (characterObj && (character = characterObj.Character()))
            {
                character.controls.EnableNavMeshObstacle();
            }
        }
    }
}
