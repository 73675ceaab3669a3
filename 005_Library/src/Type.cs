using System.Collections.Generic;
using System.Linq;

namespace Library
{
	public class Type
	{
		public string name
		{
			get;
			private set;
		}

		/// <summary>
		/// Instance names declared for this type in the domain file.
		/// </summary>
		public List<string> constants
		{
			get;
			private set;
		}

		/// <summary>
		/// Direct subtypes.
		/// </summary>
		public List<Type> Children
		{
			get;
			private set;
		}

		public Type(string name)
		{
			this.name = name;
			this.constants = new List<string>();
			this.Children = new List<Type>();
		}

		/// <summary>
		/// Adds constants, trimmed of the spaces the domain file puts around them.
		/// </summary>
		public void Add(IEnumerable<string> constants)
		{
			this.constants.AddRange(constants.Select(z => z.Trim()));
		}

		public void Add(Type child)
		{
			this.Children.Add(child);
		}

		/// <summary>
		/// True when the given type is this type or a descendant of it, at any depth.
		/// </summary>
		public bool Matches(Type type)
		{
			return type == this || this.Children.Any(z => z.Matches(type));
		}
	}
}
