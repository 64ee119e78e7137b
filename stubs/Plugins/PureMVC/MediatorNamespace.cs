// Stand-in for the PureMVC framework: the `PureMVC.Mediator` namespace, which a script imports
// without using anything from it.
namespace PureMVC.Mediator { }
