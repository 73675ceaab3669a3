/*
 * Runs a scripted scenario against the engine over ConsoleExperienceManager.Console. The
 * constructor reads the script file and starts a reader thread, which starts the test thread and
 * keeps only succeeded and failed lines, registered input lines and the cancel key in the shared
 * console list. On input Reset the reader clears that list and restarts the test thread. The test
 * thread sets up a place, player, NPC and camera, runs the script lines, then either keeps
 * answering registered inputs or shows a completion narration; any failure shows a failure
 * narration. Every wait polls the list for an exact text.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Renlavex.Api
{
    /// <summary>
    /// Runs a scripted test scenario against the engine.
    /// </summary>
    class Test : Communication
    {
        /// <summary>
        /// Milliseconds, as compared with TotalMilliseconds in StartAndWait: 100 seconds per
        /// awaited action.
        /// </summary>
        private const float timeout = 100000f;
        /// <summary>
        /// Filled by the reader thread and read by the test thread; each access locks the list.
        /// </summary>
        private List<string> console;
        private string[] actions;
        /// <summary>
        /// A script line ending with this is sent without waiting for its result.
        /// </summary>
        private const string dontWaitSymbol = ".";
        /// <summary>
        /// A script line starting with this skips the Player and NPC repositioning that would
        /// follow it.
        /// </summary>
        private const string dontResetSymbol = "-";
        /// <summary>
        /// Set once the script runs EnableInput(), which makes Start hand over to RespondToInputs.
        /// </summary>
        private bool inputEnabled;
        /// <summary>
        /// Input message produced by a for line, waiting for the next script line to become its
        /// response.
        /// </summary>
        private string inputAction;
        /// <summary>
        /// 0 during setup, 1 while the script runs, 2 on the failure path; Reset only repositions
        /// in state 1.
        /// </summary>
        private int state = 0;
        /// <summary>
        /// Actions sent without waiting; SanityCheck later looks for their succeeded or failed
        /// lines.
        /// </summary>
        private List<string> IgnoreSucceed = new List<string>();
        /// <summary>
        /// Maps an input message to the action run in reply; the reader thread also uses its keys
        /// to decide which lines to keep. It, IgnoreSucceed and inputEnabled are not cleared when a
        /// reset restarts the test thread.
        /// </summary>
        private ConcurrentDictionary<string, string> inputs = new ConcurrentDictionary<string, string>();

        public Test(string argument) : base(argument)
        {
            actions = File.ReadAllLines(argument);
            new Thread(Main) { IsBackground = true }.Start();
        }

        private void Main()
        {
            console = new List<string>();
            Thread test = new Thread(Start) { IsBackground = true };
            test.Start();
            while (true)
            {
                string msg = ConsoleExperienceManager.Console.ReadLine();
                // A reset drops all stored output and restarts the whole test, setup included, on
                // a new thread.
                if (msg.Equals("input Reset"))
                {
                    lock (console)
                        console.Clear();
                    test.Abort();
                    test = new Thread(Start) { IsBackground = true };
                    test.Start();
                }
                else if (msg.Contains("succeeded") || msg.Contains("failed") || inputs.ContainsKey(msg) || msg.Equals("input Key Cancel"))
                {
                    lock (console)
                        console.Add(msg);
                }
            }
        }

        private void Start()
        {
            state = 0;
            // Each setup step runs only if the previous one succeeded; state is still 0 here, so
            // Reset does not reposition during setup.
            if (Run(Place, true) && Run(Character(), true) && Run(NPC(), true) && Run(Initial, true))
            {
                state = 1;
                // The text holds both names, so Player and NPC are both moved to their test
                // positions.
                Reset("Player NPC");
                if (Run(actions, true))
                {
                    // RespondToInputs loops without returning, so once inputs are enabled the
                    // thread stays there until a reset aborts it.
                    if (inputEnabled && RespondToInputs())
                    {
                        Finish();
                        return;
                    }
                    if (Run(Complete, true))
                    {
                        Finish();
                        return;
                    }
                }
            }
            state = 2;
            // Run without sanity checks, so a stored failed line cannot stop the failure narration
            // itself.
            Run(Fail, false);
            Finish();
        }

        /// <summary>
        /// Starts from the current list size and polls; when the list grows only the newest line is
        /// checked, so if two lines arrive between polls the earlier one is not answered.
        /// </summary>
        private bool RespondToInputs()
        {
            int count;
            lock (console)
                count = console.Count;
            while (true)
            {
                string last = null;
                lock (console)
                    if (console.Count > count)
                    {
                        count = console.Count;
                        last = console.Last();
                    }
                if (last != null && inputs.ContainsKey(last))
                {
                    // Answers one input at a time, blocking until the reply action succeeds, fails
                    // or times out.
                    StartAndWait(inputs[last]);
                }
            }
        }

        private void Finish()
        {
            // Waits for the cancel key with no timeout before quitting.
            WaitFor("input Key Cancel");
            ConsoleExperienceManager.Console.WriteLine("start Quit()");
        }

        private bool Run(string[] coms, bool sanityCheck = true)
        {
            foreach (string command in coms)
            {
                bool reset = true;
                // Only lines whose very first characters are // are comments; an indented one is
                // trimmed and treated as a command.
                if (command.StartsWith("//"))
                    continue;
                string item = command.Trim();
                if (item.ToLower().StartsWith("for "))
                {
                    // A for line sets up an input, and the next non-comment line becomes its
                    // response instead of running now.
                    inputAction = ManageInput(item);
                }
                else if (inputAction != null)
                {
                    inputs[inputAction] = item;
                    inputAction = null;
                }
                else
                {
                    // Before each command, a failed fire-and-forget action ends the script with
                    // false.
                    if (sanityCheck && !SanityCheck())
                        return false;
                    if (item.Length == 0)
                        continue;
                    if (item.StartsWith(dontResetSymbol))
                    {
                        reset = false;
                        item = item.Remove(0, dontResetSymbol.Length);
                    }
                    // For -Wave(Player). the dash turns off repositioning and the last dot is
                    // removed, so Wave(Player) is started and recorded without waiting.
                    if (item.EndsWith(dontWaitSymbol))
                    {
                        string action = item.Remove(item.LastIndexOf(dontWaitSymbol), dontWaitSymbol.Length);
                        IgnoreSucceed.Add(action);
                        ConsoleExperienceManager.Console.WriteLine(Start(action));
                    }
                    else if (!StartAndWait(item))
                        return false;
                    // Repositions Player and NPC after any command whose text mentions them,
                    // unless the dash prefix was used.
                    if (reset)
                        Reset(item);
                    if (item.Equals("EnableInput()"))
                        inputEnabled = true;
                }
            }
            return true;
        }

        private string ManageInput(string item)
        {
            // For example, for key Space gives kind key and argument Space, returning input Key
            // Space; for arrived Door returns input arrived Player Door. The keyword match ignores
            // case.
            string rest = item.Substring(item.IndexOf("for ", StringComparison.OrdinalIgnoreCase) + 4);
            string kind = rest.Substring(0, rest.Contains(" ") ? rest.IndexOf(' ') : rest.Length);
            // With no argument, IndexOf returns -1 and the offset lands at the end of rest, giving
            // an empty argument.
            string argument = rest.Substring(rest.IndexOf(kind + " ") + kind.Length + 1);
            switch (kind.ToLower())
            {
                case "arrived":
                    return "input arrived Player " + argument;
                case "key":
                    return "input Key " + argument;
                case "cancel":
                    return "input Cancel";
            }
            // Any other kind enables an icon first: for Talk NPC sends start EnableIcon(Talk,
            // Talk, NPC, Talk) and returns input Talk NPC.
            ConsoleExperienceManager.Console.WriteLine(Start(string.Format("EnableIcon({0}, {0}, {1}, {0})", kind, argument)));
            return "input " + rest;
        }

        private bool SanityCheck()
        {
            string result;
            // Finds the first stored reply to any fire-and-forget action; only one reply is
            // handled per call.
            lock (console)
                result = console.FirstOrDefault(z => IgnoreSucceed.Select(x => Succeeded(x)).Contains(z) || IgnoreSucceed.Select(x => Failed(x)).Contains(z));
            if (result != null)
            {
                if (result.Contains("failed"))
                    return false;
                // A success removes both the action and its line, so each reply is handled once.
                IgnoreSucceed.Remove(result.Substring("succeeded ".Length));
                lock (console)
                    console.Remove(result);
            }
            return true;
        }

        private void Reset(string item)
        {
            // Only acts while the script runs; SetExpression is sent without waiting, while both
            // positions are awaited.
            if (state == 1)
            {
                if (item.Contains("Player"))
                {
                    string position = "SetPosition(Player, Test)";
                    StartAndWait(position);
                }
                if (item.Contains("NPC"))
                {
                    string position = "SetPosition(NPC, Test.NPC)";
                    ConsoleExperienceManager.Console.WriteLine(Start("SetExpression(NPC)"));
                    StartAndWait(position);
                }
            }
        }

        private bool StartAndWait(string msg)
        {
            ConsoleExperienceManager.Console.WriteLine(Start(msg));
            DateTime started = DateTime.Now;
            // Polls until the exact succeeded line arrives, giving up on timeout or on the
            // matching failed line; the succeeded line is then removed so a repeated command needs
            // a new reply.
            while (!Received(Succeeded(msg)))
            {
                if (DateTime.Now.Subtract(started).TotalMilliseconds > timeout)
                    return false;
                if (Received(Failed(msg)))
                    return false;
            }
            lock (console)
                console.Remove(Succeeded(msg));
            return true;
        }

        private bool WaitFor(string msg)
        {
            // Waits with no timeout, then consumes the line.
            while (!Received(msg)) { }
            lock (console)
                console.Remove(msg);
            return true;
        }

        private bool Received(string msg)
        {
            lock (console)
                return console.Contains(msg);
        }

        /// <summary>
        /// Fixed command lists run through Run; their texts must match the engine's replies exactly
        /// for the waits to succeed.
        /// </summary>
        private string[] Complete { get { return new string[] { "SetNarration('Test Complete')", "ShowNarration()" }; } }

        private string[] Fail { get { return new string[] { "SetNarration('Test Failed')", "ShowNarration()" }; } }

        private string[] Place { get { return new string[] { "CreatePlace(Test, Test)" }; } }

        private string[] Initial { get { return new string[] { "SetCameraMode(follow)", "SetCameraFocus(Player)", "FadeIn()" }; } }

        private string[] Character()
        {
            return new string[] { "CreateCharacter(Player, M)", "SetEyeColor(Player, Green)", "SetHairStyle(Player, Parted)", "SetSkinColor(Player, 8)", "SetAge(Player, 30)", "SetWeight(Player, 100)", "ChangeClothing(Player, PeasantMale)", "SetPosition(Player, Test)" };
        }

        private string[] NPC()
        {
            return new string[] { "CreateCharacter(NPC, F)", "ChangeClothing(NPC, Peasant)", "SetHairStyle(NPC, Shoulder)", "SetSkinColor(NPC, 3)", "SetAge(NPC, 50)", "SetWeight(NPC, 150)" };
        }

        private string[] Item { get { return new string[] { "CreateItem(potion, Potion)", "CreateItem(sword, Sword)" }; } }

        /// <summary>
        /// Produces start X, succeeded X and failed X; waits compare these whole strings, so script
        /// text must match the engine's echo character for character.
        /// </summary>
        private string Start(string log)
        {
            return string.Format("start {0}", log);
        }

        private string Succeeded(string log)
        {
            return string.Format("succeeded {0}", log);
        }

        private string Failed(string log)
        {
            return string.Format("failed {0}", log);
        }
    }
}
