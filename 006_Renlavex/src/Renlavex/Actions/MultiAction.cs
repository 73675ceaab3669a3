/*
 * Base for actions made of sub-actions: subclasses build an ordered list in GetActions, which runs
 * once from OnStart, and each OnUpdate advances that list. Sub-actions run strictly one after
 * another. When a sub-action succeeds the index moves on, so the next one starts on the following
 * update. When a sub-action fails, or when this action is stopped, every earlier sub-action is
 * stopped in reverse order.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Actions
{
    public abstract class MultiAction : Action
    {
        private List<Action> actions;
        private int currentActionIndex = 0;
        public MultiAction(params string[] arguments) : base(arguments)
        {
        }
        /// <summary>
        /// Collects the argument objects that are characters, items or furniture. The first name
        /// that Place.Find cannot resolve fails this action and ends the scan, and whatever was
        /// gathered so far is returned.
        /// </summary>
        public virtual List<GameObject> GetObjectsToLock()
        {
            var returnList = new List<GameObject>();
            foreach (var argument in Arguments)
            {
                var go = Place.Find(argument);
                if (!go)
                {
                    Fail();
                    break;
                }
                if (go.Character() || go.Item() || go.Furniture())
                    returnList.Add(go);
            }
            return returnList;
        }
        protected abstract List<Action> GetActions();

        protected sealed override void OnStart()
        {
            actions = GetActions();
        }

        protected sealed override void OnUpdate()
        {
            if (actions == null)
            {
                Fail();
                return;
            }
            if (Status == Status.Running)
            {
                RunActions();
            }
        }

        private void RunActions()
        {
            if (currentActionIndex >= actions.Count)
            {
                Succeed();
                return;
            }
            var action = actions[currentActionIndex];
            // A ready sub-action is started and, if it is still running afterwards, also updated
            // in this same call; root is passed down before the start so the child has this
            // action's root.
            if (action.Status == Status.Ready)
            {
                Debug.Log("<color=blue>STARTED</color><color=purple>SUB</color> " + action.ToString());
                action.root = root;
                action.Start();
            }
            if (action.Status == Status.Succeeded)
            {
                Debug.Log("<color=green>SUCCEEDED</color><color=purple>SUB</color> " + action.ToString());
                currentActionIndex++;
            }
            else if (action.Status == Status.Failed)
            {
                Debug.Log("<color=red>FAILED</color><color=purple>SUB</color> " + action.ToString());
                for (int i = currentActionIndex - 1; i >= 0; i--)
                    actions[i].Stop();
                Fail();
            }
            // else, currently running
            else
            {
                action.Update();
            }
        }
        protected override void OnStop()
        {
            // The current sub-action is stopped too, unless it has not started or has failed.
            Action current = actions != null && currentActionIndex < actions.Count ? actions[currentActionIndex] : null;
            if (current != null && (current.Status == Status.Running || current.Status == Status.Succeeded))
                current.Stop();
            for (int i = currentActionIndex - 1; i >= 0; i--)
                actions[i].Stop();
        }
    }
}
