/*
 * Throttles restore work items so at most four run at once on the .NET thread pool. Waiting items
 * sit in a first-in, first-out linked list and are indexed by restorer ID so they can be
 * cancelled. ProcessQueue hands them to ThreadPool.QueueUserWorkItem. One lock guards the queue,
 * the index and the running count. Each started item is subscribed to its TaskDone and
 * TaskCancelled events. Either event lowers the count, unsubscribes the item and calls
 * ProcessQueue again, so the next waiting item can start.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Zalvitec.Logging;

namespace Zalvitec.ixleVan.FileLevelRestore
{
	// Simply allows a max number of threads to run in the background, to avoid hogging all system threads
	public static class FLRThreadPool
	{
		const int MaxThreadCount = 4;

		private static readonly object ThreadQueueLock;
		private static readonly System.Collections.Generic.LinkedList<IFLRThreadPoolItem> ThreadQueue;
		/// <summary>
		/// Maps a restorer ID to the nodes it still has waiting in ThreadQueue, so CancelItems can
		/// unlink exactly those nodes without scanning the whole queue.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<Guid, List<LinkedListNode<IFLRThreadPoolItem>>> ThreadListByRestorerID;

		/// <summary>
		/// Counts items handed to the thread pool whose TaskDone or TaskCancelled event has not yet
		/// fired. It is read and written only under ThreadQueueLock.
		/// </summary>
		private static int _runningThreadCount = 0;

		static FLRThreadPool()
		{
			ThreadQueueLock = new object();
			ThreadQueue = new LinkedList<IFLRThreadPoolItem>();
			ThreadListByRestorerID = new Dictionary<Guid, List<LinkedListNode<IFLRThreadPoolItem>>>();
		}

		public static void QueueItem(IFLRThreadPoolItem workItem)
		{
			LinkedListNode<IFLRThreadPoolItem> node;
			List<LinkedListNode<IFLRThreadPoolItem>> nodeList;

			lock (ThreadQueueLock)
			{
				// The returned node is kept in the per-restorer list, which lets ProcessQueue and
				// CancelItems remove it from the linked list directly.
				node = ThreadQueue.AddLast(workItem);

				if (!ThreadListByRestorerID.ContainsKey(workItem.RestorerID))
				{
					ThreadListByRestorerID.Add(workItem.RestorerID, new List<LinkedListNode<IFLRThreadPoolItem>>());
				}

				nodeList = ThreadListByRestorerID[workItem.RestorerID];
				nodeList.Add(node);
			}

			// Called outside the lock because ProcessQueue takes the lock itself. The new item
			// starts at once if fewer than four are running.
			ProcessQueue();
		}

		public static void CancelItems(Guid restorerID)
		{
			List<LinkedListNode<IFLRThreadPoolItem>> nodeList;

			lock (ThreadQueueLock)
			{
				if (!ThreadListByRestorerID.TryGetValue(restorerID, out nodeList))
				{
					// no task of that restorer are in the queue waiting
					return;
				}

				// remove all subtasks of the given restorer in the queue, subtasks already executing cannot be cancelled here
				foreach (var node in nodeList)
				{
					ThreadQueue.Remove(node);
					ThreadListByRestorerID.Remove(restorerID);
				}
			}

			ProcessQueue();
		}

		private static void ProcessQueue()
		{
			lock (ThreadQueueLock)
			{
				// maxWorkers starts at MaxThreadCount, so the first loop test uses only the cap of
				// four. After one pass it holds the pool's maximum worker count, and the loop
				// stops at whichever limit is smaller.
				int maxWorkers = MaxThreadCount, maxIOThreads;

				while (_runningThreadCount < Math.Min(MaxThreadCount, maxWorkers) && ThreadQueue.Count > 0)
				{
					ThreadPool.GetMaxThreads(out maxWorkers, out maxIOThreads);

					LinkedListNode<IFLRThreadPoolItem> node = ThreadQueue.First;
					ThreadQueue.RemoveFirst();

					// Keeps the index in step with the queue by dropping this node. The restorer's
					// entry is removed once it is empty, so CancelItems finds nothing stale.
					ThreadListByRestorerID[node.Value.RestorerID].Remove(node);
					if (ThreadListByRestorerID[node.Value.RestorerID].Count == 0)
					{
						ThreadListByRestorerID.Remove(node.Value.RestorerID);
					}

					// Handlers are attached before the item is queued, so even an item that
					// finishes at once raises an event the pool hears. The handler takes the same
					// lock, so its decrement waits until the increment below is done.
					WireEvents(node.Value);
					var localNode = node;
					ThreadPool.QueueUserWorkItem(o => { localNode.Value.Execute(); });
					_runningThreadCount++;

					Logger.Get().WriteDebug("_runningThreadCount={0}", _runningThreadCount);
				}
			}
		}

		private static void WireEvents(IFLRThreadPoolItem workItem)
		{
			workItem.TaskDone += workItem_TaskDoneOrCancelled;
			workItem.TaskCancelled += workItem_TaskDoneOrCancelled;
		}

		private static void UnWireEvents(IFLRThreadPoolItem workItem)
		{
			workItem.TaskDone -= workItem_TaskDoneOrCancelled;
			workItem.TaskCancelled -= workItem_TaskDoneOrCancelled;
			ProcessQueue();
		}

		private static void workItem_TaskDoneOrCancelled(object sender, EventArgs e)
		{
			lock (ThreadQueueLock)
			{
				_runningThreadCount--;
				Logger.Get().WriteDebug("_runningThreadCount={0}", _runningThreadCount);
			}
			// Unsubscribing lets an item that requeues itself be wired again with a single pair of
			// handlers. UnWireEvents then calls ProcessQueue to fill the freed slot.
			UnWireEvents((IFLRThreadPoolItem)sender);
		}
	}
}
