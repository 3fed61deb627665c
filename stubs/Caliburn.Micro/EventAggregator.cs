// Stand-in for Caliburn.Micro's event aggregator: a subscriber gets each published message whose type
// it handles through IHandle<T>.
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Caliburn.Micro
{
    public interface IHandle<TMessage>
    {
        Task HandleAsync(TMessage message, CancellationToken cancellationToken);
    }

    public interface IEventAggregator
    {
        void SubscribeOnPublishedThread(object subscriber);
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly List<object> subscribers = new List<object>();

        public void SubscribeOnPublishedThread(object subscriber)
        {
            // Unlike Caliburn.Micro, which keeps subscribers by weak reference and ignores one
            // already subscribed, this list holds each one strongly and adds duplicates.
            subscribers.Add(subscriber);
        }

        public async Task PublishOnUIThreadAsync(object message)
        {
            foreach (var subscriber in subscribers.ToList())
            {
                var handlers = subscriber.GetType().GetInterfaces().Where(i => i.IsGenericType
                    && i.GetGenericTypeDefinition() == typeof(IHandle<>) && i.GetGenericArguments()[0].IsInstanceOfType(message));
                foreach (var handler in handlers)
                {
                    await (Task)handler.GetMethod("HandleAsync").Invoke(subscriber, new[] { message, CancellationToken.None });
                }
            }
        }
    }
}
