/*
 * Turns global input on when the named character is the camera's target, and off again when the
 * step is stopped.
 */
using Renlavex.Controls;
using Renlavex.Entities;
using UnityEngine;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    public class EnableTargetInput : Subaction
    {
        private GameObject character;
		public override string Name { get { return "EnableTargetInput"; } }
		public override int ArgumentCount { get { return 0; } }

		public EnableTargetInput(params string[] arguments) : base(arguments) { }
		
		protected override void OnStart()
		{
            // The optional first argument names the character, looked up through Place.Find.
            if (Arguments.Length != 0)
                character = Entities.Place.Find(Arguments[0]);

			Character controlsCharacter;

			if (character && (controlsCharacter = character.Character()))
			{
				// Only the character the camera currently follows affects input.
				if (Controls.Camera.Target != null)
					if (Controls.Camera.Target.Equals(controlsCharacter))
						Controls.Input.isEnabled = true;
			}

			// Succeeds whether or not input was changed.
			Succeed();
		}

		protected override void OnStop()
		{
			Character controlsCharacter;

			// The camera-target check is repeated before input is disabled again.
			if (character && (controlsCharacter = character.Character()))
			{
				if (Controls.Camera.Target != null)
					if (Controls.Camera.Target.Equals(controlsCharacter))
						Controls.Input.isEnabled = false;
			}
		}
	}
}
