namespace PriorityQueue
{
    /// <summary>
    /// A binary min-heap of PriorityQueueNode: the lowest Priority comes out first, and equal
    /// priorities come out in the order they went in (InsertionIndex). QueueIndex is the node's
    /// slot in the heap, counted from 1, so a node sits in at most one queue at a time.
    /// </summary>
    public class HeapPriorityQueue<T> where T : PriorityQueueNode
    {
        private T[] _nodes;
        private int _count;
        private long _insertions;

        /// <summary>
        /// maxNodes is how many nodes the queue can hold at once; it does not grow.
        /// </summary>
        public HeapPriorityQueue(int maxNodes)
        {
            _nodes = new T[maxNodes + 1];
        }

        public int Count
        {
            get { return _count; }
        }

        public void Enqueue(T node, double priority)
        {
            node.Priority = priority;
            node.InsertionIndex = _insertions++;
            _count++;
            _nodes[_count] = node;
            node.QueueIndex = _count;
            MoveUp(node);
        }

        /// <summary>
        /// Removes and returns the first node. The queue must not be empty.
        /// </summary>
        public T Dequeue()
        {
            T first = _nodes[1];
            T last = _nodes[_count];
            _nodes[_count] = null;
            _count--;
            if (_count > 0)
            {
                _nodes[1] = last;
                last.QueueIndex = 1;
                MoveDown(last);
            }

            return first;
        }

        /// <summary>
        /// Gives a queued node a new priority, keeping its place among equals.
        /// </summary>
        public void UpdatePriority(T node, double priority)
        {
            node.Priority = priority;
            MoveUp(node);
            MoveDown(node);
        }

        private bool Before(T a, T b)
        {
            if (a.Priority != b.Priority)
                return a.Priority < b.Priority;
            return a.InsertionIndex < b.InsertionIndex;
        }

        private void Swap(T a, T b)
        {
            int index = a.QueueIndex;
            _nodes[b.QueueIndex] = a;
            a.QueueIndex = b.QueueIndex;
            _nodes[index] = b;
            b.QueueIndex = index;
        }

        private void MoveUp(T node)
        {
            while (node.QueueIndex > 1)
            {
                T parent = _nodes[node.QueueIndex / 2];
                if (!Before(node, parent)) break;
                Swap(node, parent);
            }
        }

        private void MoveDown(T node)
        {
            while (true)
            {
                int left = node.QueueIndex * 2;
                if (left > _count) break;

                T child = _nodes[left];
                if (left + 1 <= _count && Before(_nodes[left + 1], child))
                    child = _nodes[left + 1];
                if (!Before(child, node)) break;
                Swap(node, child);
            }
        }
    }
}
