/*
 * Serializes access to game objects. Lock runs the callback at once and marks the object locked
 * when it is free; otherwise it queues the callback. Unlock passes the lock to the next queued
 * callback, or frees the object when none is waiting, so each Lock needs exactly one matching
 * Unlock.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Lockable
{
    public delegate void OnUnlock();
    private static Dictionary<GameObject, Queue<OnUnlock>> locked = new Dictionary<GameObject, Queue<OnUnlock>>();


    public static void Lock(GameObject obj, OnUnlock onUnlocked)
    {
    
        if (locked.ContainsKey(obj))
        {
            locked[obj].Enqueue(onUnlocked);
        }
        else
        {
            locked.Add(obj, new Queue<OnUnlock>());
            onUnlocked.Invoke();
        }
    }

    public static void Unlock(GameObject obj)
    {
        if(locked.ContainsKey(obj))
            if(locked[obj].Count==0)
                locked.Remove(obj);
            else
            {
            locked[obj].Dequeue().Invoke();
            }

    }

}
