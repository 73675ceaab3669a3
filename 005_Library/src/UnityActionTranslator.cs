/*
 * Reads a folder in which each file becomes a micro action named after the file, with one argument
 * for each line containing '<type>'. Files whose path contains 'meta' are skipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace Library
{
	public class UnityActionTranslator : Translator
	{
		public UnityActionTranslator(string path) : base(path)
		{ }

		private Argument ParseArgument(string z)
		{
			// The type name is the text between the first '>' and the last '<', so
			// '<type>Robot</type>' gives 'Robot', which is looked up case-insensitively and given
			// no title.
			return new Argument(this.collection[z.Substring(z.IndexOf('>') + 1, z.LastIndexOf('<') - z.IndexOf('>') - 1)], "");
		}

		protected override IEnumerable<Library.Action> Actions()
		{
			if (!Directory.Exists(this.path))
			{
				yield break;
			}

			var paths = Directory.GetFiles(this.path);
			for (int i = 0; i < paths.Length; i++)
			{
				var path = paths[i];

				// The test covers the full path, so 'meta' in a folder name skips that file too.
				if (path.Contains("meta"))
				{
					continue;
				}

				// The name is the file name without folder or extension.
				yield return
					new MicroAction(Path.GetFileNameWithoutExtension(path),
					File.ReadAllLines(path).Where(z => z.Contains("<type>")).Select(this.ParseArgument).ToList());
			}
		}
	}
}
