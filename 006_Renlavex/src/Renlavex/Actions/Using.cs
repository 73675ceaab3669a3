/*
 * Runs a sequence only after claiming named objects in a static lock table shared by every Using
 * step. Claims made under one root are refused to steps under other roots. While the sequence is
 * Ready, OnUpdate calls Lock on each update and starts the sequence once Lock succeeds; after that
 * it mirrors the sequence's outcome. Success, failure and stop each release the claims this step
 * owns.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Renlavex.Actions
{
	public class Using : Subaction
	{
		public override string Name { get => "Using"; }
		public override int ArgumentCount { get => 1; }

		private Action sequence;
		private List<string> objectsToLock;

		public class Locks
		{
			private static bool locking; //whether approval process is running

			/// <summary>
			/// Maps an object name to the Using step and the root that claimed it.
			/// </summary>
			private static Dictionary<string, Owner> list = new Dictionary<string, Owner>();
			private class Owner
			{
				public Owner(Using usingAction, Action root)
				{
					this.usingAction = usingAction;
					this.root = root;
				}

				public Using usingAction { get; set; }
				public Action root { get; set; }
			}

			internal static bool IsLocked(string item, Action root = null)
			{
				// Without a root, any claim counts as locked; with one, a claim made by that same
				// root does not.
				return list.ContainsKey(item) && (root == null || !list[item].root.Equals(root));
			}

			/// <summary>
			/// Removes only entries owned by this very step; null names are skipped.
			/// </summary>
			internal static void Unlock(Using usingAction, List<string> objects)
			{
				foreach (string objName in objects)
				{
					if (objName == null) continue;
					if (list.ContainsKey(objName) && list[objName].usingAction.Equals(usingAction))
						list.Remove(objName);
				}
			}

			/// <summary>
			/// Returns null if a named object cannot be found, and false if a locking pass is
			/// running or any name is held under another root. Otherwise it returns true. Names
			/// already claimed by the same root are accepted and keep their first owner.
			/// </summary>
			internal static bool? Lock(Using usingAction, Action root, List<string> objectsToLock)
			{
				if (!locking &&
					objectsToLock.All(z => !(z != null && list.ContainsKey(z)) || list[z].root.Equals(root)))
				{
					locking = true;
					GameObject obj;
					foreach (string objName in objectsToLock)
					{
						if (objName == null) continue;

						if (!(obj = Entities.Place.Find(objName)))
						{
							locking = false;
							return null;
						}

						// Only characters, items and furniture are recorded; other objects that
						// are found pass without a lock.
						if (obj.Character() || obj.Item() || obj.Furniture())
						{
							if (!list.ContainsKey(objName))
							{
								list.Add(objName, new Owner(usingAction, root));
							}

							// A locked character also gets its NavMesh obstacle enabled.
							if (obj.Character()) obj.Character().controls.EnableNavMeshObstacle();
						}

					}

					locking = false;
					return true;
				}

				return false;
			}
		}

		public Using(Action sequence, params string[] objectsToLock) : base(sequence.ToString())
		{
			this.objectsToLock = objectsToLock.ToList();
			this.sequence = sequence;
		}

		protected override void OnUpdate()
		{
			if (Status != Status.Running) return;

			switch (sequence.Status)
			{
				case Status.Ready:
					// false leaves the sequence Ready, so the next update tries again.
					bool? locked = Locks.Lock(this, root, objectsToLock);
					// A name that cannot be found fails the step.
					if (locked == null) Fail();
					else if (locked.Value)
					{
						sequence.root = root;
						sequence.Start();
					}
					break;
				case Status.Running:
					sequence.Update();
					break;
				case Status.Succeeded:
					Succeed();
					break;
				case Status.Failed:
					Fail();
					break;
			}
		}

		protected override void OnStop()
		{
			// A sequence still waiting for its locks, or already failed, has nothing to stop.
			if (sequence.Status == Status.Running || sequence.Status == Status.Succeeded)
				sequence.Stop();
			Locks.Unlock(this, objectsToLock);
		}

		protected override void OnFail()
		{
			Locks.Unlock(this, objectsToLock);
		}

		protected override void OnSucceed()
		{
			Locks.Unlock(this, objectsToLock);
		}
	}
}
