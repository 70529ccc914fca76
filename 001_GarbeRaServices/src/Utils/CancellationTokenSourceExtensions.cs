using System.Threading;

namespace GarbeRa.Services.Utils
{
    /// <summary>
    /// CancellationTokenSource.TryReset (.NET 6) for net48, where the drive downloads use it to
    /// restart their stall timer.
    /// </summary>
    public static class CancellationTokenSourceExtensions
    {
        /// <summary>
        /// Stops a pending CancelAfter timer so the source can be used again; false once the
        /// source has been cancelled.
        /// </summary>
        public static bool TryReset(this CancellationTokenSource source)
        {
            if (source.IsCancellationRequested)
            {
                return false;
            }

            source.CancelAfter(Timeout.Infinite);
            return !source.IsCancellationRequested;
        }
    }
}
