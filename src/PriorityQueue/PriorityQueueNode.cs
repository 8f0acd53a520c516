/*
 * Carries a priority, insertion index and queue index as plain settable properties.
 */
using System.Collections.Generic;

namespace PriorityQueue
{
    public class PriorityQueueNode
    {
        public double Priority { get; set; }
        public long InsertionIndex { get; set; }
        public int QueueIndex { get; set; }
    }
}
