/*
 * Helpers shared by the COM classes: error reporting around a command, asynchronous calls that
 * report their result through a completed event, and reading paged lists page by page.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Ralberel.Zalsalor.Repository.Diagnostics;
using Ralberel.Zalsalor.Repository.Extensions;

namespace Ralberel.Zalsalor.Repository.Interop
{
    internal static class Common
    {
        /// <summary>
        /// Logs a failure of the command and reports it to onError, then rethrows it.
        /// </summary>
        internal static void Safe(object sender, Action<object, ErrorEventArgs> onError, Action command)
            => Safe(sender, onError, () => { command(); return 0; });

        internal static T Safe<T>(object sender, Action<object, ErrorEventArgs> onError, Func<T> command)
        {
            try
            {
                return command();
            }
            catch (Exception e)
            {
                Log.Error(e);
                onError(sender, new ErrorEventArgs(e));
                throw;
            }
        }

        /// <summary>
        /// Runs work on a pool thread and hands its result, or its failure, to completed.
        /// </summary>
        internal static void InvokeAsync(this object userState, Action<AddEntityCompletedEventArgs> completed, Func<string> work)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                AddEntityCompletedEventArgs args;
                try
                {
                    args = new AddEntityCompletedEventArgs(work(), userState);
                }
                catch (Exception e)
                {
                    Log.Error(e);
                    args = new AddEntityCompletedEventArgs(null, e, userState);
                }
                completed(args);
            });
        }

        internal static void InvokeAsync(this object userState, Action<AddAuthorizationCompletedEventArgs> completed, Action work)
        {
            ThreadPool.QueueUserWorkItem(_ =>
            {
                AddAuthorizationCompletedEventArgs args;
                try
                {
                    work();
                    args = new AddAuthorizationCompletedEventArgs(userState);
                }
                catch (Exception e)
                {
                    Log.Error(e);
                    args = new AddAuthorizationCompletedEventArgs(e, userState);
                }
                completed(args);
            });
        }

        /// <summary>
        /// Reads page 0, 1, ... as they are needed, until all Count items are read or a page is
        /// empty; every page passes its Count to setCount.
        /// </summary>
        internal static IEnumerable<T> Enumerate<T>(Func<int, PagingList<T>> getPage, Action<int> setCount)
        {
            var read = 0;
            for (var page = 0; ; page++)
            {
                var list = getPage(page);
                setCount(list.Count);
                if (list.Items == null || list.Items.Length == 0)
                    yield break;
                foreach (var item in list.Items)
                {
                    read++;
                    yield return item;
                }
                if (read >= list.Count)
                    yield break;
            }
        }

        internal static void ValidateQuery(this string query)
        {
            Assert.IsNotEmpty(query, "query");
        }
    }
}
