using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using ExperienceManager;

namespace Medium
{
    /// <summary>
    /// Expands plot actions into game commands with the bindings file beside the executable and
    /// keeps the game's icons in step with the player's offered actions.
    /// </summary>
    public class Database
    {
        private Sequencer sequencer;
        private List<string> offered = new List<string>();

        public Database()
        {
            var folder = new FileInfo(new Uri(Assembly.GetEntryAssembly().GetName().CodeBase).AbsolutePath).Directory.FullName;
            string player;
            sequencer = new JsonReader().Parse(Uri.UnescapeDataString(folder) + "\\bindings.json", out player);
        }

        /// <summary>
        /// With playerActions, the first of them that the input line key selects (null when none
        /// does); without, the label key itself.
        /// </summary>
        public Sequence Get(string key, List<string> playerActions)
        {
            var label = playerActions == null ? key : playerActions.FirstOrDefault(z => Selects(key, z));
            if (label == null)
                return null;
            int primary;
            var commands = sequencer.Fetch(label, out primary);
            // A label whose operator has no binding is sent as it is.
            return commands == null ? new Sequence(key, new[] { label }, 0) : new Sequence(key, commands, primary);
        }

        /// <summary>
        /// The icon commands that make the game offer exactly these player actions.
        /// </summary>
        public List<string> Update(List<string> playerActions)
        {
            var commands = offered.Except(playerActions).Select(z => Icon(z, false))
                .Concat(playerActions.Except(offered).Select(z => Icon(z, true)))
                .Where(z => z != null).ToList();
            offered = playerActions;
            return commands;
        }

        public void Initialize(List<string> list)
        {
            offered = new List<string>();
        }

        /// <summary>
        /// The icon for the label's operator on its first argument after the agent, e.g.
        /// "Take(Player, Cup1)" gives "EnableIcon(Take, Take, Cup1)"; null when there is no such
        /// argument.
        /// </summary>
        private static string Icon(string label, bool enable)
        {
            var parts = label.Split('(', ',', ')').Select(z => z.Trim()).ToList();
            if (parts.Count < 3 || parts[2] == string.Empty)
                return null;
            return enable ? string.Format("EnableIcon({0}, {0}, {1})", parts[0], parts[2]) : string.Format("DisableIcon({0}, {1})", parts[0], parts[2]);
        }

        /// <summary>
        /// An input line, with "input" dropped, selects a label when its first token is the label's
        /// operator (any case) and its other tokens are all among the label's tokens, e.g.
        /// "input go(Home.Door)" selects "go(Player, Home.Door)".
        /// </summary>
        internal static bool Selects(string key, string label)
        {
            var keys = Tokens(key).SkipWhile((z, i) => i == 0 && z == "input").ToList();
            var tokens = Tokens(label).ToList();
            return keys.Count > 0 && tokens.Count > 0 && keys[0].Equals(tokens[0], StringComparison.OrdinalIgnoreCase) && keys.Skip(1).All(tokens.Contains);
        }

        private static IEnumerable<string> Tokens(string text)
        {
            return Regex.Matches(text, "([A-Za-z0-9]+|'[^']*')").Cast<Match>().Select(z => z.Value);
        }
    }
}
