using System;
using System.Threading;
using System.Windows.Forms;

namespace Ralberel.Zalsalor.Repository
{
    using Ralberel.Zalsalor.Repository.Diagnostics;
    using Ralberel.Zalsalor.Repository.SendTo.Core.Extensions;

    internal static class Safe
    {
        /// <summary>
        /// Any exception from cmd is caught and never rethrown; the caller cannot tell whether it
        /// succeeded.
        /// </summary>
        public static void Execute(string errorMessage, Func<IWin32Window> getMainWindow, Action cmd)
        {
            try
            {
                cmd();
            }
            catch (Exception ex)
            {
                // Failures while showing the error are swallowed, so the catch itself never
                // throws.
                try
                {
                    var mainWindow = getMainWindow?.Invoke();
                    // With no delegate or no window, the error is dropped silently.
                    if (mainWindow != null)
                    {
                        mainWindow.ShowError(errorMessage, ex);
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Invokes a webrequest with exponential backoff.
        /// </summary>
        /// <typeparam name="T">The type of the method return value</typeparam>
        /// <param name="retriableOperation">operation to execute</param>
        /// <returns>method return value</returns>
        public static T InvokeWebOperationWithRetry<T>(Func<T> retriableOperation)
        {
            int retryAttempts = 4;
            int waitTimeInMilliseconds = 1000;
            int retryCount;
            var random = new Random();

            // Only InvalidOperationException is retried; any other exception propagates at once.
            for (retryCount = 1; retryCount <= retryAttempts; ++retryCount)
            {
                try
                {
                    return retriableOperation();
                }
                catch (InvalidOperationException)
                {
                    // After the fourth failure the last error goes to the caller.
                    if (retryCount == retryAttempts)
                    {
                        throw;
                    }

                    // Do exponential waiting with some randomness in it's interval to avoid occasional peaks in usage
                    var randomWaitTime = waitTimeInMilliseconds + random.Next((int) (waitTimeInMilliseconds * 0.5), waitTimeInMilliseconds);
                    Log.Debug($"Attemp no. {retryCount} retry mS {randomWaitTime}");
                    Thread.Sleep(randomWaitTime);
                    waitTimeInMilliseconds *= 2;
                }
            }

            throw new InvalidOperationException("This exception statement should never be thrown.");
        }
    }
}
