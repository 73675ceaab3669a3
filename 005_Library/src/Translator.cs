using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;

namespace Library
{
	public abstract class Translator
	{
		protected string path;

		/// <summary>
		/// Static, so every translator shares the first collection built, whatever its path.
		/// </summary>
		static TypeCollection _collection;
		protected TypeCollection collection
		{
			get
			{
				// A missing file gives null; a null result is not cached, so the file is read again
				// on each access.
				return _collection ?? (_collection = File.Exists(this.path) ? this.GetTypes() : null);
			}
		}

		protected abstract IEnumerable<Action> Actions();

		public Translator(string path)
		{
			this.path = path;
		}

		public List<Action> GetActions()
		{
			if (collection == null)
				return null;
			else
				return this.Actions().ToList();
		}

		public TypeCollection GetTypes()
		{
			var linked_list = new TypeCollection();

			// Type lines look like "type name : parent, ..."; commas and semicolons are stripped
			// before splitting on spaces.
			var lines_of_file = File.ReadAllLines(path).ToList();
			var lines_of_types = lines_of_file.Where(z => z.StartsWith("type")).ToList();

			foreach (var line_of_types in lines_of_types)
			{
				var words = line_of_types.Replace(",", string.Empty).Replace(";", string.Empty).Split(' ');
				linked_list.Add(words[1]);
				// Instance lines name the type before ':', have a ';' after it and no '('; the text
				// after ':' loses its last character, the trailing ';'.
				linked_list[words[1]].Add(lines_of_file.Where(z => z.IndexOf(';') > z.IndexOf(':') && z.Split(':')[0].TrimEnd() == words[1] && !z.Contains('(')).Select(z => z.Substring(z.IndexOf(':') + 1, z.Length - 2 - z.IndexOf(':'))));
			}

			// Runs as a second pass so every declared type exists before parents are linked.
			foreach (var line_of_types in lines_of_types)
			{
				var words = line_of_types.Replace(",", string.Empty).Replace(";", string.Empty).Split(' ');

				// Words from index 3 on are parents, after "type", the name and ':'.
				for (int i = 3; i < words.Length; i++)
				{
					linked_list.Add(words[i]);
					// Add above always creates the name, so this null test never succeeds.
					if (linked_list[words[i]] == null)
						return null;
					linked_list[words[i]].Add(linked_list[words[1]]);
				}
			}

			return linked_list;
		}
	}
}
