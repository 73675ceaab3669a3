/*
 * Runs the built documentation program in a throwaway folder tree and reads back the HTML pages it
 * writes. Run lays out the folders the program expects around its working folder, puts the HTML
 * templates beside it, writes action scripts and place prefabs, then waits for the process. Id,
 * Links and Cells load the pages as XML and find their parts by element id. Each test makes a
 * fresh root under the temp folder and deletes it in finally, so tests never share files.
 */
namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Xml.Linq;
    using Xunit;

    /// <summary>
    /// The 003 documentation program, run as its users run it: from a folder holding its
    /// templates, with the action scripts' folder as argument, writing into ../Docs.
    /// </summary>
    public class DocumentationTests
    {
        /// <summary>
        /// A script that uses every tag the pages show. Its list item holds three terms and a
        /// description, which become one params row. It also has two examples and an exception.
        /// </summary>
        const string Move = @"namespace Renlavex
{
    /// <summary>Walks to a place.</summary>
    /// <list>
    /// <item>
    /// <term>string</term>
    /// <term>place</term>
    /// <term>none</term>
    /// <description>Where to walk.</description>
    /// </item>
    /// </list>
    /// <example>Move(Bob, Door)</example>
    /// <example>Move(Ann, Bar)</example>
    /// <exception>Fails when the place is missing.</exception>
    public class Move { }
}";

        /// <summary>
        /// Lays out the program's folders under root (keeping the templates of an earlier run
        /// there), writes the action scripts and place prefabs, runs the program and returns the
        /// Docs folder it wrote to.
        /// </summary>
        static string Run(string root, Dictionary<string, string> actions, params string[] places)
        {
            var work = Path.Combine(root, "game", "tools", "run");
            var docs = Path.Combine(root, "game", "tools", "Docs");
            var actionDir = Path.Combine(root, "actions");
            // The tests place prefabs here and expect one page per prefab, so this is where the
            // program finds places relative to its working folder.
            var placeDir = Path.Combine(root, "Renlavex Unity Project", "Assets", "Prefabs", "Places");
            foreach (var dir in new[] { work, Path.Combine(docs, "Actions"), Path.Combine(docs, "Places"), actionDir, placeDir })
                Directory.CreateDirectory(dir);
            var exe = ChildProgram.Path("003_DocumentationUpdate", "DocumentationUpdate");
            // Templates are copied only when absent, because File.Copy without overwrite throws
            // when the target exists, as it does on a second Run over the same root.
            foreach (var template in Directory.GetFiles(Path.GetDirectoryName(exe), "*.html"))
                if (!File.Exists(Path.Combine(work, Path.GetFileName(template))))
                    File.Copy(template, Path.Combine(work, Path.GetFileName(template)));
            foreach (var action in actions)
                File.WriteAllText(Path.Combine(actionDir, action.Key + ".cs"), action.Value);
            foreach (var place in places)
                File.WriteAllText(Path.Combine(placeDir, place + ".prefab"), "%YAML 1.1\n");
            // The actions folder is quoted so that a temp path with spaces stays one argument. The
            // assertion fails the test if the program has not exited within the wait.
            using (var program = new ChildProgram(exe, "\"" + actionDir + "\"", work))
                Assert.True(program.WaitForExit(30000));
            return docs;
        }

        static XElement Id(string page, string id)
        {
            // First throws when no element carries that id, so a page missing a field fails at
            // this lookup. XDocument.Load also needs the page to be well-formed XML.
            return XDocument.Load(page).Descendants().First(e => (string)e.Attribute("id") == id);
        }

        static string[] Links(string page)
        {
            // Only anchors that sit directly under the "list" element count. They are sorted so
            // the checks do not depend on the order the program wrote them.
            return Id(page, "list").Elements("a").Select(a => (string)a.Attribute("href")).OrderBy(h => h).ToArray();
        }

        static string[] Cells(XElement row)
        {
            // An element's Value includes the text of nested elements, so each cell reads as plain
            // text.
            return row.Elements().Select(c => c.Value).ToArray();
        }

        [Fact]
        public void WritesAPagePerActionAndPlaceAndTheirGlossaries()
        {
            var root = Path.Combine(Path.GetTempPath(), "docs" + Guid.NewGuid().ToString("N"));
            try
            {
                // Wait is Move with only the class renamed, giving two action pages that the
                // glossary must both list.
                var docs = Run(root, new Dictionary<string, string> { { "Move", Move }, { "Wait", Move.Replace("class Move", "class Wait") } }, "Tavern");
                var page = Path.Combine(docs, "Actions", "Move.html");

                Assert.Equal(new[] { "Move.html", "Wait.html" }, Links(Path.Combine(docs, "Actions", "Actions.html")));
                Assert.Equal(new[] { "Tavern.html" }, Links(Path.Combine(docs, "Places", "Places.html")));
                Assert.Equal("Move", Id(page, "name").Value);
                Assert.Equal("Walks to a place.", Id(page, "summary").Value);
                var rows = Id(page, "params").Elements("tr").ToArray();
                // The item's row follows one other row. It reads "1", its number, then the three
                // terms and the description in order.
                Assert.Equal(2, rows.Length);
                Assert.Equal(new[] { "1", "string", "place", "none", "Where to walk." }, Cells(rows[1]));
                // Skip(1) drops the element before the examples, leaving one row per example tag,
                // in script order.
                var examples = Id(page, "examples").Elements().Skip(1).Select(Cells).ToArray();
                Assert.Equal(new[] { new[] { "Example", "Move(Bob, Door)" }, new[] { "Example", "Move(Ann, Bar)" } }, examples);
                Assert.Equal("Fails when the place is missing.", Id(page, "exception").Value);
                // A place page carries the places list too, here holding only Tavern.html.
                Assert.Equal(new[] { "Tavern.html" }, Links(Path.Combine(docs, "Places", "Tavern.html")));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void ASecondRunAddsNoLinkTwice()
        {
            var root = Path.Combine(Path.GetTempPath(), "docs" + Guid.NewGuid().ToString("N"));
            try
            {
                Run(root, new Dictionary<string, string> { { "Move", Move } }, "Tavern");
                // The second run finds the first run's pages in Docs and must not append its links
                // again.
                var docs = Run(root, new Dictionary<string, string> { { "Move", Move } }, "Tavern");

                // Move.html's own list must hold Move.html once, not once per run.
                Assert.Equal(new[] { "Move.html" }, Links(Path.Combine(docs, "Actions", "Move.html")));
                Assert.Equal(new[] { "Tavern.html" }, Links(Path.Combine(docs, "Places", "Tavern.html")));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void ReadsTagsSpreadOverLinesAndTheFirstSummary()
        {
            var root = Path.Combine(Path.GetTempPath(), "docs" + Guid.NewGuid().ToString("N"));
            try
            {
                // The class summary spans two lines and a method inside the class has a summary of
                // its own. The test expects only the class summary, with its lines joined by one
                // space: "Walks to" and "a place." give "Walks to a place.".
                var script = @"namespace Renlavex
{
    /// <summary>
    /// Walks to
    /// a place.
    /// </summary>
    /// <example>
    /// Move(Bob, Door)
    /// </example>
    /// <exception>
    /// Fails when the place is missing.
    /// </exception>
    public class Move
    {
        /// <summary>
        /// Starts the walk.
        /// </summary>
        void OnStart() { }
    }
}";
                var page = Path.Combine(Run(root, new Dictionary<string, string> { { "Move", script } }), "Actions", "Move.html");

                Assert.Equal("Walks to a place.", Id(page, "summary").Value);
                Assert.Equal(new[] { new[] { "Example", "Move(Bob, Door)" } }, Id(page, "examples").Elements().Skip(1).Select(Cells).ToArray());
                Assert.Equal("Fails when the place is missing.", Id(page, "exception").Value);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void AScriptWithoutDocCommentsGetsItsNameOnly()
        {
            var root = Path.Combine(Path.GetTempPath(), "docs" + Guid.NewGuid().ToString("N"));
            try
            {
                // A class with no doc comments, and no places passed.
                var docs = Run(root, new Dictionary<string, string> { { "Plain", "namespace Renlavex\n{\n    public class Plain { }\n}\n" } });
                var page = Path.Combine(docs, "Actions", "Plain.html");

                Assert.Equal("Plain", Id(page, "name").Value);
                // The summary element is empty rather than missing, since Id would throw on a
                // missing one.
                Assert.Equal("", Id(page, "summary").Value);
                // The params table keeps only the row that item rows would follow.
                Assert.Single(Id(page, "params").Elements());
                // The examples table likewise keeps only its leading element.
                Assert.Single(Id(page, "examples").Elements());
                Assert.Equal("", Id(page, "exception").Value);
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
