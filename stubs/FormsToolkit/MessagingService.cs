// Stand-in for FormsToolkit's MessagingService (package not served here): a process-wide message
// hub. Every Subscribe adds a handler; Unsubscribe drops all handlers of that message (and
// argument type), or with a subscriber only the handlers that subscriber added. A message is delivered at once, on the sender's thread, to the handlers of its
// name whose argument type accepts the value sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace FormsToolkit
{
    public interface IMessagingService
    {
        void SendMessage(string message);
        void SendMessage<TArgs>(string message, TArgs args);
        void Subscribe(string message, Action<IMessagingService> callback);
        void Subscribe<TArgs>(string message, Action<IMessagingService, TArgs> callback);
        void Unsubscribe(string message);
        void Unsubscribe<TArgs>(string message);
        void Subscribe(object subscriber, string message, Action<IMessagingService> callback);
        void Subscribe<TArgs>(object subscriber, string message, Action<IMessagingService, TArgs> callback);
        void Unsubscribe(object subscriber, string message);
        void Unsubscribe<TArgs>(object subscriber, string message);
    }

    public class MessagingService : IMessagingService
    {
        public static IMessagingService Current { get; } = new MessagingService();

        class Handler
        {
            public string Message;
            public object Subscriber; // null unless subscribed with one
            public Type ArgsType; // null for a message without argument
            public Action<IMessagingService, object> Invoke;
        }

        readonly object _lock = new object();
        /// <summary>
        /// Handlers, and the subscribers they name, are held by strong references until they are
        /// unsubscribed. Xamarin.Forms' MessagingCenter holds subscribers only weakly.
        /// </summary>
        readonly List<Handler> _handlers = new List<Handler>();

        public void SendMessage(string message) => Send(message, null, null);

        public void SendMessage<TArgs>(string message, TArgs args) => Send(message, typeof(TArgs), args);

        public void Subscribe(string message, Action<IMessagingService> callback)
            => Add(new Handler { Message = message, Invoke = (service, _) => callback(service) });

        public void Subscribe<TArgs>(string message, Action<IMessagingService, TArgs> callback)
            => Add(new Handler { Message = message, ArgsType = typeof(TArgs), Invoke = (service, args) => callback(service, (TArgs)args) });

        public void Unsubscribe(string message) => Remove(message, null);

        public void Unsubscribe<TArgs>(string message) => Remove(message, typeof(TArgs));

        public void Subscribe(object subscriber, string message, Action<IMessagingService> callback)
            => Add(new Handler { Message = message, Subscriber = subscriber, Invoke = (service, _) => callback(service) });

        public void Subscribe<TArgs>(object subscriber, string message, Action<IMessagingService, TArgs> callback)
            => Add(new Handler { Message = message, Subscriber = subscriber, ArgsType = typeof(TArgs), Invoke = (service, args) => callback(service, (TArgs)args) });

        public void Unsubscribe(object subscriber, string message) => Remove(message, null, subscriber);

        public void Unsubscribe<TArgs>(object subscriber, string message) => Remove(message, typeof(TArgs), subscriber);

        void Add(Handler handler)
        {
            lock (_lock) _handlers.Add(handler);
        }

        void Remove(string message, Type argsType, object subscriber = null)
        {
            lock (_lock) _handlers.RemoveAll(h => h.Message == message && h.ArgsType == argsType && (subscriber == null || h.Subscriber == subscriber));
        }

        void Send(string message, Type argsType, object args)
        {
            List<Handler> targets;
            lock (_lock)
                targets = _handlers.Where(h => h.Message == message
                    && (argsType == null ? h.ArgsType == null : h.ArgsType != null && h.ArgsType.IsAssignableFrom(argsType)))
                    .ToList();
            foreach (var handler in targets)
                handler.Invoke(this, args);
        }
    }
}
