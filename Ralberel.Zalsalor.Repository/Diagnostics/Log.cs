/*
 * Gives the code one static entry point for each level: debug, info, warn and error. Warn and
 * error take either a string or an exception. Each call passes straight to the matching
 * LogInternal method, with no filtering or formatting here.
 */
using System;

namespace Ralberel.Zalsalor.Repository.Diagnostics
{
    /// <summary>
    /// Logging facade of the Zalsalor assemblies; hands each entry on to LogInternal.
    /// </summary>
    internal static class Log
    {
        public static void Debug(string text)
        {
            LogInternal.Debug(text);
        }

        public static void Info(string text)
        {
            LogInternal.Info(text);
        }

        public static void Warn(string text)
        {
            LogInternal.Warn(text);
        }

        public static void Warn(Exception e)
        {
            LogInternal.Warn(e);
        }

        public static void Error(string text)
        {
            LogInternal.Error(text);
        }

        public static void Error(Exception e)
        {
            LogInternal.Error(e);
        }
    }
}
