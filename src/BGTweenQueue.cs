using UnityEngine;
using System.Collections;

/// <summary>
/// Plays each tween in turn, waiting the shared delay before each and the tween's own duration
/// after it, once or forever when loopQueue is set.
/// </summary>
public class BGTweenQueue : MonoBehaviour {

	public float delay;
	public bool playOnStart;
	public bool loopQueue;
	public BGTween[] tweens;

	// Event delegate and handlers
	public delegate void QueueFinished();
	/// <summary>
	/// The string-based StopCoroutine matches the string-based StartCoroutine below; both must keep
	/// using the method name for a restart to stop the old run.
	/// </summary>
	public delegate void QueueStarted();
	public delegate void QueueNextItemStarted();
	public delegate void QueueNextItemFinished();

	/// <summary>
	/// Handlers run from inside the coroutine, so one that throws ends the queue for that run.
	/// </summary>
	public event QueueFinished onQueueFinished;
	public event QueueStarted onQueueStarted;
	public event QueueNextItemStarted onQueueNextItemStarted;
	public event QueueNextItemFinished onQueueNextItemFinished;

	void Start () {
		if (playOnStart) {
			PlayQueue ();
		}
	}

	/// <summary>
	/// Both branches raise the item-started event before each item's delay.
	/// </summary>
	IEnumerator PlayQueueC () {
		// Play tween, when queue is finished - stop and fire finish event
		if (loopQueue == false) {

			// Disptach queue started event
			OnQueueStartedE ();

			// Play each tween in order
			for (int i = 0; i < tweens.Length; i++) {

				// Disptach queue next item started event
				OnQueueItemStarted ();

				// Wait for a estimated delay amount of seconds
				yield return new WaitForSeconds (delay);
				// Play the current tween in the queue
				tweens [i].Play ();
				// Wait for the tween to finish, then play the next queue item
				yield return new WaitForSeconds (tweens [i].timeDuration);

				// Disptach queue next item finished event
				OnQueueNextItemFinishedE ();
			}

			// Queue complete - despatch event
			OnQueueTweenFinished ();

		} else {
			// Play tween, when queue is finished - play again

			// Start to infinitely play the queue items
			while (true) {

				// Despatch queue started event
				OnQueueStartedE ();

				// Play animation queue numerous times
				for (int i = 0; i < tweens.Length; i++) {

					// Despatch queue next item started event
					OnQueueItemStarted ();

					// Wait for the delay before playing the queue item
					yield return new WaitForSeconds (delay);
					// Play the current tween in the queue
					tweens [i].Play ();
					// Wait for the tween to finish, then play the next queue item
					yield return new WaitForSeconds (tweens [i].timeDuration);

					// Despatch queue next item finished event
					OnQueueNextItemFinishedE ();
				}

				// Queue complete - despatch event
				OnQueueTweenFinished ();

				// Wait till end of frame to start queue again
				yield return new WaitForEndOfFrame ();
			}
		}
	}

	/// <summary>
	/// Does nothing while the object is inactive, since a coroutine cannot be started on an
	/// inactive object.
	/// </summary>
	public void PlayQueue () {

		// Return from function if the game object is disabled
		if (!gameObject.activeInHierarchy) {
			return;
		}

		// Stop the current queue
		StopCoroutine ("PlayQueueC");

		// Start the queue
		StartCoroutine ("PlayQueueC");
	}

	/// <summary>
	/// Removes every handler from the item-started event, one invocation-list entry at a time; does
	/// nothing when none are attached.
	/// </summary>
	public void ClearAllTweenStartingEvents () {
		if (onQueueNextItemStarted != null) {
			System.Delegate[] allInvs = onQueueNextItemStarted.GetInvocationList ();
			if (allInvs != null) {
				for (int i = 0; i < allInvs.Length; i++) {
					onQueueNextItemStarted -= allInvs [i] as QueueNextItemStarted;
				}
			}
		}
	}

	/// <summary>
	/// Same as ClearAllTweenStartingEvents but for the queue-finished event; other events keep
	/// their handlers.
	/// </summary>
	public void ClearAllFinishEvents () {
		if (onQueueFinished != null) {
			System.Delegate[] allInvs = onQueueFinished.GetInvocationList ();
			if (allInvs != null) {
				for (int i = 0; i < allInvs.Length; i++) {
					onQueueFinished -= allInvs [i] as QueueFinished;
				}
			}
		}
	}

	// Event despatch functions

	void OnQueueTweenFinished () {
		// A null check is needed because invoking an event with no subscribers would throw.
		if (onQueueFinished != null) {
			onQueueFinished ();
		}
	}

	void OnQueueItemStarted () {
		if (onQueueNextItemStarted != null) {
			onQueueNextItemStarted ();
		}
	}

	void OnQueueStartedE () {
		if (onQueueStarted != null) {
			onQueueStarted ();
		}
	}

	void OnQueueNextItemFinishedE () {
		if (onQueueNextItemFinished != null) {
			onQueueNextItemFinished ();
		}
	}

}
