/*
 * Runs a character animation as a subaction that succeeds or fails. OnStart finds the named object
 * through Place and takes its Character; if either is missing the subaction fails at once. With
 * the default exit event the animation is started and the subaction succeeds straight away. With
 * any other exit event it passes a callback and waits for the character's animation to report that
 * event. OnStop stops whatever animation the character is playing.
 */
using Renlavex.Actions;
using Renlavex.Controls;
using Renlavex.Entities;
using Renlavex.Extensions;
using UnityEngine;

public class Animate : Subaction
{
    private Character character;
    private string characterName;
    private Character.Animations animation;
    private CharacterAnimation.AnimationExitEvent exitEvent;

    public override string Name => "Animate";

    public override int ArgumentCount => 2;

    public Animate(string character, Character.Animations animation = Character.Animations.Idle,
        CharacterAnimation.AnimationExitEvent exitEvent = CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished)
        : base(character, animation.ToString())
    {
        this.characterName = character;
        this.animation = animation;
        this.exitEvent = exitEvent;
    }

    protected override void OnStart()
    {
        GameObject obj = Place.Find(characterName);
        // The assignment inside the condition stores the character in the field that Event and
        // OnStop later use.
        if (!obj || !(character = obj.Character()))
            Fail();
        else switch (exitEvent)
        {
            case CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished:
                    character.Animate(animation);
                    Succeed();
                    break;
                default:
                    // Each reported exit goes to Event, which decides whether it is the one this
                    // subaction waits for.
                    character.Animate(animation,e=>Event(e));
                    break;
            }
    }

    private void Event(CharacterAnimation.AnimationExitEvent exit)
    {
        // Exits other than the chosen one are ignored, as is any report arriving once the status
        // is no longer Running.
        if (exit==exitEvent && Status==Status.Running)
            Succeed();
    }

    protected override void OnStop()
    {
        character.animation.StopPlayingAnimation();
    }
}
