/*
 * Runs the game's actions against objects built from UnityEngine types, stepping each action
 * through Run. Frames.Run lets frames pass, so that components run their Start and timed effects
 * play out. MakeCharacter builds the child objects a Character looks for before that first frame.
 * The tests share scene and static state such as Limbo, Camera.Target, the Input flags and
 * Using.Locks. The Renlavex collection keeps xUnit from running them in parallel with other tests
 * of that collection.
 */
namespace Tests
{
    using System.Globalization;
    using System.Reflection;
    using System.Threading;
    using Renlavex.Actions;
    using Renlavex.Controls;
    using Renlavex.Entities;
    using UnityEngine;
    using Xunit;
    using Camera = Renlavex.Controls.Camera;
    using Input = Renlavex.Controls.Input;

    /// <summary>
    /// The game's actions, run on objects made through the Unity stand-in.
    /// </summary>
    [Collection("Renlavex")]
    public class BuildTests
    {
        /// <summary>
        /// Starts the action, then updates it until it stops running or 100 updates pass. A
        /// returned Running therefore means the action was still running after 100 updates, which
        /// the Sheathe and walk tests expect.
        /// </summary>
        static Status Run(Action action)
        {
            action.Start();
            for (int i = 0; i < 100 && action.Status == Status.Running; i++)
                action.Update();
            return action.Status;
        }

        /// <summary>
        /// The scene's Limbo, which finding objects by name needs; made when missing.
        /// </summary>
        static GameObject Limbo() => GameObject.Find("Limbo") ?? new GameObject("Limbo");

        /// <summary>
        /// A character with the parts its Start looks for (hands, and a model with an animator),
        /// started by a frame.
        /// </summary>
        static Character MakeCharacter(string name, bool standing = true)
        {
            // MakeCharacter: the parts are added before the frame below, so Character's Start
            // finds them.
            Character character = new GameObject(name).AddComponent<Character>();
            foreach (string part in new[] { "hand_l", "hand_r", "Model" })
                new GameObject(part).transform.SetParent(character.transform);
            character.transform.Find("Model").gameObject.AddComponent<Animator>();
            Frames.Run(0.1f);
            character.Standing = standing;
            return character;
        }

        [Fact]
        public void ASequenceRunsItsStepsInOrderAndAConditionalPicksItsBranch()
        {
            // AddComponent also adds the components that Character requires.
            Character player = new GameObject("Player").AddComponent<Character>();
            Assert.NotNull(player.GetComponent<CharacterControls>());
            Camera.Target = player;
            // EnableInput runs first. Then the Conditional's true branch, DisableTargetInput,
            // runs, and its EnableInput alternative is left unused.
            var sequence = new Sequence(new EnableInput(), new Conditional(true, new DisableTargetInput("Player"), new EnableInput()));
            Assert.Equal(Status.Succeeded, Run(sequence));
            Assert.True(Input.isVisible);
            Assert.False(Input.isEnabled);
            // Stopping reverts the finished steps, the chosen branch among them.
            sequence.Stop();
            Assert.True(Input.isEnabled);
        }

        [Fact]
        public void AConditionalWithNoActionForItsBranchSucceedsAndCanBeStopped()
        {
            // With a false condition and only one action, no action is chosen.
            var conditional = new Conditional(false, new DisableInput());
            Assert.Equal(Status.Succeeded, Run(conditional));
            conditional.Stop();
            // Stopping a conditional that had nothing to run still leaves it Failed.
            Assert.Equal(Status.Failed, conditional.Status);
        }

        [Fact]
        public void SheatheFailsWithoutTheSwordAndBanishesItOnceTheAnimationFinished()
        {
            var limbo = Limbo();
            Character guard = MakeCharacter("Guard");
            // No GuardSword object exists yet, so Sheathe fails.
            Assert.Equal(Status.Failed, Run(new Sheathe(new[] { "Guard", "GuardSword" })));

            GameObject sword = new GameObject("GuardSword");
            sword.AddComponent<Item>();
            var sheathe = new Sheathe(new[] { "Guard", "GuardSword" });
            // The animation never finishes by itself here, so Sheathe is still running after 100
            // updates.
            Assert.Equal(Status.Running, Run(sheathe));
            // What the animator's state does when the animation is over.
            guard.animation.OnAnimationFinished[Animator.StringToHash("Sheathe")](CharacterAnimation.AnimationExitEvent.OnFinished);
            Assert.Equal(Status.Succeeded, sheathe.Status);
            // Once finished, the sword is moved under Limbo.
            Assert.Equal(limbo.transform, sword.transform.parent);
        }
    

        [Fact]
        public void AlignTogetherFailsQuietlyWhenTheTargetIsNoCharacter()
        {
            MakeCharacter("Sitter", false);
            new GameObject("Crate");
            // Crate has no Character, so aligning the seated Sitter with it fails.
            Assert.Equal(Status.Failed, Run(new AlignTogether("Sitter", "Crate")));
            // Here Align has already failed, on the first argument.
            Assert.Equal(Status.Failed, Run(new AlignTogether("Crate", "Crate")));
        }

        [Fact]
        public void AddingToTheListFailsWhenThereIsNoList()
        {
            // No list object exists in the scene, so adding fails.
            Assert.Equal(Status.Failed, Run(new AddToList(new[] { "Cup" })));
        }

