/*
 * Runs ICommand objects on dedicated threads that share one concurrent stack. Submit pushes
 * commands, and each StackWorker pops and runs them, polling every 50 ms while the stack is empty.
 * StopAndWait flags every worker and joins its thread. Because the stack is last-in first-out, the
 * most recently submitted command runs first. Because a worker checks its stop flag only when the
 * stack is empty, StopAndWait lets all submitted work finish before returning.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using System.Collections.Concurrent;

namespace App
{
    public class StackWorker
    {
        private ConcurrentStack<ICommand> pendingItems;
        private Thread thread;

        public volatile bool StopRequested = false;

        public ConcurrentStack<ICommand> GetPendingItems()
        {
            return pendingItems;
        }

        public void SetPendingItems(ConcurrentStack<ICommand> items)
        {
            pendingItems = items;
        }

        public Thread GetThread()
        {
            return thread;
        }

        public void SetThread(Thread value)
        {
            thread = value;
        }

        public void RunLoop()
        {
            ICommand _Command;
            bool _Loop = true;

            do
            {
                // A pending command is always taken before the stop flag is read.
                if (GetPendingItems().TryPop(out _Command))
                {
                    _Command.Run();
                }
                else
                {
                    _Loop = !StopRequested;
                    if (_Loop)
                    {
                        Thread.Sleep(50);
                    }
                }
            } while (_Loop);
        }
    }

    class WorkerPool
    {
        private List<StackWorker> workers = new List<StackWorker>();

        /// <summary>
        /// Must be set before Start. With 0 workers, StopAndWait clears submitted items without
        /// running them.
        /// </summary>
        public int WorkerCount = Environment.ProcessorCount;

        private ConcurrentStack<ICommand> items = new ConcurrentStack<ICommand>();


        /// <summary>
        /// Stops any earlier workers first, so calling it again does not leave old threads running.
        /// Commands submitted before the first call wait for the new workers.
        /// </summary>
        public void Start()
        {
            if (workers.Count > 0)
            {
                StopAndWait();
            }

            for (int i = 0; i < WorkerCount; i++)
            {
                StackWorker _Worker = new StackWorker();

                _Worker.SetPendingItems(items);
                // Every thread runs its own worker's loop over the single shared stack.
                _Worker.SetThread(new Thread(_Worker.RunLoop));
                _Worker.GetThread().Start();

                workers.Add(_Worker);
            }
        }

        public void Submit(ICommand command)
        {
            items.Push(command);
        }

        public void StopAndWait()
        {
            foreach (var _Worker in workers)
            {
                _Worker.StopRequested = true;
            }

            foreach (var _Worker in workers)
            {
                // Join blocks until the worker has drained the stack and left its loop.
                _Worker.GetThread().Join();
            }

            workers.Clear();
            // With running workers the stack is already empty here; the clear matters only when no
            // workers were started.
            items.Clear();
        }
    }
}
