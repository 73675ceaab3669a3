/*
 * Wraps a UAction for display, giving each of its arguments a ColoredArgument whose brush shows
 * how it is bound.
 */
using System.Collections.Generic;
using System.Linq;
using Library;
using System.Windows.Media;

namespace Correlator
{
    public class ColoredUAction
    {
        public bool primary { get { return uaction.primary; } set { uaction.primary = value; } }
        public UAction uaction { get; private set; }
        public string name { get { return uaction.action.name; } }

        public IEnumerable<ColoredArgument> args { get; private set; }

        public ColoredUAction(MicroAction action)
        {
            uaction = new UAction(action);
            // Select is not materialised, so each enumeration of args builds new ColoredArgument
            // objects.
            args = uaction.action.args.Select(z => new ColoredArgument(z));
        }

        public ColoredUAction(ColoredAction macro, UAction micro)
        {
            uaction = micro;
            int tester = 0;
            // Binding "2" takes macro.args[2]'s brush, binding "fast" gives light green, and an
            // unbound argument is red.
            args = micro.boundArguments.Select(z => new ColoredArgument(z.argument,z.binding,z.bound ? int.TryParse((z.binding).ToString(),out tester) ? macro.args[int.Parse(z.binding.ToString())].color : Brushes.LightGreen : Brushes.Red));
        }
    }
}
