/*
 * Turns on a character's navigation mesh obstacle and succeeds whether or not the character is
 * found. OnStop turns the obstacle off again; CloseFurniture runs this step just before aligning
 * with the furniture.
 */
using UnityEngine;
using Renlavex.Entities;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class EnableObstacle : Action
    {
        public override string Name
        {
            get { return "EnableObstacle"; }
        }
        public override int ArgumentCount
        {
            get { return 1; }
        }

        public EnableObstacle(params string[] arguments) : base(arguments)
        {
        }
        protected override void OnStart()
        {
            // Place.Find is used here, while several other actions look characters up with
            // GameObject.Find.
            var characterObj = Place.Find(Arguments[0]);
            Character character = null;
            if (characterObj && (character = characterObj.Character()))
            {
                character.controls.EnableNavMeshObstacle();
            }
            Succeed();
        }
        protected override void OnStop() // if cancelled early
        {
            var characterObj = Place.Find(Arguments[0]);
            Character character = null;
            if (characterObj && (character = characterObj.Character()))
            {
                character.controls.DisableNavMeshObstacle();
            }
        }
    }
}
