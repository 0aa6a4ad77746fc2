using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Event hub keyed by GameEvent. A listener and the broadcasts of its event must use the same
/// argument types. A broadcast with no listener does nothing.
/// </summary>
public static class Messenger
{
	static Dictionary<GameEvent, Delegate> eventTable = new Dictionary<GameEvent, Delegate> ();

	#region Listeners

	public static void AddListener (GameEvent eventType, Callback handler)
	{
		Add (eventType, handler);
	}

	public static void AddListener<T> (GameEvent eventType, Callback<T> handler)
	{
		Add (eventType, handler);
	}

	public static void RemoveListener (GameEvent eventType, Callback handler)
	{
		Remove (eventType, handler);
	}

	public static void RemoveListener<T> (GameEvent eventType, Callback<T> handler)
	{
		Remove (eventType, handler);
	}

	static void Add (GameEvent eventType, Delegate handler)
	{
		Delegate current;
		eventTable.TryGetValue (eventType, out current);
		eventTable [eventType] = Delegate.Combine (current, handler);
	}

	static void Remove (GameEvent eventType, Delegate handler)
	{
		Delegate current;
		if (!eventTable.TryGetValue (eventType, out current))
			return;
		current = Delegate.Remove (current, handler);
		if (current == null)
			eventTable.Remove (eventType);
		else
			eventTable [eventType] = current;
	}

	#endregion

	#region Broadcast

	public static void Broadcast (GameEvent eventType)
	{
		Delegate current;
		if (eventTable.TryGetValue (eventType, out current))
			((Callback)current) ();
	}

	public static void Broadcast<T> (GameEvent eventType, T arg1)
	{
		Delegate current;
		if (eventTable.TryGetValue (eventType, out current))
			((Callback<T>)current) (arg1);
	}

	#endregion

	/// <summary>
	/// Forgets every listener. MessengerHelper calls this on each scene unload.
	/// </summary>
	public static void Cleanup ()
	{
		eventTable.Clear ();
	}
}
