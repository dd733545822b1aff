// Stand-in for PureMVC, an MVC framework: the notification interface and the Mediator base that
// HallUIFormMediator derives from. Written from the scripts' calls; not PureMVC's code.
using System.Collections.Generic;

namespace PureMVC.Interfaces
{
    public interface INotification
    {
        string Name { get; }
    }
}

namespace PureMVC.Patterns
{
    using PureMVC.Interfaces;

    public class Mediator
    {
        public const string NAME = "Mediator";

        public Mediator(string mediatorName) { }

        public virtual IList<string> ListNotificationInterests() { return new List<string>(); }

        public virtual void HandleNotification(INotification notification) { }
    }
}
