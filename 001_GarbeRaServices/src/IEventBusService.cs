/*
 * Contract for a named-event bus: listeners register under an event name and can unregister, and
 * PostEvent delivers an object by name.
 */
using GarbeRa.Services.Core;

namespace GarbeRa.Services
{
    public interface IEventBusService : IBaseService
    {
        void Register(object listener, string eventName);
        void RegisterSingleton(object listener, string eventName);
        void Unregister(object listener);
        void PostEvent(object e, string eventName);
    }
}
