/*
 * Drives the built experience manager as a child process, line by line, answering as the game
 * would. The program writes start and stop lines for commands, plus notices such as @Plotgraph.
 * The tests reply with input, started, succeeded and failed lines. Start copies the program into a
 * fresh folder together with its bindings, initial, plot, actions and positions files, and Ready
 * also plays through the initial commands up to start Game. Expect and ReadUntil consume output in
 * order, so each test depends on the exact sequence of lines. Dispose ends the process and deletes
 * the folder.
 */
namespace Tests
{
    using System;
    using System.IO;
    using Xunit;

    /// <summary>
    /// Runs the built experience manager on a story written here, answering for the game.
    /// </summary>
    public class ExperienceManagerTests : IDisposable
    {
        /// <summary>
        /// Each operator's steps bind operator argument indices, and the step marked primary is the
        /// one the tests see started after the earlier steps succeed. Sit's FadeOut takes no
        /// arguments.
        /// </summary>
        const string Bindings = @"{""player"": ""Player"", ""bindings"": [
            {""operator"": ""go"", ""actions"": [{""name"": ""WalkTo"", ""arguments"": [0, 1], ""primary"": true}]},
            {""operator"": ""Take"", ""actions"": [{""name"": ""WalkTo"", ""arguments"": [0, 1]}, {""name"": ""Take"", ""arguments"": [0, 1], ""primary"": true}]},
            {""operator"": ""Greet"", ""actions"": [{""name"": ""WalkTo"", ""arguments"": [0, 1]}, {""name"": ""Greet"", ""arguments"": [0, 1], ""primary"": true}]},
            {""operator"": ""Sit"", ""actions"": [{""name"": ""FadeOut"", ""arguments"": []}, {""name"": ""Sit"", ""arguments"": [0], ""primary"": true}]}]}";
        const string Actions = "Take(Player, Cup1)\nDrink(Player, Cup1)\ngo(Player, Home.Door)\nTalk(Anna, Player)\nWave(Bob, Anna)\nGreet(Anna, Player)\nSit(Player)\n";
        const string Plot = "0,1,0\n1,2,1\n0,3,2\n3,4,3\n3,4,4\n";

        /// <summary>
        /// A random name under the temp folder, so each test instance gets its own copy of the
        /// program.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        ChildProgram program;

        /// <summary>
        /// Copies the program into a folder of its own with the story's files and starts it there.
        /// </summary>
        void Start(string plot = Plot)
        {
            var exe = ChildProgram.Path("004_ExperienceManager", "ExperienceManager");
            Directory.CreateDirectory(dir);
            foreach (var file in Directory.GetFiles(Path.GetDirectoryName(exe)))
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            File.WriteAllText(Path.Combine(dir, "bindings.json"), Bindings);
            File.WriteAllText(Path.Combine(dir, "initial.txt"), "CreatePlace(Home, Home)*\nCreateItem(Cup1, Cup)\n");
            File.WriteAllText(Path.Combine(dir, "plot.csv"), plot);
            File.WriteAllText(Path.Combine(dir, "actions.txt"), Actions);
            File.WriteAllText(Path.Combine(dir, "positions.csv"), "3,1\n4,5\n");
            // The "log" and "7" arguments together give the log_7.txt file that the first test
            // reads.
            program = new ChildProgram(Path.Combine(dir, "ExperienceManager.exe"), "plot.csv actions.txt positions.csv log 7", dir);
        }

        /// <summary>
        /// Starts the program and plays the initial commands.
        /// </summary>
        void Ready(string plot = Plot)
        {
            Start(plot);
            // CreateItem starts only after CreatePlace is reported as succeeded, and Game then
            // follows CreateItem without any reply.
            Assert.Equal("start CreatePlace(Home, Home)", program.ReadLine());
            Expect("succeeded CreatePlace(Home, Home)", "start CreateItem(Cup1, Cup)", "start Game");
        }

        /// <summary>
        /// Sends a line and checks the lines that come next.
        /// </summary>
        void Expect(string send, params string[] lines)
        {
            // With no lines given, Expect only sends; silence is then checked by the next Expect,
            // whose first line must be the expected one.
            program.WriteLine(send);
            foreach (var line in lines)
                Assert.Equal(line, program.ReadLine());
        }

        /// <summary>
        /// Selects Take(Player, Cup1) and confirms its first step, so that its primary step starts.
        /// </summary>
        void TakeCup1()
        {
            Expect("input Take Cup1", "start WalkTo(Player, Cup1)");
            // "got committed" comes after the first step succeeds and before the primary step
            // starts.
            Expect("succeeded WalkTo(Player, Cup1)", "got committed input Take Cup1", "start Take(Player, Cup1)");
        }

        [Fact]
        public void PlayerInputRunsTheBoundCommandsAndAdvancesThePlot()
        {
            Ready();
            TakeCup1();
            // Reporting the primary step as started advances the plot from 0 to 1 and enables the
            // Drink icon, which state 1 offers.
            Expect("started Take(Player, Cup1)", "@Plotgraph state: from 0 to 1 after input Take Cup1", "start EnableIcon(Drink, Drink, Cup1)");
            Expect("succeeded Take(Player, Cup1)");
            // Drink has no binding: the label itself is the one command.
            Expect("input Drink Cup1", "start Drink(Player, Cup1)");
            Expect("started Drink(Player, Cup1)", "@Plotgraph state: from 1 to 2 after input Drink Cup1", "start DisableIcon(Drink, Cup1)");
            // The plot change is also written to the log file named by the program's arguments.
            Assert.Contains("@Plotgraph state: from 0 to 1 after input Take Cup1", File.ReadAllText(Path.Combine(dir, "log_7.txt")));
        }

        [Fact]
        public void AfterGoNpcActionsStartHighestPositionFirst()
        {
            Ready();
            // The player's go(Home.Door) starts a walk to Home.
            Expect("input go(Home.Door)", "start WalkTo(Player, Home)");
            Expect("started WalkTo(Player, Home)", "@Plotgraph state: from 0 to 3 after input go(Home.Door)");
            program.WriteLine("succeeded WalkTo(Player, Home)");
            // ReadUntil skips lines that do not match, so only the order of start lines is checked
            // here.
            Assert.Equal("start Wave(Bob, Anna)", program.ReadUntil(l => l.StartsWith("start ")));
            Assert.Equal("start Talk(Anna, Player)", program.ReadUntil(l => l.StartsWith("start ")));
            // The plot leaves the state that offered Talk, so Talk is stopped.
            program.WriteLine("started Wave(Bob, Anna)");
            Assert.Equal("@Plotgraph state: from 3 to 4 after Wave(Bob, Anna)", program.ReadUntil(l => l.StartsWith("@Plotgraph")));
            Assert.Equal("stop Talk(Anna, Player)", program.ReadUntil(l => l.StartsWith("stop ")));
        }

        [Fact]
        public void FailureStopsTheStartedCommandsNewestFirst()
        {
            Ready();
            TakeCup1();
            program.WriteLine("failed Take(Player, Cup1)");
            Assert.Equal("stop Take(Player, Cup1)", program.ReadUntil(l => l.StartsWith("stop ")));
            // Take started after WalkTo, so its stop comes first.
            Assert.Equal("stop WalkTo(Player, Cup1)", program.ReadUntil(l => l.StartsWith("stop ")));
        }

        [Fact]
        public void ResetReplaysTheInitialCommandsFromTheFirstState()
        {
            Ready();
            TakeCup1();
            Expect("started Take(Player, Cup1)", "@Plotgraph state: from 0 to 1 after input Take Cup1", "start EnableIcon(Drink, Drink, Cup1)");
            // Take still holds the commit slot; the new run must not inherit it.
            Expect("input Reset", "@resetting", "start CreatePlace(Home, Home)");
            // The initial commands replay in the same order as in Ready.
            Expect("succeeded CreatePlace(Home, Home)", "start CreateItem(Cup1, Cup)", "start Game");
            // Taking the cup again gets "got committed", showing the slot was freed by the reset.
            TakeCup1();
        }

        [Fact]
        public void CommittedNpcActionInvolvingThePlayerHoldsBackThePlayersPrimaryCommand()
        {
            Ready("0,3,2\n3,4,5\n3,5,0\n");
            Expect("input go(Home.Door)", "start WalkTo(Player, Home)");
            program.WriteLine("started WalkTo(Player, Home)");
            program.WriteLine("succeeded WalkTo(Player, Home)");
            // Greet involves the player, and its first bound step is Anna walking to the player.
            Assert.Equal("start WalkTo(Anna, Player)", program.ReadUntil(l => l.StartsWith("start WalkTo")));
            Expect("input Take Cup1", "start WalkTo(Player, Cup1)");
            // Greet commits once its walk succeeds, while the player's Take is still walking.
            Expect("succeeded WalkTo(Anna, Player)", "got committed Greet(Anna, Player)", "start Greet(Anna, Player)");
            // Greet holds the commit slot, so the player's Take ends without its primary command.
            Expect("succeeded WalkTo(Player, Cup1)");
            // Greet's start advances the plot; Take never started its primary step, so it caused
            // no plot change.
            Expect("started Greet(Anna, Player)", "@Plotgraph state: from 3 to 4 after Greet(Anna, Player)");
        }

        [Fact]
        public void CommandWithoutArgumentsIsSentWithEmptyParentheses()
        {
            Ready("0,5,6\n");
            Expect("input Sit", "start FadeOut()");
        }

        [Fact]
        public void BadPlotLineIsReported()
        {
            Start("0,1,0\n1,x,1\n");
            Assert.StartsWith("Plotgraph definition problem: plot.csv line 2", program.ReadLine());
        }

        [Fact]
        public void InputIsIgnoredUnlessItSelectsAnOfferedActionWhileNoneRuns()
        {
            Ready();
            // Cup2 names no offered action, so the program stays silent.
            Expect("input Take Cup2");
            // Drink is offered only from state 1, after Take.
            Expect("input Drink Cup1");
            // Lowercase take still selects Take(Player, Cup1), so label matching ignores case; the
            // commit line repeats the input as typed.
            Expect("input take Cup1", "start WalkTo(Player, Cup1)");
            // An action is already running, so go is ignored.
            Expect("input go(Home.Door)");
            Expect("succeeded WalkTo(Player, Cup1)", "got committed input take Cup1");
        }

        public void Dispose()
        {
            // The process is disposed before the folder is deleted, since its files live in that
            // folder.
            program?.Dispose();
            if (Directory.Exists(dir))
                Directory.Delete(dir, true);
        }
    }
}
