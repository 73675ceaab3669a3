using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Renlavex.Actions;
using System.Reflection;
using System.Runtime.Serialization;

namespace Renlavex.Api
{
    /// <summary>
    /// Maps an action name to its type so text commands can be turned into action instances by
    /// reflection.
    /// </summary>
    class ActionParser
    {
        private Dictionary<string, Type> actionTypes = new Dictionary<string, Type>();

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Renlavex.Api.ActionParser"/> class.
        /// </summary>
        public ActionParser() { }

        /// <summary>
        /// Registers the specified action
        /// </summary>
        /// <typeparam name="T">The type for which to register.</typeparam>
        /// <exception cref="Exception">Thrown when an action with the same name is already registered</exception>
        internal void Register<T>() where T : Renlavex.Actions.Action
        { Register(typeof(T)); }

        /// <summary>
        /// Registers the specified action.
        /// </summary>
        /// <param name="type">The type for which to register.</param>
        /// <exception cref="System.Exception">Thrown when an action with the same name is already registered.</exception>
        internal void Register(Type type)
        {
            // A type already registered is skipped, so registering it twice is harmless.
            if (!actionTypes.ContainsValue(type))
            {
                // Builds the object without running a constructor, only to read its Name, so Name
                // must not depend on constructor state.
                Renlavex.Actions.Action obj = FormatterServices.GetUninitializedObject(type) as Renlavex.Actions.Action;
                // Two different types with the same Name are rejected; the first registration wins
                // and the exception leaves the map unchanged.
                if (actionTypes.ContainsKey(obj.Name))
                    throw new Exception("An action with the same name already exists: " + obj.Name);
                actionTypes.Add(obj.Name, type);
            }
        }

        /// <summary>
        /// Parses the specified action string.
        /// </summary>
        /// <param name="actionString">The action string which to parse.</param>
        /// <returns>An action.</returns>
        internal Renlavex.Actions.Action Parse(string actionString)
        {
            // Expects "verb Name(args)", for example "start WalkTo(Tom, Gate)" gives Name "WalkTo"
            // and args "Tom, Gate". With no match the groups are empty and the lookup below
            // returns null.
            Match m = Regex.Match(actionString, @"(\w+)\s(\w+)\(([\s\S]*)\)");
            string action = m.Groups[2].Value;
            // A quoted token keeps its spaces and commas as one argument; the unquoted character
            // class runs from A to z, so it also takes the few symbols between the two letter
            // ranges.
            MatchCollection temp = Regex.Matches(m.Groups[3].Value, @"'[^']+'|[a-zA-z0-9.-]+");
            string[] param = new string[temp.Count];
            for (int i = 0; i < temp.Count; i++)
                param[i] = temp[i].Value.Replace("'", string.Empty).Trim();
            if (actionTypes.ContainsKey(action))
            {
                Renlavex.Actions.Action actionResult = null;
                // Arguments are passed as one string array, so the type needs a constructor taking
                // string[].
                if (param.Length > 0)
                    actionResult = Activator.CreateInstance(actionTypes[action], new object[] { param }) as Renlavex.Actions.Action;
                else if (actionTypes[action].GetConstructor(System.Type.EmptyTypes) != null)
                    actionResult = Activator.CreateInstance(actionTypes[action]) as Renlavex.Actions.Action;
                // Null when there are no arguments and the type has no parameterless constructor.
                return actionResult;
            }
            else
                return null;
        }
    }
}
