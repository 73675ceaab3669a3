/*
 * Controls a piece of furniture that can open and close with an animation and can swap its main
 * model for a replacement. OnValidate fills the references from child objects named Main,
 * Alternate, Effect and Default. Open and Close play the clip forward or backward in a coroutine
 * and wait for the clip's length. They then set the open flag and run the callback, and when the
 * furniture is already in the requested state the callback runs at once. Show and Hide switch
 * between the main object and the replacement and enable or disable interaction to match.
 */
using Renlavex.Entities;
using Renlavex.Extensions;
using System;
using System.Collections;
using UnityEngine;

public class Furniture : Entity
{
    [SerializeField]
    protected Transform defaultPosition;

    [SerializeField]
    private GameObject replacement;
    [SerializeField]
    private GameObject objectToHide;

    public bool open = false;
    [SerializeField]
    private Animation openAnimation;
    [SerializeField]
    private AnimationClip animationClip;

    public Character.Animations agentOpenAnimation;
    public Character.Animations agentCloseAnimation;

    public void OnValidate()
    {
        openAnimation = GetComponentInChildren<Animation>();
        objectToHide = transform.Find("Main")?.gameObject;
        replacement = transform.Find("Alternate")?.gameObject;
        effectPosition = transform.Find("Effect",true);
        defaultPosition = transform.Find("Default", true);
    }

    public override Transform DefaultPosition
    {
        get
        {
            // A Default child that exists but is inactive yields null instead of falling back to
            // the base position.
            if (defaultPosition != null)
            {
                if(defaultPosition.gameObject.activeInHierarchy)
                    return defaultPosition;
                else
                    return null;
            }
            else
                return base.DefaultPosition;
        }
    }
    internal void Show()
    {
        if(replacement)
            replacement.SetActive(false);
        objectToHide.SetActive(true);
        Interactable.enabled = true;
    }

    internal void Hide()
    {
        objectToHide.SetActive(false);
        if(replacement)
            replacement.SetActive(true);
        Interactable.enabled = false;
    }

    /// <summary>
    /// An agent animation is needed only when the state would change and an animation other than
    /// None is set.
    /// </summary>
    public bool RequiresAgentToOpen => !open && agentOpenAnimation!=Character.Animations.None;
    public bool RequiresAgentToClose => open && agentCloseAnimation!=Character.Animations.None;
    AnimationClip AnimationClip
    {
        get
        {
            // A clip set in the inspector takes priority over the Animation component's own clip.
            if (animationClip != null)
                return animationClip;
            else if (HasAnimation)
            {
                return openAnimation.clip;
            }
            else
                return null;
        }
    }
    public bool HasAnimation => openAnimation != null;
    public float AnimationLength => AnimationClip.length;

    IEnumerator Play(float speed=1, Action OnComplete = null)
    {
        if (openAnimation!=null)
        {
            openAnimation.clip = AnimationClip;
            // The speed is set on the clip's state: 1 plays it forward and -1 backward.
            openAnimation[AnimationClip.name].speed = speed;
            // Played in reverse, the clip starts from its end.
            if (speed < 0)
                openAnimation[AnimationClip.name].time = AnimationLength;
            openAnimation.Play();
            yield return new WaitForSeconds(AnimationLength);
        }
        // Without an Animation component the callback runs at once, so the open flag still
        // changes.
        OnComplete?.Invoke();

    }

    public void Open(Action OnComplete = null)
    {
        // The flag changes only after the wait ends, so during playback Open, Close and the
        // RequiresAgent properties still see the old state.
        Action Temp = () =>
        {
            open = true;
            OnComplete?.Invoke();
        };
        if (!open)
            StartCoroutine(Play(1, Temp));
        else
            Temp?.Invoke();

    }

    public void Close(Action OnComplete = null)
    {
        Action Temp = () => { open = false;
            OnComplete?.Invoke();
        };
        if (open)
            StartCoroutine(Play(-1, Temp));
        else
            Temp?.Invoke();
    }
}
