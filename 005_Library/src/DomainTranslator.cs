using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Text.RegularExpressions;

namespace Library
{
	public class DomainTranslator : Translator
	{
		public DomainTranslator(string path) : base(path)
		{ }

		public IEnumerable<string> GetAgents(string agent)
		{
			if (collection != null)
			{
				// Keeps lines naming any child of the given type before a ':' that a ';' follows;
				// throws if that type is not in the collection.
				var lines = File.ReadAllLines(path).Where(z => z.IndexOf(';') > z.IndexOf(':') && collection[agent].Children.Any(x => z.Split(':')[0].TrimEnd() == x.name)).ToList();

				foreach (var line in lines)
				{
					// Takes the text between the first ':' and the first ';', trimmed, so "a : b;"
					// yields "b".
					yield return line.Substring(line.IndexOf(':') + 1, line.IndexOf(';') - 1 - line.IndexOf(':')).Trim();
				}
			}
		}

		protected override IEnumerable<Library.Action> Actions()
		{
			if (!File.Exists(this.path))
			{
				yield break;
			}

			var lines_of_file = File.ReadAllLines(this.path).Where(z => z.StartsWith("action") || z.StartsWith("axiom")).ToList();
			foreach (var line in lines_of_file)
			{
				// Words alternate after the keyword and name: type, then title.
				var matches = Regex.Matches(line, @"([A-Za-z0-9_]+)");

				if (matches.Count < 2)
				{
					// A short line is skipped.
					continue;
				}

				var parameters = new List<Argument>();
				for (int i = 2; i < matches.Count; i = i + 2)
				{
					// An odd count of parameter words throws here, because matches[i+1] is out of
					// range.
					parameters.Add(new Library.Argument(this.collection[matches[i].Value], matches[i+1].Value));
				}

				yield return new MacroAction(matches[1].Value, parameters);
			}
		}
	}
}
