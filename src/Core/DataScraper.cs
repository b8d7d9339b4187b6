/*
 * Runs a list of scrape targets through a small pool of background workers. Each worker downloads
 * its target's URL and passes the response stream to the shared parser. StartAsync copies the
 * targets into a queue and starts a thread that creates up to threadCount workers and gives each
 * one target. As each worker finishes, it is handed the next queued target or retired, and the
 * last retirement raises ScrappingComplete. The queue object is the lock guarding the worker list
 * and State. The first worker error, or Stop, detaches and stops every worker and sets State back
 * to Idle.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Collections.Generic;
using NLog;

namespace Dispensaries.Core
{
	internal class DataScraper
	{
		private Logger mLogger = LogManager.GetCurrentClassLogger();

		public event EventHandler ScrappingComplete;
		public event EventHandler<ErrorEventArgs> ErrorOccured;

		public DataScraperState State { get; private set; }

		private IDataParser mDataParser;
		private int mThreadCount;
		private Queue<IScrapeTarget> mUrlQueue;
		private List<Worker> mWorkers;

		public DataScraper(IDataParser dataParser, int threadCount = 1)
		{
			mUrlQueue = new Queue<IScrapeTarget>();
			mWorkers = new List<Worker>();
			mDataParser = dataParser;
			mThreadCount = threadCount;

			State = DataScraperState.Idle;
		}

		/// <summary>
		/// Returns before any download starts. An empty list raises ScrappingComplete on the
		/// caller's thread and never sets State to Busy.
		/// </summary>
		public void StartAsync(List<IScrapeTarget> targets)
		{
			if (State == DataScraperState.Busy)
			{
				throw new Exception("Data fetching in progress");
			}
			else if (targets.Count == 0)
			{
				OnScrappingComplete();
				return;
			}

			State = DataScraperState.Busy;

			// The queue is built from a copy of the list, so later changes to the caller's list do
			// not reach this run.
			mUrlQueue = new Queue<IScrapeTarget>(targets);

			var thread = new Thread(DoWork);
			thread.IsBackground = true;
			thread.Start();
		}

		private void DoWork()
		{
			try
			{
				mLogger.Debug("Start");

				lock (mUrlQueue)
				{
					var queueCount = mUrlQueue.Count;
					// With 3 targets and threadCount 5 this gives 3 workers. With 10 targets it
					// gives 5 workers, and the other 5 targets wait in the queue.
					var count = queueCount > mThreadCount ? mThreadCount : queueCount;

					mWorkers = new List<Worker>();

					for (int i = 0; i < count; i++)
					{
						var worker = new Worker(mDataParser);
						worker.WorkCompleted += WorkerOnWorkCompleted;
						worker.ErrorOccured += WorkerOnErrorOccured;

						mWorkers.Add(worker);
					}

					// Workers start while the lock is still held, so an early completion blocks in
					// WorkerOnWorkCompleted until every worker has its first target.
					foreach (var worker in mWorkers)
					{
						worker.StartAsync(mUrlQueue.Dequeue());
					}
				}
			}
			catch (Exception e)
			{
				var message = string.Format("{0}\r\n{1}", e.Message, e.StackTrace);
				mLogger.Error(message);
			}
		}

		/// <summary>
		/// The first worker error ends the whole run: every worker is detached and stopped, and
		/// ErrorOccured is raised once, with later errors ignored because State is already Idle.
		/// </summary>
		private void WorkerOnErrorOccured(object sender, ErrorEventArgs errorEventArgs)
		{
			lock (mUrlQueue)
			{
				if (State == DataScraperState.Idle)
				{
					return;
				}
				foreach (var worker in mWorkers)
				{
					worker.WorkCompleted -= WorkerOnWorkCompleted;
					worker.ErrorOccured -= WorkerOnErrorOccured;

					worker.Stop();
				}

				mWorkers.Clear();
				State = DataScraperState.Idle;

				OnErrorOccured(errorEventArgs.GetException());
			}
		}

		private void WorkerOnWorkCompleted(object sender, EventArgs e)
		{
			bool completed = false;
			lock (mUrlQueue)
			{
				// A completion that was already on its way when Stop ran neither restarts the worker
				// nor completes the run.
				if (State == DataScraperState.Idle)
				{
					return;
				}
				// The sender is the worker that raised the event.
				var worker = (Worker)sender;

				// The finished worker is reused for the next target, so the pool stays the same
				// size until the queue runs dry.
				if (mUrlQueue.Count > 0)
				{
					worker.StartAsync(mUrlQueue.Dequeue());
				}
				else
				{
					worker.WorkCompleted -= WorkerOnWorkCompleted;
					worker.ErrorOccured -= WorkerOnErrorOccured;

					mWorkers.Remove(worker);
				}

				// Decided under the lock, so only the last worker to finish completes the run.
				if (mWorkers.Count == 0)
				{
					State = DataScraperState.Idle;
					completed = true;
				}
			}

			// The event is raised outside the lock, so subscriber code never runs while the queue
			// is locked.
			if (completed)
			{
				mLogger.Debug("Completed");

				OnScrappingComplete();
			}
		}

		private void OnScrappingComplete()
		{
			if (ScrappingComplete != null)
			{
				ScrappingComplete(this, EventArgs.Empty);
			}
		}

		private void OnErrorOccured(Exception exception)
		{
			if (ErrorOccured != null)
			{
				ErrorOccured(this, new ErrorEventArgs(exception));
			}
		}

		/// <summary>
		/// Workers are only flagged to stop, not interrupted. A worker still in its download loop
		/// raises neither completion nor error.
		/// </summary>
		public void Stop()
		{
			if (State == DataScraperState.Busy)
			{
				lock (mUrlQueue)
				{
					foreach (var worker in mWorkers)
					{
						worker.WorkCompleted -= WorkerOnWorkCompleted;
						worker.ErrorOccured -= WorkerOnErrorOccured;

						worker.Stop();
					}

					mWorkers.Clear();
					State = DataScraperState.Idle;
				}
			}
		}

		/// <summary>
		/// Processes one target at a time on its own background thread and retries failed
		/// downloads. StartAsync can be called again to reuse it for another target.
		/// </summary>
		private class Worker
		{
			/// <summary>
			/// A target that fails on every attempt sleeps after each of the 10 failures, about 100
			/// seconds in total, before the error is reported.
			/// </summary>
			private const int ATTEMPTS_COUNT = 10;
			private const int ATTEMPT_DELAY = 10 * 1000;

			public event EventHandler WorkCompleted;
			public event EventHandler<ErrorEventArgs> ErrorOccured;

			private Logger mLogger = LogManager.GetCurrentClassLogger();

			private IDataParser mDataParser;
			private IScrapeTarget mTarget;
			private bool mNeedStop;

			public Worker(IDataParser dataParser)
			{
				mDataParser = dataParser;
			}

			public void StartAsync(IScrapeTarget target)
			{
				mTarget = target;
				mNeedStop = false;

				var thread = new Thread(() =>
				{
					Exception exception = null;
					// A success breaks out at the end of the body. A 404 response also ends the
					// loop but counts as success. A ThreadAbortException retries at once, and any
					// other exception is logged and retried after the delay.
					for (int i = 0; i < ATTEMPTS_COUNT; i++)
					{
						exception = null;
						try
						{
							WebRequest request = WebRequest.Create(mTarget.Url);

							using (var response = request.GetResponse())
							{
								// Stop is checked after the response arrives and before parsing,
								// so a stopped worker skips the parser.
								if (mNeedStop)
								{
									return;
								}

								Stream stream = response.GetResponseStream();

								mDataParser.ProcessData(stream, mTarget);

								response.Close();
							}
						}
						catch (ThreadAbortException)
						{
							continue;
						}
						catch (Exception e)
						{
							exception = e;
							var response = e is WebException ? ((WebException)e).Response as HttpWebResponse : null;
							if (response != null && response.StatusCode == HttpStatusCode.NotFound)
							{
								exception = null;
								break;
							}
							var message = string.Format("{0}\r\n{1}", e.Message, e.StackTrace);
							mLogger.Error(message);
							Thread.Sleep(ATTEMPT_DELAY);
							continue;
						}
						break;
					}
					// A stopped worker raises no event. Otherwise only the last attempt's
					// exception is reported.
					if (!mNeedStop)
					{
						if (exception != null)
						{
							OnErrorOccured(exception);
							return;
						}
						OnWorkCompleted();
					}
				});

				thread.IsBackground = true;
				thread.Start();
			}

			private void OnWorkCompleted()
			{
				if (WorkCompleted != null)
				{
					WorkCompleted(this, EventArgs.Empty);
				}
			}

			private void OnErrorOccured(Exception exception)
			{
				if (ErrorOccured != null)
				{
					ErrorOccured(this, new ErrorEventArgs(exception));
				}
			}

			public void Stop()
			{
				mNeedStop = true;
			}
		}
	}
}
