/*
 * Runs one of two actions as a child sharing this step's root, chosen once by a condition, and
 * mirrors the child's outcome.
 */
using UnityEngine;
using Renlavex.Entities;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
	public class Conditional : Subaction
	{
		public override string Name { get => "Conditional"; }
		public override int ArgumentCount { get => 3; }

		private Action action;

		/// <summary>
		/// Runs action when the condition holds and otherwise, if given, when it does not.
		/// </summary>
		public Conditional(bool condition, Action action, Action otherwise = null)
			: base(condition.ToString(), action?.ToString(), otherwise?.ToString())
		{
			// The condition is read only here; later changes to it have no effect.
			this.action = condition ? action : otherwise;
		}

		protected override void OnStart()
		{
			// With no chosen branch (a false condition and no otherwise) the step succeeds at
			// once.
			if (action == null) { Succeed(); return; }

			action.root = root;
			action.Start();
		}

		protected override void OnUpdate()
		{
			// Copies the child's finished status; otherwise advances the child by one update.
			if (action.Status == Status.Succeeded) { Succeed(); }
			else if (action.Status == Status.Failed) { Fail(); }
			else action.Update();
		}

		protected override void OnStop()
		{
			action?.Stop();
		}
	}
}
