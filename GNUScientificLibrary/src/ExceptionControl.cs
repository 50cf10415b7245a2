/*
 * Defines the exceptions used when a module fails to load, plus a process-wide registry of
 * shutdown handlers. ModuleLoadExceptionHandlerException carries a nested exception next to the
 * inner one, serializes it under its own key and prints both in one framed report.
 * ModuleUninitializer is one shared Stack of EventHandler delegates. AddHandler pushes onto it
 * under a static lock, and on domain unload or process exit the same lock is taken and every
 * pushed handler runs, newest first.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.ConstrainedExecution;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Threading;
using System.Security;
namespace CrtImplementationDetails
{
    [Serializable]
    internal class ModuleLoadException : Exception
    {
        public const string Nested = "A nested exception occurred after the " +
                    "primary exception that caused the C++ module to fail to load.\n";
        protected ModuleLoadException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
        public ModuleLoadException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public ModuleLoadException(string message)
            : base(message)
        {
        }
    }
    [Serializable]
    internal class ModuleLoadExceptionHandlerException : ModuleLoadException
    {
        /// <summary>
        /// Slots: {0} is the runtime type, {1} the message, {2} the inner exception text and {3}
        /// the nested exception text, each set between start and end marker lines.
        /// </summary>
        private const string formatString = "\n{0}: {1}\n" + "--- Start of primary exception ---\n" + "{2}\n" + "--- End of primary exception ---\n\n" + "--- Start of nested exception ---\n" + "{3}\n" + "--- End of nested exception ---\n";
        protected ModuleLoadExceptionHandlerException(SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
            // Reads back the value that GetObjectData stores, so this key string must stay
            // identical to the one added there.
            NestedException = (Exception)info.
                GetValue("NestedException", typeof(Exception));
        }
        public ModuleLoadExceptionHandlerException(string message, Exception innerException, Exception nestedException)
            : base(message, innerException)
        {
            NestedException = nestedException;
        }
        Exception _nestedException;
        public Exception NestedException
        {
            get { return _nestedException; }
            set { _nestedException = value; }
        }
        public override string ToString()
        {
            string inner;
            string nestedToString;
            // A missing inner or nested exception becomes an empty string, so its marker block
            // still prints but stays empty.
            if (InnerException != null)
                inner = InnerException.ToString();
            else
                inner = string.Empty;
            if (NestedException != null)
                nestedToString = NestedException.ToString();
            else
                nestedToString = string.Empty;
            return string.Format(formatString, new object[] { GetType(), 
                (Message != null) ? Message : string.Empty, (inner != null) ? inner : 
                string.Empty, (nestedToString != null) ? nestedToString : string.Empty });
        }
        #region ISerializable Members
        [SecurityCritical]
        public override void GetObjectData(
           SerializationInfo info,
           StreamingContext context)
        {
            // Base data is written first so the message and inner exception survive; the nested
            // exception is then added under its own key.
            base.GetObjectData(info, context);
            info.AddValue("NestedException", NestedException, typeof(Exception));
        }
        #endregion
    }
    /// <summary>
    /// Singleton stack of shutdown handlers. Enumerating a Stack runs from top to bottom, so the
    /// handler pushed last is invoked first.
    /// </summary>
    internal class ModuleUninitializer : Stack
    {
        [SecuritySafeCritical]
        internal void AddHandler(EventHandler handler)
        {
            // Monitor.Enter sets locked only once the lock is actually held, so the finally block
            // releases it only in that case.
            bool locked = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock,ref locked);
                // Prepares the handler's code ahead of time so it can run inside the constrained
                // region at unload.
                RuntimeHelpers.PrepareDelegate((Delegate)handler);
                Push(handler);
            }
            finally
            {
                if (locked)
                {
                    Monitor.Exit(@lock);
                }
            }
        }
        /// <summary>
        /// Static lock shared by AddHandler and SingletonDomainUnload, so another thread cannot
        /// push a handler while the stack is being run.
        /// </summary>
        static object @lock = new object();
        internal static ModuleUninitializer _ModuleUninitializer = new ModuleUninitializer();
        /// <summary>
        /// An explicit static constructor, even an empty one, makes the field initializers above
        /// run on the type's first use rather than at a time the runtime chooses.
        /// </summary>
        [SecurityCritical]
        static ModuleUninitializer()
        {
        }
        [SecuritySafeCritical]
        ModuleUninitializer()
        {
            // One delegate serves both events, so either a domain unload or a process exit runs
            // the registered handlers.
            EventHandler handler = new EventHandler(SingletonDomainUnload);
            AppDomain.CurrentDomain.DomainUnload += handler;
            AppDomain.CurrentDomain.ProcessExit += handler;
        }
        [PrePrepareMethod]
        [SecurityCritical]
        void SingletonDomainUnload(object source, EventArgs arguments)
        {
            bool locked = false;
            RuntimeHelpers.PrepareConstrainedRegions();
            try
            {
                RuntimeHelpers.PrepareConstrainedRegions();
                Monitor.Enter(@lock,ref locked);
                // The stack is enumerated, not popped, so the handlers stay registered after they
                // run.
                foreach (EventHandler uninitializer in this)
                {
                    uninitializer.Invoke(source, arguments);
                }
            }
            finally
            {
                if (locked)
                {
                    Monitor.Exit(@lock);
                }
            }
        }
    }
}
