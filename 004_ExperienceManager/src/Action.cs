/*
 * Holds an action's name, integer arguments and primary flag. The setters are private, so in the
 * code here values come only from the constructor.
 */
using System;
using System.Collections.Generic;

namespace ExperienceManager
{
    public class Action
    {
        internal string name { get; private set; }
        internal List<int> args { get; private set; }
        internal bool primary { get; private set; }

        public Action(string name, List<int> args, bool primary = false)
        {
            this.name = name;
            this.args = args;
            this.primary = primary;
        }
    }
}
