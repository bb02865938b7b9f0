/*
 * Keeps the most recent request results, keyed by local request id, in a bounded store guarded by
 * one lock. AddResult records the order in which results arrive and evicts the oldest once the
 * count goes over the limit. GetServerResponse returns the stored result's server response, or
 * null if that id is not held.
 */
using System.Collections.Generic;

using RequestQueueData = Velneto.PM.AppObjects.AsyncCloudSendMessageQueue.RequestQueueData;

namespace Velneto.PM.AppObjects
{
    internal class RequestResultSink
    {
        private int numberOfRequestResultsToKeep_;

        public RequestResultSink(int numberOfRequestResultsToKeep)
        {
            numberOfRequestResultsToKeep_ = numberOfRequestResultsToKeep;
        }

        private object requestResultsMutex_ = new object();
        private Dictionary<int /* localEventId */, RequestQueueData> requestResults_ = new Dictionary<int, RequestQueueData>();
        private List<int> eventOrder_ = new List<int>();

        public void AddResult(RequestQueueData requestQueueData)
        {
            lock (requestResultsMutex_)
            {
                requestResults_[requestQueueData.localRequestId] = requestQueueData;
                eventOrder_.Add(requestQueueData.localRequestId);
                // For example, with a limit of 3 the fourth result pushes the count to 4, so the
                // first id added is evicted from both the dictionary and the order list.
                if (eventOrder_.Count > numberOfRequestResultsToKeep_)
                {
                    int idToRemove = eventOrder_[0];

                    requestResults_.Remove(idToRemove);
                    eventOrder_.RemoveAt(0);
                }
            }
        }

        public string GetServerResponse(int localEventId)
        {
            lock (requestResultsMutex_)
            {
                return requestResults_.ContainsKey(localEventId) ? requestResults_[localEventId].serverResponse_ : null;
            }
        }
    }
}
