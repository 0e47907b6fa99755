using System;
using System.Threading.Tasks;

namespace DeepL.Utilities.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Lets a task run without being awaited: its exception goes to the handler, or is dropped
        /// when there is none.
        /// </summary>
        public static async void HandleException(this Task task, Action<Exception>? handler = null)
        {
            try
            {
                await task;
            }
            catch (Exception exception)
            {
                handler?.Invoke(exception);
            }
        }
    }
}
