/*
 * Rebuilds HTML documentation pages for actions and places from the files in two source folders.
 * Main picks the folders, with an optional first argument replacing only the action folder, and
 * calls Generate. Generate adds a link for each source file to a glossary page and to a page
 * template. It then overwrites one page per entry with the template. For actions, Decompose reads
 * the file's triple-slash comments into an Action, and the Update methods append that content to
 * elements located by their id attribute. Place pages are rewritten from the template and saved
 * with no added content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace DocumentationUpdate
{
    class Program
    {
        /// <summary>
        /// These relative output folders resolve against the working directory, as do the template
        /// and glossary names loaded in Generate.
        /// </summary>
        private const string actionsDestination = "../Docs/Actions/";
        private const string placesDestination = "../Docs/Places/";

        static void Main(string[] args)
        {
            // The default source folders are relative to the working directory; args[0] replaces
            // the action folder, and the places folder is always this default.
            string actionDocs = "../../../Renlavex Unity Project/Assets/Scripts/ExperienceManager/Actions";
            string placeDocs = "../../../Renlavex Unity Project/Assets/Prefabs/Places";
            if (args.Length > 0)
            {
                actionDocs = args[0];
            }
            Generate(actionDocs, placeDocs);
        }

        static void Generate(string actionDocs, string placeDocs)
        {
            var actionGlossary = XDocument.Load("Actions.html");
            var actionTemplate = XDocument.Load("ActionTemplate.html");
            List<string> documentedActions = new List<string>();
            // Finds the first element whose id is "list"; if the page has none this is null, and
            // the Add below throws NullReferenceException.
            var actionList = actionGlossary.Descendants().FirstOrDefault(z => (z.Attributes().Any(a => a.Name == "id") && z.Attribute("id").Value == "list"));
            var templateList = actionTemplate.Descendants().FirstOrDefault(z => (z.Attributes().Any(a => a.Name == "id") && z.Attribute("id").Value == "list"));
            foreach (string dir in Directory.GetFiles(actionDocs))
            {
                // The test checks the whole path, case-sensitively, so every path containing
                // "meta" anywhere is skipped, not only .meta files.
                if (dir.Contains("meta")) continue;
                string filename = Path.GetFileNameWithoutExtension(dir);
                documentedActions.Add(filename);
                var newElement = NewAction(filename);
                // The glossary gets the link on every run, while the template gets it only if no
                // existing child deep-equals it (same name, attributes and text).
                actionList.Add(newElement);
                if (!templateList.Elements().Any(z => XNode.DeepEquals(z, newElement))) templateList.Add(newElement);
            }
            actionGlossary.Save("../Docs/Actions/Actions.html");
            // The template is saved with the new links, which CreateActionFile then copies; a link
            // kept from an earlier run is not added again.
            actionTemplate.Save("ActionTemplate.html");
            foreach (string item in documentedActions)
            {
                CreateActionFile(item);
                // The source is reread as name + ".cs" joined with a backslash, so a listed file
                // with another extension throws FileNotFoundException here.
                Action action = Decompose(item, File.ReadAllLines(actionDocs + "\\" + item + ".cs"));
                // The page was just overwritten with the template, so each run fills a fresh copy
                // rather than adding to the previous run's content.
                var destinationFile = XDocument.Load(actionsDestination + item + ".html");
                UpdateName(destinationFile, action); 
                UpdateSummary(destinationFile, action, item);
                UpdateParameters(destinationFile, action, item);
                UpdateExamples(destinationFile, action, item);
                UpdateException(destinationFile, action, item);
                destinationFile.Save(actionsDestination + item + ".html");
            }
            var placeGlossary = XDocument.Load("Places.html");
            var placeTemplate = XDocument.Load("PlaceTemplate.html");
            List<string> documentedPlaces = new List<string>();
            // The action variables are reused here for the places glossary and template lists.
            actionList = placeGlossary.Descendants().FirstOrDefault(z => (z.Attributes().Any(a => a.Name == "id") && z.Attribute("id").Value == "list"));
            templateList = placeTemplate.Descendants().FirstOrDefault(z => (z.Attributes().Any(a => a.Name == "id") && z.Attribute("id").Value == "list"));
            foreach (string dir in Directory.GetFiles(placeDocs))
            {
                if (dir.Contains("meta")) continue;
                string filename = Path.GetFileNameWithoutExtension(dir);
                documentedPlaces.Add(filename);
                var newElement = NewPlace(filename);
                actionList.Add(newElement);
                if (!templateList.Elements().Any(z => XNode.DeepEquals(z, newElement))) templateList.Add(newElement);
            }
            placeGlossary.Save("../Docs/Places/Places.html");
            placeTemplate.Save("PlaceTemplate.html");
            foreach (string item in documentedPlaces)
            {
                CreatePlaceFile(item);
                Decompose(item, File.ReadAllLines(placeDocs + "\\" + item + ".prefab"));
                var destinationFile = XDocument.Load(placesDestination + item + ".html");
                Console.WriteLine("Loading document for " + item);
                destinationFile.Save(placesDestination + item + ".html");
            }
        }

        /// <summary>
        /// Both branches leave the page equal to the current template; the existence check is
        /// needed because File.Copy without overwrite throws when the destination exists.
        /// </summary>
        private static void CreatePlaceFile(string filename)
        {
            if (!File.Exists(placesDestination + filename + ".html"))
            {
                File.Copy("PlaceTemplate.html", placesDestination + filename + ".html");
            }
            else
            {
                File.WriteAllText(placesDestination + filename + ".html", File.ReadAllText("PlaceTemplate.html"));
            }
        }

        /// <summary>
        /// Same as CreatePlaceFile, for action pages; it must run after the template is saved so
        /// the new links are copied.
        /// </summary>
        private static void CreateActionFile(string filename)
        {
            if (!File.Exists(actionsDestination + filename + ".html"))
            {
                File.Copy("ActionTemplate.html", actionsDestination + filename + ".html");
            }
            else
            {
                File.WriteAllText(actionsDestination + filename + ".html", File.ReadAllText("ActionTemplate.html"));
            }
        }

        private static void UpdateName(XDocument doc, Action action)
        {
            // Appends the name as text after whatever the template element already holds.
            Get("name", doc).Add(action.name);
        }

        private static XElement Get(string id, XDocument doc)
        {
            // Checking for the id attribute first stops Attribute("id") returning null; the result
            // is null when no element matches.
            return doc.Descendants().FirstOrDefault(z => ( z.Attributes().Any(a => a.Name == "id") && z.Attribute("id").Value == id) );
        }

        private static void UpdateExamples(XDocument doc, Action action, string item)
        {
            XElement root = Get("examples", doc);
            // The first child of the examples element is the model row and stays in place; First
            // throws if the element is empty.
            XElement model = root.Elements().First(); 
            foreach (string ex in action.examples)
            {
                XElement newOne = new XElement(model);
                // RemoveAll also strips the cell's attributes before the "Example" label is set.
                newOne.Elements().First().RemoveAll();
                newOne.Elements().First().Add("Example");
                newOne.Elements().Last().Add(ex);
                // The last cell's id would otherwise be copied into every row; this throws if that
                // cell has no id.
                newOne.Elements().Last().Attribute("id").Remove();
                root.Add(newOne);
            }
        }

        private static void UpdateException(XDocument doc, Action action, string item)
        {
            Get("exception", doc).Add(action.exception);
        }

        private static void UpdateParameters(XDocument doc, Action action, string item)
        {
            XElement root = Get("params", doc);
            // Rows are numbered from 1, and each row holds five cells: number, type, name, default
            // and description; a null field gives an empty cell.
            int i = 1;
            foreach (Parameter par in action.parameters)
            {
                XElement tr = new XElement(XName.Get("tr"));
                tr.Add(new XElement(XName.Get("td"), i++));
                tr.Add(new XElement(XName.Get("td"), par.type));
                tr.Add(new XElement(XName.Get("td"), par.name));
                tr.Add(new XElement(XName.Get("td"), par.def));
                tr.Add(new XElement(XName.Get("td"), par.description));
                root.Add(tr);
            }
        }

        private static void UpdateSummary(XDocument doc, Action action, string item)
        {
            // If no summary was found this adds null, which XContainer.Add ignores.
            Get("summary", doc).Add(action.summary);
        }

        private static Action Decompose(string name, string[] v)
        {
            // Keeping only triple-slash lines means the indexes below step through comment lines
            // alone.
            v = v.Where(z => z.TrimStart().StartsWith("///")).ToArray();
            Action action = new Action(name);
            for (int i = 0; i < v.Length; i++)
            {
                // A tag left open on its line takes in the following doc lines up to its closing tag.
                string open = new[] { "summary", "exception", "example" }.FirstOrDefault(z => v[i].Contains("<" + z + ">") && !v[i].Contains("</" + z + ">"));
                // For example "/// <summary>", "/// Walks to", "/// </summary>" becomes "///
                // <summary> Walks to </summary>" in the last of the three slots, and i moves
                // there; an unclosed tag stops at the final line.
                while (open != null && !v[i].Contains("</" + open + ">") && i + 1 < v.Length) { v[i + 1] = v[i] + " " + v[i + 1].Trim().Substring(3).Trim(); i++; }
                // Only the file's first summary is kept; later ones describe the class's members.
                if (v[i].Contains("<summary>") && action.summary == null) { action.summary = Get(v[i]); }
                else if (v[i].Contains("<item>") && !v[i].Contains("</item>"))
                {
                    // An opening item line must be followed by four comment lines in the order
                    // type, name, default, description; i skips past all four, and fewer remaining
                    // lines throw IndexOutOfRangeException.
                    action.parameters.Add(new Parameter()
                    {
                        type = Get(v[++i]),
                        name = Get(v[++i]),
                        def = Get(v[++i]),
                        description = Get(v[++i])
                    });
                }
                else if (v[i].Contains("<exception>")) { action.exception = Get(v[i]); }
                else if (v[i].Contains("<example>")) { action.examples.Add(Get(v[i])); }
            }
            // A later exception line replaces an earlier one, while examples accumulate in file
            // order.
            return action;
        }

        /// <summary>
        /// Throws ArgumentOutOfRangeException when no '&lt;' follows the first '&gt;', for example
        /// on a line with no tags.
        /// </summary>
        private static string Get(string v)
        {
            // Takes the text between the first '>' and the last '<' on one line, trimmed, so "///
            // <summary>Walks</summary>" gives "Walks". Decompose joins a tag split over lines into
            // one line first.
            return v.Substring(v.IndexOf('>') + 1, v.LastIndexOf('<') - v.IndexOf('>') - 1).Trim();
        }

        private static XElement NewAction(string filename)
        {
            // The link text is the file name and its href is the page name that CreateActionFile
            // writes beside the glossary.
            return new XElement(XName.Get("a"), new XAttribute("href", filename + ".html"), new XAttribute(XName.Get("class"), "list-group-item"), filename);
        }

        private static XElement NewPlace(string filename)
        {
            return new XElement(XName.Get("a"), new XAttribute("href", filename + ".html"), new XAttribute(XName.Get("class"), "list-group-item"), filename);
        }

        /// <summary>
        /// Holds one source file's parsed documentation; both lists start empty so the Update loops
        /// simply add nothing, while summary and exception stay null if absent.
        /// </summary>
        public class Action
        {
            public Action(string name)
            {
                this.name = name;
                parameters = new List<Parameter>();
                examples = new List<string>();
            }
            public string name { get; set; }
            public string summary { get; set; }
            public List<Parameter> parameters { get; set; }
            public string exception { get; set; }
            public List<string> examples { get; set; }
        }

        /// <summary>
        /// One parameter row; def holds the default value text shown in the fourth cell.
        /// </summary>
        public class Parameter
        {
            public string type { get; set; }
            public string name { get; set; }
            public string description { get; set; }
            public string def { get; set; }
        }
    }
}
