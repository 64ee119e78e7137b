// Stand-in for the PureMVC framework (PureMVC.Core): the model (proxies by name), the view
// (mediators and who listens to which notification) and the controller (command types by
// notification name). Each is one shared instance per process, so every facade reaches the same
// registrations.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;

namespace PureMVC.Core
{
    /// <summary>Keeps the proxies by name.</summary>
    public class Model
    {
        private static Model s_instance;
        private static readonly object s_lock = new object();

        public static Model Instance
        {
            get
            {
                lock (s_lock)
                {
                    if (s_instance == null) s_instance = new Model();
                    return s_instance;
                }
            }
        }

        private readonly Dictionary<string, IProxy> m_proxies = new Dictionary<string, IProxy>();

        protected Model() { }

        /// <summary>Stores the proxy under its name (a later one of the same name replaces it).</summary>
        public void RegisterProxy(IProxy proxy)
        {
            if (proxy == null) return;
            lock (m_proxies) m_proxies[proxy.ProxyName ?? ""] = proxy;
            proxy.OnRegister();
        }

        /// <summary>The proxy of that name, or null.</summary>
        public IProxy RetrieveProxy(string proxyName)
        {
            if (proxyName == null) return null;
            lock (m_proxies)
                return m_proxies.TryGetValue(proxyName, out IProxy p) ? p : null;
        }

        public bool HasProxy(string proxyName)
        {
            if (proxyName == null) return false;
            lock (m_proxies) return m_proxies.ContainsKey(proxyName);
        }

        /// <summary>Removes and returns the proxy of that name (null if there is none).</summary>
        public IProxy RemoveProxy(string proxyName)
        {
            if (proxyName == null) return null;
            IProxy p;
            lock (m_proxies)
            {
                if (!m_proxies.TryGetValue(proxyName, out p)) return null;
                m_proxies.Remove(proxyName);
            }
            p.OnRemove();
            return p;
        }
    }

    /// <summary>Keeps the mediators by name and the listeners of each notification.</summary>
    public class View
    {
        private static View s_instance;
        private static readonly object s_lock = new object();

        public static View Instance
        {
            get
            {
                lock (s_lock)
                {
                    if (s_instance == null) s_instance = new View();
                    return s_instance;
                }
            }
        }

        /// <summary>One listener of one notification name; dead once its owner is removed.</summary>
        private sealed class Listener
        {
            public object owner;
            public Action<INotification> call;
            public bool removed;
        }

        private readonly Dictionary<string, IMediator> m_mediators = new Dictionary<string, IMediator>();
        private readonly Dictionary<string, List<Listener>> m_listeners = new Dictionary<string, List<Listener>>();
        private readonly object m_sync = new object();

        protected View() { }

        /// <summary>Adds a listener for a notification name; listeners run in the order they were added.</summary>
        public void AddListener(string notificationName, object owner, Action<INotification> call)
        {
            if (notificationName == null || call == null) return;
            lock (m_sync)
            {
                if (!m_listeners.TryGetValue(notificationName, out List<Listener> list))
                {
                    list = new List<Listener>();
                    m_listeners[notificationName] = list;
                }
                list.Add(new Listener { owner = owner, call = call });
            }
        }

        /// <summary>Removes the listeners of that owner for a notification name.</summary>
        public void RemoveListener(string notificationName, object owner)
        {
            if (notificationName == null) return;
            lock (m_sync)
            {
                if (!m_listeners.TryGetValue(notificationName, out List<Listener> list)) return;
                for (int i = list.Count - 1; i >= 0; i--)
                {
                    if (ReferenceEquals(list[i].owner, owner))
                    {
                        list[i].removed = true;
                        list.RemoveAt(i);
                    }
                }
                if (list.Count == 0) m_listeners.Remove(notificationName);
            }
        }

        /// <summary>
        /// Calls every listener of the notification's name. The list is copied first, so a listener
        /// may register or remove mediators; one removed during this dispatch is not called any more,
        /// one added during it is first called by the next notification.
        /// </summary>
        public void NotifyObservers(INotification notification)
        {
            if (notification == null || notification.Name == null) return;
            Listener[] snapshot;
            lock (m_sync)
            {
                if (!m_listeners.TryGetValue(notification.Name, out List<Listener> list)) return;
                snapshot = list.ToArray();
            }
            foreach (Listener l in snapshot)
            {
                if (l.removed) continue;
                l.call(notification);
            }
        }

