using System;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Extensions;

namespace Ralberel.Zalsalor.Repository
{
    internal static class Safe
    {
        public static void Execute(string errorMessage, Func<IWin32Window> getMainWindow, Action cmd)
        {
            try
            {
                cmd();
            }
            catch (Exception e)
            {
                // Showing the error can fail too; it is swallowed so a failed command never
                // crashes the host.
                try
                {
                    var window = getMainWindow?.Invoke();
                    window?.ShowError(errorMessage, e);
                }
                catch
                {
                    //don't crash
                }
            }
        }

        //Solution is to retry call some times with waiting in between.
        public static T InvokeWebOperationWithRetry<T>(Func<T> retriableOperation)
        {
            const int InitialBackoffInterval = 1000;  // in milliseconds
            const int RetryCount = 4;

            var backoffInterval = InitialBackoffInterval;
            var rnd = new Random();

            // Attemp to retry a specific number times.
            for (var attempts = 0; ++attempts <= RetryCount;)
            {
                // Only InvalidOperationException is retried; any other exception goes straight to
                // the caller.
                try
                {
                    // Return if the process execution is successful.
                    return retriableOperation();
                }
                catch (InvalidOperationException)
                {
                    // Give up and hand the last error to the caller if the retry attempt reached the limit.
                    if (attempts == RetryCount)
                    {
                        throw;
                    }

                    // Waits the interval plus a random 50-99% of it, so the waits are 1500-1999,
                    // 3000-3999 and 6000-7999 ms before attempts 2, 3 and 4.
                    var sleepTime = backoffInterval + rnd.Next((int)(backoffInterval * 0.5), backoffInterval);
                    Ralberel.Zalsalor.Repository.Diagnostics.Log.Debug($"Attemp no. {attempts} retry mS {sleepTime}");

                    // Increase backoffInterval and sleep.
                    System.Threading.Thread.Sleep(sleepTime);
                    backoffInterval = backoffInterval * 2;
                }
            }

            // Never reached, because every pass through the loop either returns or retries.
            throw new InvalidOperationException("This exception statement should never be thrown.");
        }
    }
}
