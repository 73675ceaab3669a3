/*
 * Each test starts the scene with Start and then plays one exchange. It writes an input line,
 * checks each start command the program prints, in order, and answers it with Confirm before the
 * next one is expected. Reads with a timeout that must return null show that the program holds its
 * next command until the previous one is confirmed. Reads with a longer timeout measure how long
 * the program waits before acting.
 */
namespace Tests
{
    using System.Linq;
    using Xunit;

    /// <summary>
    /// The 001 scene program, run as its users run it: commands on standard output, confirmations
    /// and player input on standard input.
    /// </summary>
    public class SceneTests
    {
        static ChildProgram Start()
        {
            var scene = new ChildProgram(ChildProgram.Path("001_ConsoleExperienceManager", "ConsoleExperienceManager"));
            // Reading up to this exact line skips whatever the scene prints first, so each test
            // begins just after the courtyard door's Open icon is enabled; Start never confirms
            // that command.
            scene.ReadUntil(l => l == "start EnableIcon(Open, CourtyardDoor, 'Open door', true)");
            return scene;
        }

        /// <summary>Sends a command's confirmation as the engine would, with the quotes dropped.</summary>
        static void Confirm(ChildProgram scene, string command)
        {
            // For "start EnableIcon(Take, Cup1, 'take', true)" this writes "succeeded
            // EnableIcon(Take, Cup1, take, true)": the prefix is cut by its length and every
            // single quote is removed.
            scene.WriteLine("succeeded " + command.Substring("start ".Length).Replace("'", ""));
        }

        [Fact]
        public void OpeningTheCourtyardDoorWaitsForEachConfirmation()
        {
            using (var scene = Start())
            {
                scene.WriteLine("input Open CourtyardDoor");
                // The order here is the order the program must print. The loop below takes the
                // list from its second entry, since the first is checked on its own just before
                // it.
                var expected = new[] { "DisableInput()", "OpenDoor(Vizzini, CourtyardDoor)", "FadeOut()", "SetPosition(Vizzini, DiningRoom, DiningRoomDoor)", "SetCameraMode(object)", "FadeIn()", "EnableInput()" };
                Assert.Equal("start DisableInput()", scene.ReadLine());
                foreach (var command in expected.Skip(1))
                {
                    var line = scene.ReadLine();
                    Assert.Equal("start " + command, line);
                    // Nothing further comes before the confirmation.
                    Assert.Null(scene.ReadLine(300));
                    Confirm(scene, line);
                }
            }
        }

        [Fact]
        public void LeavingTheTableDisablesEveryTakeIconThatArrivingEnabled()
        {
            using (var scene = Start())
            {
                // Arriving at the table enables three Take icons, table first and then each cup,
                // and each comes only after the one before is confirmed.
                scene.WriteLine("input arrived Vizzini position DiningRoomTable");
                Assert.Equal("start EnableIcon(Take, DiningRoomTable, 'Take from table', true)", scene.ReadLine());
                // Lines.Last() is the line the ReadLine above just returned, so the confirmation
                // echoes that command.
                Confirm(scene, scene.Lines.Last());
                Assert.Equal("start EnableIcon(Take, Cup1, 'take', true)", scene.ReadLine());
                Confirm(scene, scene.Lines.Last());
                Assert.Equal("start EnableIcon(Take, Cup2, 'take', true)", scene.ReadLine());
                Confirm(scene, scene.Lines.Last());
                // Leaving the table must undo the arrival, disabling the same three targets in the
                // same order.
                scene.WriteLine("input exited Vizzini position DiningRoomTable");
                foreach (var target in new[] { "DiningRoomTable", "Cup1", "Cup2" })
                {
                    Assert.Equal("start DisableIcon(Take, " + target + ")", scene.ReadLine());
                    Confirm(scene, scene.Lines.Last());
                }
            }
        }

        [Fact]
        public void AttackingWestleyWithTheSwordDrawnWinsAndEnds()
        {
            using (var scene = Start())
            {
                scene.WriteLine("input Draw Sword");
                Assert.Equal("start HideList()", scene.ReadLine());
                // HideList() gets no confirmation before this line is read, so the program goes on
                // to the next command without one.
                Assert.Equal("start DisableIcon(Draw, Sword)", scene.ReadLine());
                Confirm(scene, scene.ReadLine());
                Assert.Equal("start Draw(Sword, Vizzini)", scene.ReadLine());
                Confirm(scene, scene.Lines.Last());
                // With the sword drawn, arriving at Westley offers two icons, talk and attack,
                // with no fourth argument unlike the table's icons.
                scene.WriteLine("input arrived Vizzini position Westley");
                Assert.Equal("start EnableIcon(TalkTo, Westley, 'Talk to Westley')", scene.ReadLine());
                Confirm(scene, scene.Lines.Last());
                Assert.Equal("start EnableIcon(Attack, Westley, 'Attack Westley!')", scene.ReadLine());
                Confirm(scene, scene.Lines.Last());
                scene.WriteLine("input Attack Westley");
                // ReadUntil passes over anything the attack prints first and returns the Attack
                // line itself, which is then confirmed.
                Confirm(scene, scene.ReadUntil(l => l == "start Attack(Vizzini, Westley)"));
                Assert.Equal("start SetNarration('That is correct. You win!')", scene.ReadLine());
                Confirm(scene, scene.Lines.Last());
                Assert.Equal("start ShowNarration()", scene.ReadLine());
                // The narration is held for seven seconds before it is hidden.
                Assert.Null(scene.ReadLine(6000));
                // After six seconds of silence, a further wait of up to three seconds places
                // HideNarration between 6 and 9 seconds after ShowNarration, which brackets the
                // seven-second hold.
                Assert.Equal("start HideNarration()", scene.ReadLine(3000));
                Confirm(scene, scene.Lines.Last());
                // The scene ends without waiting for another line.
                Assert.True(scene.WaitForExit());
            }
        }
    }
}
