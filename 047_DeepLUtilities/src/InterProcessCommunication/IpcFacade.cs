/*
 * Sends and receives typed messages over a named pipe, one message per connection. WriteMessage
 * opens a client, connects within the timeout, writes one message and closes.
 * GetExternalMessagesAs runs a server loop on a long-running scheduler thread; the loop serves one
 * client at a time and pushes each message it reads into a subject. Both ends get their pipe and
 * reader/writer from the injected factories, so sender and receiver must share a pipe name.
 */
using System;
using System.IO.Pipes;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace DeepL.Utilities.Ipc
{
    public sealed class IpcFacade
    {
        /// <summary>
        /// Connect throws TimeoutException if no server accepts within 3000 ms.
        /// </summary>
        private static readonly int timeoutInMs = 3000;

        private readonly IpcPipeFactory pipeFactory;
        private readonly IpcReaderWriterFactory readerWriterFactory;

        public IpcFacade(IpcPipeFactory ipcPipeFactory, IpcReaderWriterFactory ipcReaderWriterFactory)
        {
            pipeFactory = ipcPipeFactory;
            readerWriterFactory = ipcReaderWriterFactory;
        }

        public void WriteMessage<T>(T message)
        {
            // The writer leaves the stream open, so it is disposed first and the client's using
            // block then closes the pipe.
            using (NamedPipeClientStream client = pipeFactory.CreateClient())
            {
                client.Connect(timeoutInMs);

                using (IIpcWriter ipcWriter = readerWriterFactory.CreateWriter(client))
                {
                    ipcWriter.Write(message);
                }
            }
        }

        /// <summary>
        ///     As this method creates a long running thread within it is up to the implementing clients
        ///     to make sure this method is subscribed once within its lifetime.
        ///     I.e. no resubscription needed.
        /// </summary>
        public IObservable<T> GetExternalMessagesAs<T>(IScheduler scheduler) where T : class
        {
            var subject = new Subject<T>();

            // The loop starts when this method is called, not on subscription, so messages read
            // before anyone subscribes are lost. AsLongRunning yields null for schedulers without
            // long-running support.
            IDisposable scheduling = scheduler
                .AsLongRunning()
                .ScheduleLongRunning(
                    cancelable =>
                    {
                        // One server instance serves every connection; it is disconnected after
                        // each read and reused.
                        using (NamedPipeServerStream namedPipeServerStream = pipeFactory
                            .CreateServer())
                        {
                            // The cancel flag is checked only between messages. WaitForConnection
                            // blocks, so a cancel takes effect only after another client connects.
                            while (!cancelable.IsDisposed)
                            {
                                if (!namedPipeServerStream.IsConnected)
                                {
                                    namedPipeServerStream.WaitForConnection();
                                }

                                using (IIpcReader ipcReader =
                                    readerWriterFactory.CreateReader(
                                        namedPipeServerStream))
                                {
                                    T input;
                                    try
                                    {
                                        input = ipcReader.Read<T>();
                                    }
                                    catch (Exception)
                                    {
                                        // A bad message from one client must not end the listener;
                                        // drop this connection and wait for the next client.
                                        namedPipeServerStream.Disconnect();
                                        continue;
                                    }

                                    // The pipe is disconnected before subscribers run, and OnNext
                                    // runs on this listener thread, so the next connection waits
                                    // until they return.
                                    namedPipeServerStream.Disconnect();

                                    subject.OnNext(input);
                                }
                            }
                        }
                    });

            // Using hands the same scheduling handle to every subscriber. The first subscription
            // to end disposes it and stops the loop for all.
            return Observable.Using(() => scheduling, _ => subject);
        }
    }
}
