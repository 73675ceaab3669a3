namespace Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using Renlavex.Actions;
    using Renlavex.Api;
    using Renlavex.UI;
    using UnityEngine;
    using UnityEngine.UI;
    using Xunit;
    using Camera = Renlavex.Controls.Camera;
    using Object = UnityEngine.Object;

    /// <summary>
    /// The game in this process, as the host program starts it, with a replay of a missing log as
    /// its channel: that channel only reports the missing file, so the lines a test queues on the
    /// in-process console are all the game gets.
    /// </summary>
    public sealed class Game : IDisposable
    {
        readonly string previous = Environment.CurrentDirectory;
        readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        readonly List<string> sent = new List<string>();
        readonly GameObject manager;

        public Game()
        {
            Environment.CurrentDirectory = folder;
            File.WriteAllText("config.json", "{\"experience_manager_mode\": \"replay\", \"experience_manager_arguments\": \"missing.log\"}");
            new GameObject("Status").AddComponent<Text>();
            manager = new GameObject("ActionManager");
            manager.AddComponent<ActionManager>();
            Messenger.Listen += Sent;
            Frames.Run(0.1f);
        }

        void Sent(string message, bool send, bool log)
        {
            sent.Add(message);
        }

        /// <summary>
        /// Queues the lines for the game and runs a frame; gives what the game sent meanwhile.
        /// </summary>
        public string[] Frame(params string[] lines)
        {
            sent.Clear();
            foreach (string line in lines)
                ConsoleExperienceManager.Console.WriteLine(line);
            Frames.Run(0.1f);
            return sent.ToArray();
        }

        public void Dispose()
        {
            Messenger.Listen -= Sent;
            Object.Destroy(manager);
            Frames.Run(0.1f);
            Environment.CurrentDirectory = previous;
            Directory.Delete(folder, true);
        }
    }

    /// <summary>
    /// The ActionManager answering the experience manager's lines, the Unity stand-in running the
    /// frames.
    /// </summary>
    [Collection("Renlavex")]
    public class RunTests : IClassFixture<Game>
    {
        readonly Game game;

        public RunTests(Game game)
        {
            this.game = game;
        }

        [Fact]
        public void AStartLineIsAnsweredStartedThenSucceededAndLogged()
        {
            Assert.Equal(new[] { "started SetCameraMode(follow)", "succeeded SetCameraMode(follow)" }, game.Frame("start SetCameraMode(follow)"));
            Assert.Equal(Camera.CameraMode.Follow, Camera.Mode);
            Assert.EndsWith("\tsucceeded SetCameraMode(follow)", File.ReadAllLines(Log.path).Last());
        }

        [Fact]
        public void UnknownActionsAndWrongArgumentsFailAndOtherLinesAreOnlyShown()
        {
            string[] sent = game.Frame("start Nope(a)", "start SetCameraMode()", "start EnableIcon(Open)", "start Game", "start ", "@note", "stop Nope(a)");
            Assert.Equal(new[] { "failed Nope(a)", "failed SetCameraMode()", "failed EnableIcon(Open)" }, sent);
        }

        [Fact]
        public void StopRevertsASucceededAction()
        {
            var narration = new GameObject("Narration");
            new GameObject("Text").AddComponent<Text>().transform.SetParent(narration.transform);
            narration.SetActive(false);
            UIManager.narration = narration;
            string[] sent = game.Frame("start SetNarration('Well done')", "start ShowNarration()");
            Assert.Equal(new[] { "started SetNarration('Well done')", "succeeded SetNarration('Well done')", "started ShowNarration()", "succeeded ShowNarration()" }, sent);
            Assert.Equal("Well done", narration.GetComponentInChildren<Text>(true).text);
            Assert.True(narration.activeSelf);
            Assert.Equal(new[] { "failed ShowNarration()" }, game.Frame("stop ShowNarration()"));
            Assert.False(narration.activeSelf);
            Object.Destroy(narration);
        }

        [Fact]
        public void AnActionThatEndsInALaterFrameIsAnsweredThen()
        {
            Assert.Equal(new[] { "started FadeIn()" }, game.Frame("start FadeIn()"));
            // FadeIn takes a second of game time, and a frame here is a tenth of one.
            Assert.Equal(new[] { "succeeded FadeIn()" }, Enumerable.Range(0, 11).SelectMany(i => game.Frame()));
        }

        [Fact]
        public void QuitStopsTheRunningActionsSendsInputResetAndKeepsOnlyTheActionManager()
        {
            var other = new GameObject("Other");
            game.Frame("start FadeIn()");
            string[] sent = game.Frame("start Quit()");
            Assert.Equal(new[] { "input Reset", "started Quit()", "succeeded Quit()", "failed FadeIn()" }, sent);
            Assert.False(other);
            Assert.NotNull(GameObject.Find("ActionManager"));
        }
    }

    /// <summary>
    /// The built host program with a settings file written by the test.
    /// </summary>
    public sealed class HostTests : IDisposable
    {
        readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

        public void Dispose()
        {
            // The killed host may still be closing its gameplay log.
            try { Directory.Delete(folder, true); }
            catch (IOException) { }
        }

        ChildProgram Host(string mode, string executable, string arguments, params string[] log)
        {
            File.WriteAllText(Path.Combine(folder, "config.json"), $"{{\"experience_manager_mode\": \"{mode}\", \"experience_manager_executable\": \"{executable.Replace("\\", "\\\\")}\", \"experience_manager_arguments\": \"{arguments}\"}}");
            // A gameplay log: a header line, then a stamp and an entry on each line.
            string stamp = DateTime.Now.ToString("HH:mm:ss.fffff yyyy-MM-dd");
            File.WriteAllLines(Path.Combine(folder, "game.log"), new[] { "\\\\----" }.Concat(log.Select(z => stamp + "\t" + z)));
            return new ChildProgram(ChildProgram.Path("006_Renlavex/host", "RenlavexHost"), "", folder);
        }

        [Fact]
        public void TheHostAnswersAnExternalExperienceManagerAndPassesTypedInputToIt()
        {
            using (var host = Host("external", ChildProgram.Path("001_ConsoleExperienceManager", "ConsoleExperienceManager"), ""))
            {
                host.ReadUntil(z => z == "start SetCameraMode(room)");
                host.ReadUntil(z => z.EndsWith("SUCCEEDED</color> SetCameraMode(room)"));
                host.WriteLine("input arrived Vizzini position CourtyardDoor");
                host.ReadUntil(z => z == "start EnableIcon(Open, CourtyardDoor, 'Open door', true)");
            }
        }

        [Fact]
        public void TheHostStartsAnExperienceManagerNamedByAProgramOnTheSearchPath()
        {
            using (var host = Host("external", "mono", ChildProgram.Path("001_ConsoleExperienceManager", "ConsoleExperienceManager")))
            {
                host.ReadUntil(z => z.EndsWith("SUCCEEDED</color> SetCameraMode(room)"));
            }
        }

        [Fact]
        public void TheHostShowsALineStartingWithErrorAsItIs()
        {
            // echo sends its arguments, "Error" and the execution id, back as one line.
            using (var host = Host("external", "/bin/echo", "Error"))
            {
                host.ReadUntil(z => z == "Error 0");
            }
        }

        [Fact]
        public void AReplaySendsTheLoggedCommandsInOrder()
        {
            using (var host = Host("replay", "", "game.log", "started SetCameraMode(track)", "succeeded SetCameraMode(track)",
                "started EnableInput()", "started FadeIn()", "failed FadeIn()", "started SetCameraMode(follow)"))
            {
                host.ReadUntil(z => z == "start SetNarration('Log Replay Completed')");
                Assert.Equal(new[] { "start SetCameraMode(track)", "@Received for: succeeded SetCameraMode(track)", "start FadeIn()", "stop FadeIn()", "start SetCameraMode(follow)", "start SetNarration('Log Replay Completed')" },
                    host.Lines.Where(z => z.StartsWith("start") || z.StartsWith("stop") || z.StartsWith("@Received")));
                Assert.Contains("<color=red>FAILED</color> FadeIn()", host.Lines);
            }
        }
    }

    /// <summary>
    /// Plays the game's part for a Test scenario or the built-in scenario, in an application domain
    /// of its own: there no other in-process experience manager reads the console, and unloading
    /// it ends the scenario's threads.
    /// </summary>
    public class ScenarioGame : MarshalByRefObject
    {
        /// <summary>
        /// Answers the awaited commands as succeeded, but the failure of <paramref name="fail"/>
        /// goes with the answer to the next command; cancels once the narration shows. Gives the
        /// commands up to "start Quit()".
        /// </summary>
        public string[] Play(string scenario, string fail)
        {
            new Test(scenario);
            var commands = new List<string>();
            string failed = null;
            DateTime end = DateTime.Now.AddSeconds(10);
            string line;
            while (!commands.Contains("start Quit()") && DateTime.Now < end)
            {
                // Answers come a frame later, as from the game.
                Thread.Sleep(30);
                if ((line = ConsoleExperienceManager.Console.Dequeue()) == null)
                    continue;
                commands.Add(line);
                string command = line.Substring("start ".Length);
                if (failed != null)
                    ConsoleExperienceManager.Console.message = "failed " + failed;
                failed = command == fail ? command : null;
                // The icon of a "for" line is not awaited, so it gets no answer.
                if (failed == null && !command.StartsWith("EnableIcon"))
                    ConsoleExperienceManager.Console.message = "succeeded " + command;
                if (command == "ShowNarration()")
                    ConsoleExperienceManager.Console.message = "input Key Cancel";
            }
            return commands.ToArray();
        }

        /// <summary>
        /// Answers every command of the built-in scenario as succeeded. The steps are commands
        /// and inputs in turn: each input is typed once the command before it has come, and the
        /// play ends at the last command. Gives the commands.
        /// </summary>
        public string[] PlayBuiltIn(params string[] steps)
        {
            new ConsoleExperienceManager.BuiltInCommunication();
            var commands = new List<string>();
            int next = 0;
            DateTime end = DateTime.Now.AddSeconds(10);
            string line;
            while (next < steps.Length && DateTime.Now < end)
            {
                if ((line = ConsoleExperienceManager.Console.Dequeue()) == null || !line.StartsWith("start "))
                    continue;
                commands.Add(line);
                ConsoleExperienceManager.Console.message = "succeeded " + line.Substring("start ".Length).Split(';')[0];
                if (line == steps[next] && ++next < steps.Length)
                    ConsoleExperienceManager.Console.message = steps[next++];
            }
            return commands.ToArray();
        }

        [Fact]
        public void TheBuiltInScenarioCreatesTheCharactersItsPourAndDrinkInputsMove()
        {
            AppDomain domain = AppDomain.CreateDomain("builtin", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var game = (ScenarioGame)domain.CreateInstanceAndUnwrap(typeof(ScenarioGame).Assembly.FullName, typeof(ScenarioGame).FullName);
                string[] commands = game.PlayBuiltIn("start HideFurniture(Tavern.Chair)", "input Pour B", "start Put(B, Cup1, Tavern.Bar.BehindRight)",
                    "input Drink C", "start Take(C, Cupd6)", "input Drink A", "start Take(A, Cupd6)");
                Assert.Contains("start Take(A, Cupd6)", commands);
                var created = commands.Where(z => z.StartsWith("start CreateCharacter(")).Select(z => z.Split('(', ',')[1]);
                var agents = commands.Where(z => z.StartsWith("start Put(") || z.StartsWith("start Sit(") || z.StartsWith("start Take(")).Select(z => z.Split('(', ',')[1]);
                Assert.Empty(agents.Except(created));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void ATestScenarioRunsItsForDotAndDashLinesAndQuitsOnCancelAfterAFailure()
        {
            string scenario = Path.GetTempFileName();
            // "for" with any other kind shows an icon, a "." line is not awaited, and a "-" line
            // is not followed by the Player's reset; the failed "." line ends the run.
            File.WriteAllLines(scenario, new[] { "// setup done", "for Talk Anna", "SetNarration(Hello)", "SetCameraMode(track).", "-SetPosition(Player, Gate)", "EnableInput()" });
            AppDomain domain = AppDomain.CreateDomain("scenario", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                var game = (ScenarioGame)domain.CreateInstanceAndUnwrap(typeof(ScenarioGame).Assembly.FullName, typeof(ScenarioGame).FullName);
                string[] commands = game.Play(scenario, "SetCameraMode(track)");
                Assert.Equal(new[] { "start CreatePlace(Test, Test)", "start CreateCharacter(Player, M)" }, commands.Take(2));
                Assert.Equal(new[] { "start SetPosition(Player, Test)", "start SetExpression(NPC)", "start SetPosition(NPC, Test.NPC)",
                    "start EnableIcon(Talk, Talk, Anna, Talk)", "start SetCameraMode(track)", "start SetPosition(Player, Gate)",
                    "start SetNarration('Test Failed')", "start ShowNarration()", "start Quit()" }, commands.Skip(18));
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(scenario);
            }
        }
    }
}
