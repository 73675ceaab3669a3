/*
 * Runs several child actions at once under this step's root. It succeeds when all of them succeed,
 * and fails as soon as any one fails.
 */
using System;
using System.Collections.Generic;

namespace Renlavex.Actions {
	public sealed class Parallel : Subaction
	{
		public override string Name { get => "Parallel"; }
		public override int ArgumentCount { get => 0; }
		private IEnumerable<Action> actions;

		/// <summary>
		/// The children's string forms, joined with commas, become this step's arguments.
		/// </summary>
		public Parallel(params Action[] actions) : base(actions.ItemsToString(",")) => this.actions = actions;

		protected override void OnStart()
		{
			base.OnStart();

			foreach (Action action in actions)
			{
				action.root = root;
				action.Start();
			}
		}

		protected override void OnUpdate()
		{
			// Success is tested first. With no children, nothing fails the check, so the step
			// succeeds on its first update.
			if (AreAllSucceeded()) {
				Succeed();
			}
			else if (HasOneActionFailed()) {
				// Siblings still running are stopped before the step fails.
				StopRunningActions();
				Fail();
			}
			else {
				// Only running children are updated; finished ones keep their status.
				foreach (Action action in actions)
					if (action.Status == Status.Running)
						action.Update();
			}
		}
		
		private bool AreAllSucceeded()
		{
			foreach (Action action in actions)
				if (action.Status != Status.Succeeded)
					return false;

			return true;
		}

		private bool HasOneActionFailed()
		{
			foreach (Action action in actions)
				if (action.Status == Status.Failed)
					return true;

			return false;
		}

		private void StopRunningActions()
		{
			foreach (Action action in actions)
				if (action.Status == Status.Running)
					action.Stop();
		}
	}
}
