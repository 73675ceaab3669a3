/*
 * Runs a key action and an optional action side by side. Only the key decides whether the step
 * succeeds or fails.
 */
using UnityEngine;
namespace Renlavex.Actions {
	public class SucceedOn : Subaction
	{
		public override string Name { get { return "SucceedOn"; } }
		public override int ArgumentCount { get { return 2; } }

		private Action key, optional;

		public SucceedOn(Action key, Action optional) : base(new string[] { key.ToString(), optional.ToString()})
		{
			this.key = key;
			this.optional = optional;
		}

		protected override void OnStart()
		{
			// Both children share this step's root and start together.
			key.root = root;
			optional.root = root;
			key.Start();
			optional.Start();
		}

		protected override void OnUpdate()
		{
			// When the key finishes, a still-running optional child is stopped and its own result
			// is ignored.
			if (key.Status == Status.Succeeded) {
				if (optional.Status == Status.Running) optional.Stop();
				Succeed(); 
			}
			else if(key.Status == Status.Failed) {
				if (optional.Status == Status.Running) optional.Stop();
				Fail();
			}
			else {
				// Each child is advanced only while it is running.
				if (key.Status == Status.Running) key.Update();
				if (optional.Status == Status.Running) optional.Update();
			}

		}
	}
}
