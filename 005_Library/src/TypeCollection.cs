/*
 * Keeps types in insertion order, and Add refuses a duplicate name. Lookup works by position, by
 * case-sensitive name that may return null, or by case-insensitive name that throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Library
{
	public class TypeCollection
	{
		List<Type> types;

		public Type this[int index]
		{
			get
			{
				return this.types[index];
			}
		}

		public Type this[string name]
		{
			get
			{
				// For example, 'Robot' finds a type named 'robot'; a name with no match throws
				// instead of returning null.
				return this.types.FirstOrDefault(z => z.name.ToLower().Equals(name.ToLower())) ?? throw new Exception("'" + name + "' type does not exist in the domain file");
			}
		}

		public TypeCollection()
		{
			this.types = new List<Type>();
		}

		public Type Get(string name)
		{
			return this.types.FirstOrDefault(z => z.name.Equals(name));
		}

		public bool Add(string name)
		{
			if (this.types.Any(z => z.name.Equals(name)))
				return false;

			this.types.Add(new Type(name));
			return true;
		}
	}
}
