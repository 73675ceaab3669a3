/*
 * Turns global input off when the named character is the camera's target, and back on when the
 * step is stopped.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using UnityEngine;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    public class DisableTargetInput : Subaction
    {
        private string characterName;
        private GameObject characterObj;
		public override string Name { get { return "DisableTargetInput"; } }
		public override int ArgumentCount { get { return 0; } }

		public DisableTargetInput(params string[] arguments) : base(arguments)
        {
            // The optional first argument names the character.
            if(arguments.Length != 0)
                characterName = arguments[0];
        }
		
		protected override void OnStart()
		{
			characterObj = GameObject.Find(characterName);
			Character character;

			if (characterObj && (character = characterObj.Character()))
			{
				// Input changes only when the camera follows this very character; for any other
				// character the step does nothing.
				if (Controls.Camera.Target != null)
					if (Controls.Camera.Target.Equals(character))
						Controls.Input.isEnabled = false;
			}

			// Succeeds in every case, including a missing or non-character object.
			Succeed();
		}

		protected override void OnStop()
		{
			Character character;

			// Repeats the camera-target check at stop time before input is turned back on.
			if (characterObj && (character = characterObj.Character()))
			{
				if (Controls.Camera.Target != null)
					if (Controls.Camera.Target.Equals(character))
						Controls.Input.isEnabled = true;
			}
		}
	}
}
