// Stand-in for the Loom threading asset: background threads, and a queue that runs their actions on
// the main thread in the Update of Loom's own component, made on first use and kept across scene loads.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class Loom : MonoBehaviour {
	static readonly List<Action> queue = new List<Action>();
	static readonly List<Thread> threads = new List<Thread>();
	static Loom current;

	public static Thread StartSingleThread(ThreadStart start, System.Threading.ThreadPriority priority, bool autoStart) {
		Ensure();
		Thread t = new Thread(start) { Priority = priority, IsBackground = true };
		lock (queue) threads.Add(t);
		if (autoStart) t.Start();
		return t;
	}

	/// <summary>Queues the action for the main thread; with waitForExecution the caller blocks until it has run.</summary>
	public static void DispatchToMainThread(Action action, bool waitForExecution, bool safeMode) {
		Ensure();
		ManualResetEventSlim done = new ManualResetEventSlim();
		lock (queue) {
			queue.Add(() => {
				try {
					action();
				} finally {
					done.Set();
				}
			});
			Monitor.PulseAll(queue);
		}
		if (waitForExecution) done.Wait();
	}

	static void Ensure() {
		if (current || Thread.CurrentThread.ManagedThreadId != Host.mainThread) return;
		GameObject go = new GameObject("Loom");
		DontDestroyOnLoad(go);
		current = go.AddComponent<Loom>();
	}

	internal static void Reset() {
		lock (queue) {
			queue.Clear();
			threads.Clear();
		}
		current = null;
	}

	/// <summary>
	/// Runs what the threads have queued. A thread that is still at work gets up to a second to queue
	/// its next action, so each frame takes one step of it, as on a device whose frames are slower
	/// than the work.
	/// </summary>
	void Update() {
		Action[] batch;
		lock (queue) {
			DateTime until = DateTime.UtcNow.AddSeconds(1);
			threads.RemoveAll(t => t.ThreadState == ThreadState.Stopped);
			while (queue.Count == 0 && threads.Exists(t => t.IsAlive) && DateTime.UtcNow < until) {
				Monitor.Wait(queue, 10);
			}
			batch = queue.ToArray();
			queue.Clear();
		}
		foreach (Action a in batch) a();
	}
}
