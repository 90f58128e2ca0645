/*
 * Wraps a single-slot semaphore so only one holder can enter at a time.
 */
using System.Threading;

namespace PICalcService.QUAMERAGetData
{
    public class Lock
    {
        public SemaphoreSlim Semaphore { get; } = new SemaphoreSlim(1,1);
    }
}
