/*
 * Keeps an in-process list of listener objects keyed by event name. An event is delivered by
 * calling, through reflection, the listener's public method named like the event. Registering
 * skips a listener and name pair already present. Singleton entries survive ClearNonSingletons and
 * leave only through Unregister.
 */
using System.Reflection;
using GarbeRa.Services.Core;

namespace GarbeRa.Services.Impl;

public class EventBusService : IEventBusService, IBaseService
{
	private static EventBusService instance;

	public static EventBusService Instance
	{
		get => instance ?? (instance = new EventBusService());
	}

	private readonly List<EventListenerWrapper> listeners = new();

	private EventBusService()
	{
	}

	public void Register(object listener, string eventName)
	{
		if (!listeners.Any(l => l.Listener == listener && l.eventName == eventName))
		{
			listeners.Add(new EventListenerWrapper(listener, eventName));
		}
	}

	public void RegisterSingleton(object listener, string eventName)
	{
		if (!listeners.Any(l => l.Listener == listener && l.eventName == eventName))
		{
			listeners.Add(new EventListenerWrapper(listener, eventName) { isSingleton = true });
		}
	}

	public void Unregister(object listener)
	{
		listeners.RemoveAll(l => l.Listener == listener);
	}

	public void ClearNonSingletons()
	{
		listeners.RemoveAll(l => !l.isSingleton);
	}

	public void PostEvent(object e, string eventName)
	{
		// The list is snapshotted with ToList, so a handler that registers or unregisters during
		// delivery does not disturb the loop.
		listeners
			.Where(l => l.eventName == eventName)
			.ToList()
			.ForEach(l => l.PostEvent(e));
	}

	/// <summary>
	/// Calls a parameterless method named eventName on the first listener for that name. type
	/// overrides where it is looked up, and null comes back when no listener or method exists.
	/// </summary>
	public object GetEvent(string eventName, Type type = null)
	{
		var listener = listeners.FirstOrDefault(l => l.eventName == eventName)?.Listener;
		var methodInfo = (type ?? listener?.GetType())?.GetMethod(eventName);
		return methodInfo?.Invoke(listener, null);
	}

	private class EventListenerWrapper
	{
		public object Listener { get; private set; }

		private readonly MethodBase method;
		public string eventName;
		public bool isSingleton { get; set; }

		public EventListenerWrapper(object listener, string eventName)
		{
			Listener = listener;
			var type = listener.GetType();

			// Resolved once at registration; if the type has no such method, posts to it do
			// nothing, and overloads with this name make GetMethod throw.
			method = type.GetMethod(eventName);
			this.eventName = eventName;
		}

		public void PostEvent(object agr)
		{
			method?.Invoke(Listener, new[] { agr });
		}

		/// <summary>
		/// Invokes the same method, passing the event name string as its only argument.
		/// </summary>
		public object GetEvent(string eventName)
		{
			return method?.Invoke(Listener, new[] { eventName });
		}
	}
}
