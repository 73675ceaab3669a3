/*
 * Attribute that describes an action class: its script name, an ActionType category and the
 * ordered kinds of its arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renlavex.Actions
{
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class Signature : Attribute
    {
        public enum ActionType
        {
            basic,
            customization,
            input,
            UI
        }
        public enum ArgType
        {
            entity, character, item, furniture, portal, place, @string
        }

        public string name { get; set; }
        public List<ArgType> args { get; set; }
        public ActionType type { get; set; }

        public Signature(string name, ActionType type, params ArgType[] args)
        {
            // The params array is copied into a list, so a call with no ArgType values yields an
            // empty list.
            this.args = args.ToList();
            this.type = type;
            this.name = name;
        }
    }
}
