/*
 * Wraps a fixed list of actions as a MultiAction so it can be nested inside other action lists.
 * GetActions returns the stored list as given.
 */
using System.Collections.Generic;
using System.Linq;

namespace Renlavex.Actions
{
    public class Sequence : MultiAction
    {
        List<Action> actions;
        public override string Name => "Sequence";

        public override int ArgumentCount => 0;

        /// <summary>
        /// Null entries are left out of the argument strings but stay in the action list.
        /// </summary>
        public Sequence(params Action[] actions)
            : base(actions.Where(z => z != null).Select(z => z.ToString()).ToArray())
        {
            this.actions = actions.ToList();
        }


        protected override List<Action> GetActions()
        {
            return actions;
        }
    }
}
