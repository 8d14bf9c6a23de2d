using System;
using System.ComponentModel;
using System.Threading;
using Common.SmartePDSService;

namespace Common.ServiceAgent
{
    /// <summary>
    /// Runs one operation of the business service through a client of its own.
    /// </summary>
    internal static class ServiceCall
    {
        internal static T Invoke<T>(Func<IService, T> operation)
        {
            ServiceClient objClient = new ServiceClient();
            try
            {
                T result = operation(objClient);
                objClient.Close();
                return result;
            }
            catch
            {
                objClient.Abort();
                throw;
            }
        }

        /// <summary>
        /// Runs the operation on a worker and hands its result, or its error, to the callback on
        /// the caller's SynchronizationContext (on the worker when the caller has none).
        /// </summary>
        internal static void InvokeAsync<T, TArgs>(Func<IService, T> operation, EventHandler<TArgs> callback) where TArgs : AsyncCompletedEventArgs
        {
            SynchronizationContext context = SynchronizationContext.Current;
            ThreadPool.QueueUserWorkItem(state =>
            {
                object result = null;
                Exception error = null;
                try
                {
                    result = Invoke(operation);
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                TArgs args = (TArgs)Activator.CreateInstance(typeof(TArgs), new object[] { result }, error, false, null);
                if (context == null)
                {
                    callback(null, args);
                }
                else
                {
                    context.Post(s => callback(null, args), null);
                }
            });
        }
    }
}
