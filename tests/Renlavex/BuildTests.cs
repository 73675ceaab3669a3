namespace Tests
{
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
        static Status Run(Action action)
        {
            action.Start();
            for (int i = 0; i < 100 && action.Status == Status.Running; i++)
                action.Update();
            return action.Status;
        }

        [Fact]
        public void ASequenceRunsItsStepsInOrderAndAConditionalPicksItsBranch()
        {
            // AddComponent also adds the components that Character requires.
            Character player = new GameObject("Player").AddComponent<Character>();
            Assert.NotNull(player.GetComponent<CharacterControls>());
            Camera.Target = player;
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
            var conditional = new Conditional(false, new DisableInput());
            Assert.Equal(Status.Succeeded, Run(conditional));
            conditional.Stop();
            Assert.Equal(Status.Failed, conditional.Status);
        }

        [Fact]
        public void SheatheFailsWithoutTheSwordAndBanishesItOnceTheAnimationFinished()
        {
            var limbo = new GameObject("Limbo");
            Character guard = new GameObject("Guard").AddComponent<Character>();
            foreach (string part in new[] { "hand_l", "hand_r", "Model" })
                new GameObject(part).transform.SetParent(guard.transform);
            guard.transform.Find("Model").gameObject.AddComponent<Animator>();
            // The first frame runs Character.Start, which finds the hands and the animation.
            Frames.Run(0.1f);
            Assert.Equal(Status.Failed, Run(new Sheathe(new[] { "Guard", "GuardSword" })));

            GameObject sword = new GameObject("GuardSword");
            sword.AddComponent<Item>();
            var sheathe = new Sheathe(new[] { "Guard", "GuardSword" });
            Assert.Equal(Status.Running, Run(sheathe));
            // What the animator's state does when the animation is over.
            guard.animation.OnAnimationFinished[Animator.StringToHash("Sheathe")](CharacterAnimation.AnimationExitEvent.OnFinished);
            Assert.Equal(Status.Succeeded, sheathe.Status);
            Assert.Equal(limbo.transform, sword.transform.parent);
        }
    }
}
