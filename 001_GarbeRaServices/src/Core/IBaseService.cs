namespace GarbeRa.Services.Core
{
    /// <summary>
    /// Marker of every service: ServiceProvider keeps the services by it and fills each service's
    /// private fields whose types implement it.
    /// </summary>
    public interface IBaseService
    {
    }
}
