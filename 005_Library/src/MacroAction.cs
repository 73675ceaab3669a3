/*
 * Concrete Action for macro steps; the name-only constructor gives an empty argument list, while
 * the others copy the given arguments.
 */
using System.Collections.Generic;

namespace Library
{
	public class MacroAction : Action
	{
		public MacroAction()
		{ }

		public MacroAction(string name, IEnumerable<Type> args) : base(name, args)
		{ }

		public MacroAction(string name, IEnumerable<Argument> args = null) : base(name, args)
		{ }

		public MacroAction(string name) : base(name, new List<Argument>())
		{ }
	}
}
