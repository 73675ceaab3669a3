/*
 * Wraps a Library action with one ColoredArgument per argument, each taking the next brush from
 * Colors; the name-only constructor builds a MacroAction and leaves args unset.
 */
using System.Collections.Generic;
using System.Linq;
using Library;

namespace Correlator
{
    public class ColoredAction
    {
        public Action action { get; set; }

        public string name { get { return action.name; } }

        public List<ColoredArgument> args { get; private set; }
        public ColoredAction(Action action)
        {
            this.action = action;
            args = action.args.Select(z => new ColoredArgument(z, null, Colors.Get())).ToList();
        }

        public ColoredAction(string name)
        {
            action = new MacroAction(name);
        }
    }
}
