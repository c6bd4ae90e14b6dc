// Stand-in for the Sage 200 SDK (Sage.Common): the cross-cut messages that the v10 purchase order import sends
// after posting an order, written from its callers. The message service hands each message to the handlers
// registered for its source's name and element, and keeps the messages it was given.
using System;
using System.Collections.Generic;

namespace Sage.Common.Messaging
{
	public enum ProcessPoint { Pre, Post }

	public partial class CrossCutMessageSource
	{
		public CrossCutMessageSource(string name, string element, ProcessPoint processPoint)
		{
			Name = name;
			Element = element;
			ProcessPoint = processPoint;
		}

		public string Name { get; }
		public string Element { get; }
		public ProcessPoint ProcessPoint { get; }
	}

	public partial class MessageService
	{
		private static readonly MessageService Instance = new MessageService();
		private readonly Dictionary<string, List<Action<CrossCutMessageSource, object, MessageArgs>>> _handlers = new Dictionary<string, List<Action<CrossCutMessageSource, object, MessageArgs>>>();

		public static MessageService GetInstance() => Instance;

		public List<Tuple<CrossCutMessageSource, object>> Sent { get; } = new List<Tuple<CrossCutMessageSource, object>>();

		public void Subscribe(string name, string element, Action<CrossCutMessageSource, object, MessageArgs> handler)
		{
			string key = name + "/" + element;
			if (!_handlers.TryGetValue(key, out var list))
				_handlers[key] = list = new List<Action<CrossCutMessageSource, object, MessageArgs>>();
			list.Add(handler);
		}

		public void Notify(CrossCutMessageSource source, object sender, MessageArgs args)
		{
			Sent.Add(Tuple.Create(source, sender));
			if (_handlers.TryGetValue(source.Name + "/" + source.Element, out var list))
				foreach (var handler in list)
					handler(source, sender, args);
		}
	}
}
