/*
 * Keeps an ordered list of handler objects, each held once, and dispatches work to the handlers
 * assignable to a requested interface type. Call runs an action on every match. CallFirst stops
 * after the first match, or in its predicate form after the first match that returns true.
 * CallSequence yields each match's routine in list order, then runs a callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class EventManager {
	private static EventManager instance;
	private List<IEventHandler> handlers = new List<IEventHandler>();

	public EventManager() {
	}

	public static EventManager Instance {
		get {
			if (instance == null) {
				instance = new EventManager();
			}
			return instance;
		}
	}

	public void AddHandler(IEventHandler handler) {
		// Contains compares by equality, so adding the same handler twice leaves one entry.
		if (!handlers.Contains(handler)) {
			handlers.Add(handler);
		}
	}

	public void AddHandlers<T>(IEnumerable<T> handlers) where T : IEventHandler {
		foreach (T handler in handlers) {
			AddHandler(handler);
		}
	}

	public void RemoveHandler(IEventHandler handler) {
		handlers.Remove(handler);
	}

	public void RemoveHandlers<T>(IEnumerable<T> handlers) where T : IEventHandler {
		foreach (T handler in handlers) {
			RemoveHandler(handler);
		}
	}

	public void Call<T>(Action<T> action) where T : IEventHandler {
		// Count is read again on each pass, so handlers added during dispatch are also visited.
		for (int i = 0; i < handlers.Count; i++) {
			IEventHandler handler = handlers[i];
			if (handler is T) {
				EventHelper.SafeCall<T>(action, (T)handler);
			}
		}
	}

	public void CallSequence<T>(Func<T, IEnumerator> yieldInstruction, Action callback) where T : IEventHandler {
		InvokeHelper.Invoke(Sequence<T>(yieldInstruction, callback));
	}

	/// <summary>
	/// The enumerator is lazy: handlers are read only as it advances, and the callback runs after
	/// the last match's routine has been yielded.
	/// </summary>
	private IEnumerator Sequence<T>(Func<T, IEnumerator> yieldInstruction, Action callback) where T : IEventHandler {
		for (int i = 0; i < handlers.Count; i++) {
			IEventHandler handler = handlers[i];

			if (handler is T) {
				yield return yieldInstruction((T)handler);
			}
		}

		EventHelper.SafeCall(callback);	
	}

	public void CallFirst<T>(Action<T> action) where T : IEventHandler {
		if (handlers.Count > 0) {
			for (int i = 0; i < handlers.Count; i++) {
				IEventHandler handler = handlers[i];
				if (handler is T) {
					EventHelper.SafeCall<T>(action, (T)handler);
					break;
				}
			}
		}
	}

	public void CallFirst<T>(Predicate<T> action) where T : IEventHandler {
		if (handlers.Count > 0) {
			for (int i = 0; i < handlers.Count; i++) {
				IEventHandler handler = handlers[i];
				if (handler is T && action((T)handler)) {
					break;
				}
			}
		}
	}

	/// <summary>
	/// Returns false for an empty list.
	/// </summary>
	public bool ContainsEventHandler<T>() where T : IEventHandler {
		if (handlers.Count > 0) {
			for (int i = 0; i < handlers.Count; i++) {
				if (handlers[i] is T) {
					return true;
				}
			}
		}
		return false;
	}
}
