namespace Tests
{
    using System.IO;
    using Library;

    /// <summary>
    /// A domain file and a folder of action scripts written once for all tests. The library keeps
    /// one type collection for every translator, so it is filled here from the domain file before
    /// any action folder is read.
    /// </summary>
    static class Domain
    {
        public static readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        public static readonly string File = Path.Combine(Folder, "domain.txt");
        public static readonly string Actions = Path.Combine(Folder, "actions");

        static Domain()
        {
            Directory.CreateDirectory(Actions);
            System.IO.File.WriteAllLines(File, new[]
            {
                "type character : entity;",
                "type knight : character;",
                "type item : entity;",
                "character : Tom;",
                "knight : Lancelot;",
                "knight : Galahad;",
                "item : Sword;",
                "action take(character c, item i);",
                "axiom alive(character c);",
            });
            Script("WalkTo.cs", "character", "entity");
            Script("Take.cs", "character", "item");
            Script("Joust.cs", "knight");
            System.IO.File.WriteAllText(Path.Combine(Actions, "Take.cs.meta"), "guid: 0");
            new DomainTranslator(File).GetActions();
        }

        static void Script(string name, params string[] types)
        {
            var lines = new System.Collections.Generic.List<string> { "public class " + Path.GetFileNameWithoutExtension(name) + " {" };
            foreach (var type in types)
                lines.Add("    /// <type>" + type + "</type>");
            lines.Add("}");
            System.IO.File.WriteAllLines(Path.Combine(Actions, name), lines);
        }
    }
}
