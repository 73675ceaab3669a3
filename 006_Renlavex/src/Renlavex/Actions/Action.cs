/*
 * Defines the base for scripted actions: each holds string arguments and a Status that moves from
 * Ready to Running on Start, then to Succeeded or Failed. The runner calls Start, Update and Stop,
 * while subclasses report their outcome with Succeed or Fail from inside their hooks. Every
 * transition checks the current status, throws on an illegal move, and otherwise sets the new
 * status and calls the matching On hook.
 */
using Renlavex.Entities;
using System.Linq;
using UnityEngine;

namespace Renlavex.Actions
{
    public abstract class Action
    {
        public Status Status { get; private set; }
        /// <summary>
        /// Starts as the action itself; WalkTo passes it to its lock check.
        /// </summary>
        public Action root;
        public abstract string Name { get; }
        public abstract int ArgumentCount { get; }

        protected readonly string[] Arguments;

        /// <summary>
        /// Extra arguments beyond ArgumentCount are allowed, but fewer throw
        /// ActionArgumentException. ArgumentCount is read here, during base construction, so an
        /// override must not depend on subclass fields, which are not set yet.
        /// </summary>
        public Action(params string[] arguments)
        {
            root = this;
            Arguments = arguments;
            if (ArgumentCount > arguments.Length)
                throw new ActionArgumentException($"{this} does not have {ArgumentCount} arguments.");
        }

        /// <summary>
        /// Quotes arguments that contain spaces, e.g. WalkTo with Bob and the inn prints
        /// WalkTo(Bob, 'the inn'); a null argument adds nothing between its commas.
        /// </summary>
        public override string ToString()
        {
            var s = Name + "(";
            if (Arguments != null)
            {
                for (var i = 0; i < Arguments.Length; i++)
                {
                    if (i != 0) s += ", ";
                    if (Arguments[i] != null && Arguments[i].Contains(" "))
                        s += $"'{Arguments[i]}'";
                    else s += Arguments[i];
                }
            }
            return s + ")";
        }

        internal void Start()
        {
            // Status becomes Running before OnStart runs, so OnStart may call Succeed or Fail
            // directly.
            if (Status == Status.Ready)
            { 
                Status = Status.Running; 
                OnStart(); 
            }
            else throw new System.Exception($"The status for action \"{this}\" has already been set to {Status} and cannot be changed to {Status.Running}.");
        }

        internal void Stop()
        {
            // Stop also accepts a succeeded action and marks it Failed, calling OnStop rather than
            // OnFail, so subclasses undo their effect in OnStop.
            if (Status == Status.Running || Status == Status.Succeeded)
            { 
                Status = Status.Failed; 
                OnStop(); 
            }
            else throw new System.Exception($"The status for action \"{this}\" has already been set to {Status} and cannot be changed to {Status.Failed}.");
        }

        protected void Succeed()
        {
            if (Status == Status.Running)
            { 
                Status = Status.Succeeded; 
                OnSucceed(); 
            }
            else throw new System.Exception($"The status for action \"{this}\" has already been set to {Status} and cannot be changed to {Status.Succeeded}.");
        }

        protected void Fail()
        {
            if (Status == Status.Running)
            { 
                Status = Status.Failed; 
                OnFail();
            }
            else throw new System.Exception($"The status for action \"{this}\" has already been set to {Status} and cannot be changed to {Status.Failed}.");
        }

        internal void Update() { if (Status == Status.Running) OnUpdate(); }

        protected virtual void OnStart() { }
        protected virtual void OnSucceed() { }
        protected virtual void OnFail() { }
        protected virtual void OnFail(int line = 0) => Debug.LogError($"Action {Name} failed at line {line}");

        protected virtual void OnStop() { }
        protected virtual void OnUpdate() { }
    }

    public class ActionArgumentException : System.ArgumentException
    {
        public ActionArgumentException(string message) : base($"Not enough action arguments for {message}") { }
    }
}