        [Fact]
        public void DisableEffectWithNoNameRemovesTheOverheadAndTheAuraEffects()
        {
            Limbo();
            Character mage = MakeCharacter("Mage");
            Transform overhead = new GameObject("Overhead").transform;
            overhead.SetParent(mage.transform);
            // The effect point that Unity sets from the character's prefab.
            typeof(Entity).GetField("effectPosition", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(mage, overhead);
            // halo sits under the overhead point and fire under the feet.
            new GameObject("halo").transform.SetParent(overhead);
            new GameObject("fire").transform.SetParent(mage.feet);
            Assert.Equal(Status.Succeeded, Run(new DisableEffect("Mage")));
            Frames.Run(0.1f);
            // The frame above lets the removal take effect before the counts are checked.
            Assert.Equal(0, overhead.childCount);
            Assert.Equal(0, mage.feet.childCount);
            // An unknown character name fails.
            Assert.Equal(Status.Failed, Run(new DisableEffect("Nobody")));
        }

        [Fact]
        public void GiveNeedsTheTaker()
        {
            // The error comes from the constructor, before Start.
            Assert.Throws<ActionArgumentException>(() => new Give("Giver", "Cup"));
        }

        [Fact]
        public void SkinColorDefaultsToTheFirstToneAndAnUnknownHairColorIsNotKept()
        {
            Character dresser = MakeCharacter("Dresser");
            foreach (string part in new[] { "Skin", "Naked" })
                new GameObject(part).AddComponent<Renderer>().transform.SetParent(dresser.transform);
            Assert.Equal(Status.Succeeded, Run(new SetSkinColor("Dresser")));
            // With no tone given, the first tone, "0", is stored.
            Assert.Equal("0", dresser.profile.skinColor);
            dresser.profile.hairColor = "Black";
            // red is not a known hair color, so the action fails and the earlier value stays.
            Assert.Equal(Status.Failed, Run(new SetHairColor("Dresser", "red")));
            Assert.Equal("Black", dresser.profile.hairColor);
        }

        [Fact]
        public void AWalkRunsInsideItsUsingAndStoppingTheUsingStopsTheWalkAndFreesTheWalker()
        {
            Limbo();
            MakeCharacter("Walker");
            new GameObject("Well").transform.position = new Vector3(10, 0, 0);
            var walk = new WalkTo("Walker", "Well");
            // Using holds Walker's lock while its sequence runs, and the walk to x 10 is still
            // running after 100 updates.
            var use = new Using(new Sequence(walk), "Walker");
            Assert.Equal(Status.Running, Run(use));
            Assert.Equal(Status.Running, walk.Status);
            // Another scene waits for the walker, and may be stopped while it waits.
            var waiting = new Using(new Sequence(new EnableInput()), "Walker");
            Assert.Equal(Status.Running, Run(waiting));
            // The waiting Using is stopped first, so only use's lock remains.
            waiting.Stop();
            use.Stop();
            // Stopping the Using stops the walk inside it, which ends Failed, and releases
            // Walker's lock.
            Assert.Equal(Status.Failed, walk.Status);
            Assert.False(Using.Locks.IsLocked("Walker"));
        }

        [Fact]
        public void WalkToSpotFailsForAMissingCharacterAndNumbersReadTheSameInEveryCulture()
        {
            Limbo();
            MakeCharacter("Runner").transform.position = new Vector3(1.5f, 0, 0);
            // Nobody names no object, so the action fails.
            Assert.Equal(Status.Failed, Run(new WalkToSpot("Nobody", "1", "0", "1")));
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // In de-DE the comma is the decimal separator, so "1.5" read by the current culture
            // would not give 1.5. Success below shows these numbers are read the same in every
            // culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // The runner already stands at x 1.5.
                Assert.Equal(Status.Succeeded, Run(new WalkToSpot("Runner", "1.5", "0", "0")));
                Assert.Equal(Status.Succeeded, Run(new CreateEffect("Runner", "diamond", "1.5")));
            }
            finally
            {
                // The culture is restored in finally, so later tests on this thread keep the
                // original one.
                Thread.CurrentThread.CurrentCulture = culture;
            }
            Frames.Run(2);
            // After two more frames, no object named diamond remains.
            Assert.Null(GameObject.Find("diamond"));
        }

        [Fact]
        public void APanToAYawJustBelowZeroEndsAndGivesTheViewBackToTheCamera()
        {
            Character viewer = MakeCharacter("Viewer");
            var focus = new GameObject("FocusCamera");
            focus.AddComponent<UnityEngine.Camera>();
            focus.transform.SetParent(viewer.transform);
            // The pan goes from the tracking camera at yaw 0 to this yaw, which reads as 360.
            focus.transform.eulerAngles = new Vector3(0, -0.00001f, 0);
            var curve = new GameObject("Curve").AddComponent<AnimationCurveInstance>();
            // The curve that Unity loads from the scene; an empty one.
            typeof(AnimationCurveInstance).GetField("curve", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(curve, new AnimationCurve());
            Camera.Target = viewer;
            Camera.ChangeTrackingCamera(new GameObject("Tracking").AddComponent<UnityEngine.Camera>(), viewer.gameObject);
            Camera.Mode = Camera.CameraMode.Track;
            // The pan succeeds instead of running on; the test's name ties this to the target yaw
            // just below zero.
            Assert.Equal(Status.Succeeded, Run(new Pan()));
            Frames.Run(0.1f);
            // After the pan, the focus camera's object is active again and no object named active
            // or second remains.
            Assert.True(focus.activeSelf);
            Assert.Null(GameObject.Find("active"));
            Assert.Null(GameObject.Find("second"));
        }
    }
}
