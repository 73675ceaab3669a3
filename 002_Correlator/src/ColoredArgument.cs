/*
 * View model for one argument: exposes its type name, title and the type's constants for display,
 * along with its bound value and the brush it is drawn with.
 */
using System.Collections.Generic;
using System.Windows.Media;

namespace Correlator
{
    public class ColoredArgument
    {
        public Library.Argument argument { get; protected set; }

        public string type { get { return argument.type.name; } }

        public string title { get { return argument.title; } }

        public List<string> constants { get { return argument.type.constants; } }
        public object binding { get; private set; }
        public ColoredArgument(Library.Argument argument, object binding, SolidColorBrush color)
        {
            this.color = color;
            this.binding = binding;

            this.argument = argument;
        }

        /// <summary>
        /// Used for newly dropped steps, whose arguments start unbound and red.
        /// </summary>
        public ColoredArgument(Library.Argument argument)
        {
            this.argument = argument;
            this.color = Brushes.Red;
        }

        public SolidColorBrush color { get; set;}
    }
}
