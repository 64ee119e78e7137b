// Stand-in for the PureMVC framework (PureMVC.Interfaces): the contracts of notifications,
// commands, mediators, proxies and the facade, as the games' scripts use them.
using System;
using System.Collections.Generic;

namespace PureMVC.Interfaces
{
    /// <summary>A named message with an optional body and type.</summary>
    public interface INotification
    {
        string Name { get; }
        object Body { get; set; }
        string Type { get; set; }
    }

    /// <summary>Something that can send notifications through the facade.</summary>
    public interface INotifier
    {
        void SendNotification(string notificationName);
        void SendNotification(string notificationName, object body);
        void SendNotification(string notificationName, object body, string type);
    }

    /// <summary>A command runs once per notification it is registered for.</summary>
    public interface ICommand
    {
        void Execute(INotification notification);
    }

    /// <summary>A view mediator: names the notifications it wants and handles them.</summary>
    public interface IMediator
    {
        string MediatorName { get; }
        object ViewComponent { get; set; }
        IList<string> ListNotificationInterests();
        void HandleNotification(INotification notification);
        void OnRegister();
        void OnRemove();
    }

    /// <summary>A named data holder kept by the model.</summary>
    public interface IProxy
    {
        string ProxyName { get; }
        object Data { get; set; }
        void OnRegister();
        void OnRemove();
    }

    /// <summary>The single entry point to the model, view and controller.</summary>
    public interface IFacade : INotifier
    {
        void RegisterCommand(string notificationName, Type commandType);
        void RemoveCommand(string notificationName);
        bool HasCommand(string notificationName);

        void RegisterMediator(IMediator mediator);
        IMediator RetrieveMediator(string mediatorName);
        IMediator RemoveMediator(string mediatorName);
        bool HasMediator(string mediatorName);

        void RegisterProxy(IProxy proxy);
        IProxy RetrieveProxy(string proxyName);
        IProxy RemoveProxy(string proxyName);
        bool HasProxy(string proxyName);

        void NotifyObservers(INotification notification);
    }
}
