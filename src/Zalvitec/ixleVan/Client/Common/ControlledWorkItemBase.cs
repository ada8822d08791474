/*
 * Work item that, once built up, creates a controller of type T in its own Items and starts it;
 * the base class exposes the same controller untyped.
 */
using Microsoft.Practices.CompositeUI;

namespace Zalvitec.ixleVan.Client.Common
{
    public sealed class ControlledWorkItem<T> : ControlledWorkItemBase
        where T : IWorkItemController
    {
        private T _controller;

        public T Controller
        {
            get { return _controller; }
        }

        public override void OnBuiltUp(string idArg)
        {
            base.OnBuiltUp(idArg);

            // Base build-up runs first; the controller is stored and exposed through
            // WorkItemController before Run is called.
            _controller = this.Items.AddNew<T>();
            this.WorkItemController = _controller;
            _controller.Run();
        }
    }

    public abstract class ControlledWorkItemBase : WorkItem
    {
        public IWorkItemController WorkItemController { get; protected set; }
    }
}
