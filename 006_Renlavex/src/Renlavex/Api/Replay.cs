/*
 * Replays a recorded, tab-separated session log against the engine through
 * ConsoleExperienceManager.Console. The constructor starts a reader thread that creates the shared
 * console list, appends every engine output line to it, and starts a replay thread that walks the
 * log. Started entries are re-sent as start commands, spaced like the original timestamps.
 * Succeeded entries block until the engine prints the same line, and failed entries become stop
 * commands. Player movement entries become WalkToSpot commands that are awaited. After the last
 * entry it shows a completion narration, waits for the cancel key, quits and waits for a reset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;

namespace Renlavex.Api
{
    /// <summary>
    /// Replays a recorded session log against the engine.
    /// </summary>
    class Replay : Communication
    {
        /// <summary>
        /// Engine output lines, filled by the reader thread and polled by the replay thread; each
        /// access locks the list.
        /// </summary>
        private List<string> console;
        /// <summary>
        /// Log timestamp of the last started entry sent, used with lastActualTime to reproduce the
        /// original spacing between commands.
        /// </summary>
        private string path;
        private DateTime lastStamp;
        /// <summary>
        /// Wall-clock time when that command was sent; it keeps the default year-1 value until the
        /// first send, which lets the first command go out without delay.
        /// </summary>
        private DateTime lastActualTime;
        /// <summary>
        /// The Player arrived entry already replayed while handling an earlier Player started
        /// entry, so the loop can skip it when it gets there; compared by reference.
        /// </summary>
        private Entry arrivedMsg;

        public Replay(string path) : base(path)
        {
            this.path = path;
            // Work runs on a background thread, so the constructor returns at once and the thread
            // does not keep the process alive.
            new Thread(Main) { IsBackground = true }.Start();
        }

        private void Main()
        {
            // The list is created before the replay thread starts, so that thread never polls a
            // null list.
            console = new List<string>();
            Thread replay = new Thread(Start) { IsBackground = true };
            replay.Start();
            while (true)
            {
                string line = ConsoleExperienceManager.Console.ReadLine();
                lock (console)
                    console.Add(line);
            }
        }

        private bool Received(string line)
        {
            lock (console)
                return console.Contains(line);
        }

        /// <summary>
        /// True once at least span has passed since previous by the local clock.
        /// </summary>
        private bool TimeDifference(DateTime previous, TimeSpan span)
        {
            TimeSpan elapsed = DateTime.Now.Subtract(previous);
            return elapsed >= span;
        }

        private void Start()
        {
            try
            {
                if (path == null)
                    throw new InvalidOperationException("There is no path specified");
                if (!File.Exists(path))
                    throw new InvalidOperationException("There is no log file at the specified path");
                // The first line of the file is not treated as an entry; any later line lacking a
                // tab or a parsable timestamp throws here and is reported by the catch below.
                List<string> lines = File.ReadAllLines(path).Skip(1).ToList();
                List<Entry> entries = lines.Select(z => new Entry(z)).ToList();
                for (int i = 0; i < entries.Count; i++)
                {
                    Entry entry = entries[i];
                    // Ignored entries are neither re-sent nor awaited.
                    if (IgnoreList(entry.action))
                    {
                    }
                    else if (entry.action.StartsWith("started"))
                    {
                        string command = Start(entry.action);
                        // Busy-waits until the real time since the previous send matches the
                        // logged gap; for stamps 10:00:00 and 10:00:03 the second command goes out
                        // 3 seconds after the first.
                        if (lastActualTime.Year > 1)
                            while (!TimeDifference(lastActualTime, entry.stamp.Subtract(lastStamp))) { }
                        ConsoleExperienceManager.Console.WriteLine(command);
                        lastStamp = entry.stamp;
                        lastActualTime = DateTime.Now;
                    }
                    else if (entry.action.StartsWith("succeeded"))
                    {
                        ConsoleExperienceManager.Console.WriteLine("@Waiting for: " + entry.action);
                        // Polls until the reader thread has stored this exact line, then removes
                        // it so a later identical entry needs a fresh reply.
                        while (!Received(entry.action)) { }
                        ConsoleExperienceManager.Console.WriteLine("@Received for: " + entry.action);
                        lock (console)
                            console.Remove(entry.action);
                    }
                    else if (entry.action.StartsWith("failed"))
                    {
                        // The action is cancelled in the engine rather than awaited.
                        string command = Fail(entry.action);
                        ConsoleExperienceManager.Console.WriteLine(command);
                    }
                    else if (entry.action.StartsWith("Player started"))
                    {
                        int index = i;
                        // Scans forward to the end of this walk: a Player stopped or Player
                        // arrived entry ends it, and a started entry mentioning Player ends the
                        // scan with no walk replayed. The scan begins at the Player started entry
                        // itself, which matches none of these tests.
                        while (index < entries.Count && !entries[index].action.StartsWith("Player arrived") && !entries[index].action.StartsWith("Player stopped") && (!entries[index].action.StartsWith("started") || !entries[index].action.Contains("Player")))
                            index++;
                        if (index < entries.Count && (entries[index].action.StartsWith("Player stopped") || entries[index].action.StartsWith("Player arrived")))
                        {
                            // Remembered so the Player arrived branch below does not replay the
                            // same walk a second time.
                            if (entries[index].action.StartsWith("Player arrived"))
                                arrivedMsg = entries[index];
                            // GetCorddinates keeps every fragment between brackets and commas that
                            // parses as a float, and the first three fill the x, y and z of the
                            // WalkToSpot command; fewer than three makes string.Format throw into
                            // the catch.
                            string[] coordinates = GetCorddinates(entries[index].action).Select(z => z.ToString()).ToArray();
                            ConsoleExperienceManager.Console.WriteLine(string.Format("start WalkToSpot(Player, {0}, {1}, {2})", coordinates));
                            string succeeded = string.Format("succeeded WalkToSpot(Player, {0}, {1}, {2})", coordinates);
                            ConsoleExperienceManager.Console.WriteLine("@Waiting for: " + succeeded);
                            while (!Received(succeeded)) { }
                            ConsoleExperienceManager.Console.WriteLine("@Received for: " + succeeded);
                            lock (console)
                                console.Remove(succeeded);
                        }
                    }
                    else if (entry.action.StartsWith("Player arrived"))
                    {
                        // A Player arrived entry not consumed by an earlier Player started scan is
                        // replayed as its own walk; a Player stopped entry on its own matches no
                        // branch and is skipped.
                        if (entry != arrivedMsg)
                        {
                            string[] coordinates = GetCorddinates(entry.action).Select(z => z.ToString()).ToArray();
                            ConsoleExperienceManager.Console.WriteLine(string.Format("start WalkToSpot(Player, {0}, {1}, {2})", coordinates));
                            string succeeded = string.Format("succeeded WalkToSpot(Player, {0}, {1}, {2})", coordinates);
                            ConsoleExperienceManager.Console.WriteLine("@Waiting for: " + succeeded);
                            while (!Received(succeeded)) { }
                            ConsoleExperienceManager.Console.WriteLine("@Received for: " + succeeded);
                            lock (console)
                                console.Remove(succeeded);
                        }
                    }
                }
                // Closing sequence: the narration is set, shown once set, and Quit is sent after
                // the cancel key; none of these waits has a timeout.
                ConsoleExperienceManager.Console.WriteLine("start SetNarration('Log Replay Completed')");
                while (!Received("succeeded SetNarration('Log Replay Completed')")) { }
                ConsoleExperienceManager.Console.WriteLine("start ShowNarration()");
                while (!Received("input Key Cancel")) { }
                ConsoleExperienceManager.Console.WriteLine("start Quit()");
                while (!Received("input Reset")) { }
                // Ends the replay thread; the exception filter keeps this abort from being
                // reported as an error.
                Thread.CurrentThread.Abort();
            }
            catch (Exception ex) when (!(ex is ThreadAbortException))
            {
                // Errors, including the path checks above, are written to the engine console as
                // message and stack trace joined by @.
                ConsoleExperienceManager.Console.WriteLine(ex.Message + "@" + ex.StackTrace);
            }
        }

        /// <summary>
        /// An entry is ignored if any of these action names appears anywhere in its text.
        /// </summary>
        private bool IgnoreList(string log)
        {
            List<string> ignored = new List<string> { "EnableIcon", "DisableIcon", "EnableInput" };
            return ignored.Any(z => log.Contains(z));
        }

        /// <summary>
        /// Replaces the first word with start and keeps the rest from the first space: started
        /// Wave(Tom) becomes start Wave(Tom).
        /// </summary>
        private string Start(string log)
        {
            return string.Format("start{0}", log.Substring(log.IndexOf(' ')));
        }

        /// <summary>
        /// Same rewrite with stop: failed Wave(Tom) becomes stop Wave(Tom).
        /// </summary>
        private string Fail(string log)
        {
            return string.Format("stop{0}", log.Substring(log.IndexOf(' ')));
        }

        /// <summary>
        /// Builds start Name( from the word between a space and an opening bracket in msg, then
        /// appends each match trimmed, quoting those that contain spaces, separated by commas.
        /// </summary>
        private string Reconstruct(string msg, List<Match> group)
        {
            string result = string.Format("start {0}(", Regex.Match(msg, @"(?<= )\S+(?=\()").Value);
            for (int i = 0; i < group.Count; i++)
            {
                Match match = group[i];
                string argument = match.Value.Trim();
                if (argument.Contains(' '))
                {
                    argument = string.Format("'{0}'", argument);
                }
                result += argument;
                if (i + 1 < group.Count)
                    result += ", ";
            }
            return result + ")";
        }

        private List<float> GetCorddinates(string log)
        {
            List<float> coordinates = new List<float>();
            // Splits on brackets and commas; float.TryParse uses the current culture and accepts
            // surrounding spaces, so a fragment such as ' 0' counts while text fragments are
            // dropped.
            MatchCollection matches = Regex.Matches(log, @"[^\(\),]+");
            for (int i = 0; i < matches.Count; i++)
            {
                float value = 0f;
                if (float.TryParse(matches[i].Value, out value))
                {
                    coordinates.Add(value);
                }
            }
            return coordinates;
        }

        public class Entry
        {
            public string action { get; set; }
            public DateTime stamp { get; set; }

            /// <summary>
            /// Expects the timestamp and the action separated by a tab; Convert.ToDateTime parses
            /// with the current culture.
            /// </summary>
            public Entry(string line)
            {
                string[] parts = line.Split('\t');
                action = parts[1];
                stamp = Convert.ToDateTime(parts[0]);
            }
        }
    }
}
