using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Medium;
using SimpleJSON;

namespace ExperienceManager
{
    public class InitialState
    {
        /// <summary>
        /// Leading backslash makes this a file beside the executable once the folder is prefixed.
        /// </summary>
        string path = "\\initial.txt";

        public InitialState()
        {
            var folder = new FileInfo(new Uri(Assembly.GetEntryAssembly().GetName().CodeBase).AbsolutePath).Directory.FullName;
            // The code base URI escapes characters such as spaces (%20), so they are restored to
            // build a usable file path.
            folder = Uri.UnescapeDataString(folder);
            path = folder + path;
        }

        /// <summary>
        /// One action per non-empty line; returns null when the file is absent.
        /// </summary>
        public List<string> Get()
        {
            if(File.Exists(path))
                return File.ReadAllLines(path).Where(z => z != string.Empty && z.Length > 0).ToList();
            else
                return null;
        }
    }
}
