// Stand-in for the PureMVC framework (PureMVC.Patterns): Notification, the Facade singleton and
// the base classes SimpleCommand, Mediator and Proxy that the games' scripts derive from.
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Core;

namespace PureMVC.Patterns
{
    /// <summary>A plain notification: name, optional body and type.</summary>
    public class Notification : INotification
    {
        private readonly string m_name;

        public Notification(string name, object body) : this(name, body, null) { }
        public Notification(string name, object body, string type)
        {
            m_name = name;
            Body = body;
            Type = type;
        }

        public string Name { get { return m_name; } }
        public object Body { get; set; }
        public string Type { get; set; }

        public override string ToString()
        {
            return "Notification " + m_name + " body: " + (Body == null ? "null" : Body.ToString())
                + " type: " + (Type ?? "null");
        }
    }

    /// <summary>
    /// The facade: one object in front of the model, view and controller. The first facade that is
    /// built becomes <see cref="Instance"/> (the game's own subclass preferred over a plain one);
    /// every facade shares the same model, view and controller.
    /// </summary>
    public class Facade : IFacade
    {
        private static Facade s_instance;
        private static readonly object s_lock = new object();

        protected Model m_model;
        protected View m_view;
        protected Controller m_controller;

        /// <summary>
        /// The facade built first, or a plain one if none has been built yet. A subclass built after
        /// a plain one takes its place (they share the same registrations anyway).
        /// </summary>
        public static Facade Instance
        {
            get
            {
                lock (s_lock)
                {
                    if (s_instance == null) new Facade();
                    return s_instance;
                }
            }
        }

        protected Facade()
        {
            lock (s_lock)
            {
                if (s_instance == null || (s_instance.GetType() == typeof(Facade) && GetType() != typeof(Facade)))
                    s_instance = this;
            }
            InitializeFacade();
        }

        protected virtual void InitializeFacade()
        {
            InitializeModel();
            InitializeController();
            InitializeView();
        }

        protected virtual void InitializeModel()
        {
            if (m_model == null) m_model = Model.Instance;
        }

        protected virtual void InitializeController()
        {
            if (m_controller == null) m_controller = Controller.Instance;
        }

        protected virtual void InitializeView()
        {
            if (m_view == null) m_view = View.Instance;
        }

        private Model TheModel { get { return m_model ?? (m_model = Model.Instance); } }
        private View TheView { get { return m_view ?? (m_view = View.Instance); } }
        private Controller TheController { get { return m_controller ?? (m_controller = Controller.Instance); } }

        // Commands
        public void RegisterCommand(string notificationName, Type commandType)
        {
            TheController.RegisterCommand(notificationName, commandType);
        }

        public void RemoveCommand(string notificationName)
        {
            TheController.RemoveCommand(notificationName);
        }

        public bool HasCommand(string notificationName)
        {
            return TheController.HasCommand(notificationName);
        }

        // Mediators
        public void RegisterMediator(IMediator mediator)
        {
            TheView.RegisterMediator(mediator);
        }

        public IMediator RetrieveMediator(string mediatorName)
        {
            return TheView.RetrieveMediator(mediatorName);
        }

        public IMediator RemoveMediator(string mediatorName)
        {
            return TheView.RemoveMediator(mediatorName);
        }

        public bool HasMediator(string mediatorName)
        {
            return TheView.HasMediator(mediatorName);
        }

        // Proxies
        public void RegisterProxy(IProxy proxy)
        {
            TheModel.RegisterProxy(proxy);
        }

        public IProxy RetrieveProxy(string proxyName)
        {
            return TheModel.RetrieveProxy(proxyName);
        }

        public IProxy RemoveProxy(string proxyName)
        {
            return TheModel.RemoveProxy(proxyName);
        }

        public bool HasProxy(string proxyName)
        {
            return TheModel.HasProxy(proxyName);
        }

        // Notifications
        public void SendNotification(string notificationName)
        {
            NotifyObservers(new Notification(notificationName, null, null));
        }

        public void SendNotification(string notificationName, object body)
        {
            NotifyObservers(new Notification(notificationName, body, null));
        }

        public void SendNotification(string notificationName, object body, string type)
        {
            NotifyObservers(new Notification(notificationName, body, type));
        }

        /// <summary>Runs the command and the mediators listening to the notification's name.</summary>
        public void NotifyObservers(INotification notification)
        {
            TheView.NotifyObservers(notification);
        }
    }

    /// <summary>A command: a new one is created for each notification it is registered for.</summary>
    public class SimpleCommand : ICommand
    {
        public virtual void Execute(INotification notification) { }
    }

    /// <summary>
    /// Base of a view mediator. A subclass sets <c>m_mediatorName</c> and <c>m_viewComponent</c>;
    /// by default it lists no interests and ignores notifications.
    /// </summary>
    public class Mediator : IMediator
    {
        private const string NAME = "Mediator";

        protected string m_mediatorName;
        protected object m_viewComponent;

        public Mediator() : this(NAME, null) { }
        public Mediator(string mediatorName, object viewComponent)
        {
            m_mediatorName = mediatorName ?? NAME;
            m_viewComponent = viewComponent;
        }

        public string MediatorName { get { return m_mediatorName; } }

        public object ViewComponent
        {
            get { return m_viewComponent; }
            set { m_viewComponent = value; }
        }

        public virtual IList<string> ListNotificationInterests()
        {
            return new List<string>();
        }

        public virtual void HandleNotification(INotification notification) { }

        public virtual void OnRegister() { }

        public virtual void OnRemove() { }
    }

    /// <summary>Base of a named data holder kept by the model.</summary>
    public class Proxy : IProxy
    {
        private const string NAME = "Proxy";

        protected string m_proxyName;
        protected object m_data;

        public Proxy(string proxyName) : this(proxyName, null) { }
        public Proxy(string proxyName, object data)
        {
            m_proxyName = proxyName ?? NAME;
            m_data = data;
        }

        public string ProxyName { get { return m_proxyName; } }

        public object Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        public virtual void OnRegister() { }

        public virtual void OnRemove() { }
    }
}
