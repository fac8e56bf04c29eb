/*
 * Base of the COM classes. Each object knows the object it hangs under (its context), up to the
 * root Clients, whose events report errors and completed asynchronous calls. Safe runs a command
 * and reports its failure through the root's Error event before rethrowing it; SafeService does
 * the same around one call on a service channel.
 */
using System;
using System.Runtime.InteropServices;
using Ralberel.Zalsalor.Repository.Extensions;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [Serializable]
    [ComVisible(true)]
    public abstract class ComBase
    {
        private readonly ComBase m_context;

        protected ComBase(ComBase context)
        {
            m_context = context;
        }

        /// <summary>
        /// The root Clients; the root has no context.
        /// </summary>
        internal Clients Root => this as Clients ?? m_context?.Root;

        /// <summary>
        /// The nearest object of type T above this one, or null.
        /// </summary>
        internal T GetParent<T>() where T : ComBase
        {
            for (var c = m_context; c != null; c = c.m_context)
                if (c is T t)
                    return t;
            return null;
        }

        internal void Safe(Action command) => Common.Safe(this, OnError, command);

        internal T Safe<T>(Func<T> command) => Common.Safe(this, OnError, command);

        internal void SafeService<TService>(Action<TService> command) => Safe(() => Channel<TService>.Use(command));

        internal TResult SafeService<TService, TResult>(Func<TService, TResult> command) => Safe(() => Channel<TService>.Use(command));

        /// <summary>
        /// The documents service, for lambdas that do not name their channel type.
        /// </summary>
        internal void SafeService(Action<Repository.IDocuments> command) => SafeService<Repository.IDocuments>(command);

        internal TResult SafeService<TResult>(Func<Repository.IDocuments, TResult> command) => SafeService<Repository.IDocuments, TResult>(command);

        internal void OnError(object sender, ErrorEventArgs args) => Root?.OnError(sender, args);

        internal void OnAddClientCompleted(AddEntityCompletedEventArgs e) => Root?.OnAddClientCompleted(this, e);

        internal void OnAddCaseCompleted(AddEntityCompletedEventArgs e) => Root?.OnAddCaseCompleted(this, e);

        internal void OnAddDocumentCompleted(AddEntityCompletedEventArgs e) => Root?.OnAddDocumentCompleted(this, e);

        internal void OnAddPropertyCompleted(AddEntityCompletedEventArgs e) => Root?.OnAddPropertyCompleted(this, e);

        internal void OnAddAuthorizationCompleted(AddAuthorizationCompletedEventArgs e) => Root?.OnAddAuthorizationCompleted(this, e);
    }
}
