using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
namespace solrezo
{
	/**
 * Behaviour which allows  enqueueing of actions from background threads
 * to be executed in main thread on Update
 **/

	public class UnityMainThreadDispatcher : MonoBehaviour
	{
/// <summary>
/// Shared by every instance and filled from any thread, so every read and write goes through a lock
/// on this queue.
/// </summary>
private static readonly Queue<Action> _executionQueue = new Queue<Action>();

static	UnityMainThreadDispatcher _instance = null;

void Start ()
{
	DontDestroyOnLoad(gameObject);
	
	_instance = this;
}

public void Update()
{
lock(_executionQueue)
{
	// Runs on the main thread while holding the lock, so other threads calling Enqueue wait until
	// the whole queue has been drained.
	while (_executionQueue.Count > 0) {
		_executionQueue.Dequeue().Invoke ();
	}
}
}


/**
     * Locks the queue and adds the Action to the queue
     * @action - Action that will be executed from the main thread.
     */
public void Enqueue(Action action)
{
lock (_executionQueue) {
	// The queued action is wrapped in another delegate, so a null action is accepted here and only
	// throws when Update runs it.
	_executionQueue.Enqueue (() => {
		action();
	});
}
}


/**
        * Checks if the dispatcher instance exists
        * Returns true if the instance exists
        */
public static bool Exists()
{
	return _instance != null;
}


/// <summary>
/// Creates a new object with this component on first use. Its Start later marks it to survive scene
/// loads.
/// </summary>
public static UnityMainThreadDispatcher Instance()
{
	if (!Exists ()) {
		var dispatcherObject = new GameObject ();
		dispatcherObject.name = "UnityMainThreadDispatcher";

		_instance = dispatcherObject.AddComponent<UnityMainThreadDispatcher> ();

		return _instance;
	}
	
	return _instance;
}

void Awake()
{
	// Keeps the first live instance. Start runs later and overwrites it with whichever component
	// started last.
	if (_instance == null) {
		_instance = this;
	}
}

void OnDestroy()
{
	_instance = null;
}
	}
}
