/*
 * Wraps an argument with a binding that starts at -1, meaning unbound; a non-negative int or any
 * non-null string marks it bound.
 */
namespace Library
{
	public class BoundArgument
	{
		public object binding
		{
			get;
			private set;
		}

		public bool bound
		{
			get
			{
				// A null binding fails both type tests and gives false.
				if (this.binding is int)
					return (int)this.binding >= 0;
				else if (this.binding is string)
					return (string)this.binding != null;
				else
					return false;
			}
		}

		public Argument argument
		{
			get;
			private set;
		}

		public BoundArgument(Argument argument)
		{
			this.argument = argument;
			this.binding = -1;
		}

		public BoundArgument(BoundArgument bound_argument)
		{
			// The copy gets a new Argument with a new id, and its binding is reset rather than
			// carried over.
			this.argument = new Argument(bound_argument.argument);
			this.binding = -1;
		}

		public void Binding(int binding = -1)
		{
			this.binding = binding;
		}

		public void Binding(string binding = "")
		{
			this.binding = binding;
		}
	}
}
