/*
 * Runs work queued from any thread on Unity's main thread. Enqueue adds coroutines under a lock,
 * and each Update starts every queued coroutine on the single kept instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UnityMainThreadDispatcher : MonoBehaviour
{

    private static readonly Queue<IEnumerator> _executionQueue = new Queue<IEnumerator>();

    public static UnityMainThreadDispatcher _instance = null;
    void Awake()
    {
        if (_instance != null)
        {
            GameObject.Destroy(this.gameObject);
        }
        else
        {
            _instance = this;
        }
    }

    public static void Enqueue(IEnumerator action)
    {
        lock (_executionQueue)
        {
            _executionQueue.Enqueue(action);
        }
    }

    public static void Enqueue(Action action)
    {
        // Needs _instance set by Awake first; while it is null, this call throws
        // NullReferenceException.
        Enqueue(_instance.ActionWrapper(action));
    }


    void Update()
    {
        lock (_executionQueue)
        {
            while (_executionQueue.Count > 0)
            {
                StartCoroutine(_executionQueue.Dequeue());
            }
        }
    }

    IEnumerator ActionWrapper(Action a)
    {
        a();
        yield return null;
    }
}