        /// <summary>
        /// Registers the mediator under its name, unless one of that name is already registered.
        /// Its interests are read once, here; then OnRegister is called.
        /// </summary>
        public void RegisterMediator(IMediator mediator)
        {
            if (mediator == null) return;
            string name = mediator.MediatorName ?? "";
            lock (m_sync)
            {
                if (m_mediators.ContainsKey(name)) return;
                m_mediators[name] = mediator;
            }
            IList<string> interests = mediator.ListNotificationInterests();
            if (interests != null)
            {
                var seen = new HashSet<string>();
                foreach (string interest in new List<string>(interests))
                {
                    if (interest == null || !seen.Add(interest)) continue;
                    AddListener(interest, mediator, mediator.HandleNotification);
                }
            }
            mediator.OnRegister();
        }

        public IMediator RetrieveMediator(string mediatorName)
        {
            if (mediatorName == null) return null;
            lock (m_sync)
                return m_mediators.TryGetValue(mediatorName, out IMediator m) ? m : null;
        }

        public bool HasMediator(string mediatorName)
        {
            if (mediatorName == null) return false;
            lock (m_sync) return m_mediators.ContainsKey(mediatorName);
        }

        /// <summary>Removes the mediator and its listeners, calls OnRemove and returns it (null if none).</summary>
        public IMediator RemoveMediator(string mediatorName)
        {
            if (mediatorName == null) return null;
            IMediator mediator;
            lock (m_sync)
            {
                if (!m_mediators.TryGetValue(mediatorName, out mediator)) return null;
                m_mediators.Remove(mediatorName);
                foreach (string name in new List<string>(m_listeners.Keys))
                    RemoveListener(name, mediator);
            }
            mediator.OnRemove();
            return mediator;
        }
    }

    /// <summary>
    /// Keeps a command type per notification name; each such notification creates a new instance
    /// of the type and runs its Execute.
    /// </summary>
    public class Controller
    {
        private static Controller s_instance;
        private static readonly object s_lock = new object();

        public static Controller Instance
        {
            get
            {
                lock (s_lock)
                {
                    if (s_instance == null) s_instance = new Controller();
                    return s_instance;
                }
            }
        }

        private readonly Dictionary<string, Type> m_commands = new Dictionary<string, Type>();
        private readonly View m_view;

        protected Controller()
        {
            m_view = View.Instance;
        }

        /// <summary>Maps the name to the command type (a later type replaces the earlier one).</summary>
        public void RegisterCommand(string notificationName, Type commandType)
        {
            if (notificationName == null || commandType == null) return;
            if (!typeof(ICommand).IsAssignableFrom(commandType))
                throw new ArgumentException(commandType.FullName + " does not implement ICommand", nameof(commandType));
            bool first;
            lock (m_commands)
            {
                first = !m_commands.ContainsKey(notificationName);
                m_commands[notificationName] = commandType;
            }
            if (first) m_view.AddListener(notificationName, this, ExecuteCommand);
        }

        /// <summary>Creates a new instance of the command registered for the name and executes it.</summary>
        public void ExecuteCommand(INotification notification)
        {
            if (notification == null || notification.Name == null) return;
            Type type;
            lock (m_commands)
            {
                if (!m_commands.TryGetValue(notification.Name, out type)) return;
            }
            var command = (ICommand)Activator.CreateInstance(type, true);
            command.Execute(notification);
        }

        public bool HasCommand(string notificationName)
        {
            if (notificationName == null) return false;
            lock (m_commands) return m_commands.ContainsKey(notificationName);
        }

        public void RemoveCommand(string notificationName)
        {
            if (notificationName == null) return;
            lock (m_commands)
            {
                if (!m_commands.Remove(notificationName)) return;
            }
            m_view.RemoveListener(notificationName, this);
        }
    }
}
