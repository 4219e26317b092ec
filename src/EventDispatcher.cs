/*
 * A static publish-subscribe registry that keeps listeners per event name with their owning
 * GameObject, removes them by owner, and calls them in registration order with the event's
 * arguments.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EventDispatcher  {

	private struct Event
	{
		public GameObject reciever;
		public Action<object[]> eventListener;
	}

	private static Dictionary<string, List<Event>> eventListeners = new Dictionary<string, List<Event>>();

	public static void RegisterEvent(string eventName, GameObject reciever, Action<object[]> processor)
	{
		if (!eventListeners.ContainsKey(eventName))
			eventListeners.Add(eventName, new List<Event>());

		// Duplicates are not checked, so registering the same listener twice calls it twice for
		// each event.
		eventListeners[eventName].Add(new Event(){
			reciever = reciever,
			eventListener = processor});
	}

	public static void UnregisterEvent(string eventName, GameObject reciever)
	{
		if (eventListeners.ContainsKey(eventName))
			eventListeners[eventName].RemoveAll(e => e.reciever == reciever);
	}

	public static void InvokeEvent(string eventName, params object[] args)
	{
		if (eventListeners.ContainsKey(eventName))
		{
			// Unity's == reports destroyed GameObjects as null, so listeners whose owner was
			// destroyed are dropped here before the rest are called.
			eventListeners[eventName].RemoveAll(e => e.reciever == null);
			for (int i = 0; i < eventListeners[eventName].Count; i++)
			{
				eventListeners[eventName][i].eventListener(args);
			}
		}
	}
}
