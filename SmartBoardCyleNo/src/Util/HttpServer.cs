using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using ZALVALIN.CyleNoUtils;

namespace SmartBoardCyleNo.Util
{
    /// <summary>
    /// HttpListener whose requests are handed to a fixed number of background worker threads, each
    /// calling ProcessRequest.
    /// </summary>
    public class HttpServer
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Thread listenerThread;
        private readonly Thread[] workers;
        /// <summary>
        /// Manual reset, so once Stop sets it every waiting thread sees it, and it stays set.
        /// </summary>
        private readonly ManualResetEvent stop = new ManualResetEvent(false);
        /// <summary>
        /// Set while the queue may hold contexts and reset only under the queue lock after the
        /// queue is found empty, so a Set from ContextReady is never lost.
        /// </summary>
        private readonly ManualResetEvent ready = new ManualResetEvent(false);
        private readonly Queue<HttpListenerContext> queue = new Queue<HttpListenerContext>();

        public event Action<HttpListenerContext> ProcessRequest;

        public HttpServer(int workers)
        {
            // With zero workers, contexts are queued but never answered.
            this.workers = new Thread[workers];
            this.listenerThread = new Thread(HandleRequests) { IsBackground = true };
        }

        public void Start(string prefix)
        {
            // Start can run only once, because starting listenerThread a second time throws
            // ThreadStateException.
            listener.Prefixes.Add(prefix);
            listener.Start();
            listenerThread.Start();
            for (int i = 0; i < workers.Length; i++)
            {
                workers[i] = new Thread(Worker) { IsBackground = true };
                workers[i].Start();
            }
        }

        /// <summary>
        /// Stops listening and ends the threads; a second call does nothing more.
        /// </summary>
        public void Stop()
        {
            // Set first so that idle workers are released. Without it their WaitAny never returns
            // and the joins below block.
            stop.Set();
            if (listener.IsListening)
            {
                listener.Stop();
            }
            if (listenerThread.IsAlive)
            {
                listenerThread.Join();
            }
            foreach (Thread worker in workers)
            {
                if (worker != null && worker.IsAlive)
                {
                    worker.Join();
                }
            }
        }

        private void HandleRequests()
        {
            while (listener.IsListening)
            {
                IAsyncResult result = listener.BeginGetContext(ContextReady, null);
                // WaitAny returns the lowest signalled index, so stop wins when a context and stop
                // arrive together.
                if (WaitHandle.WaitAny(new[] { stop, result.AsyncWaitHandle }) == 0)
                {
                    return;
                }
            }
        }

        private void ContextReady(IAsyncResult result)
        {
            try
            {
                HttpListenerContext context = listener.EndGetContext(result);
                lock (queue)
                {
                    queue.Enqueue(context);
                    ready.Set();
                }
            }
            catch (Exception)
            {
                // The listener was stopped while waiting for a request.
            }
        }

        private void Worker()
        {
            WaitHandle[] wait = new WaitHandle[] { ready, stop };
            // Index 0 is ready, so while both events are set a worker keeps draining the queue. It
            // leaves on stop only once the queue is empty.
            while (WaitHandle.WaitAny(wait) == 0)
            {
                HttpListenerContext context;
                lock (queue)
                {
                    if (queue.Count == 0)
                    {
                        ready.Reset();
                        continue;
                    }
                    context = queue.Dequeue();
                }

                try
                {
                    // The handler must write and close the response. An exception is logged and
                    // the worker takes the next request.
                    ProcessRequest?.Invoke(context);
                }
                catch (Exception ex)
                {
                    Logger.LogError(ex, "Http request failed.");
                }
            }
        }
    }
}
