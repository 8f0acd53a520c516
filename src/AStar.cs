using System.Collections.Generic;
using PriorityQueue;

/// <summary>
/// A* over an AStarMap2D with 4-connected steps only, since Denizen plays a move clip for
/// straight steps and Idle for any other. A step costs IsoMapDefinition.AStar_STRAIGHT_MOVE_COST
/// times the cost of the cell entered; the estimate is the Manhattan distance at the same rate,
/// which never overestimates, so the path found is a shortest one.
/// </summary>
public class AStar
{
    private static readonly Coordinates[] STEPS = new Coordinates[]
    {
        new Coordinates(1, 0),
        new Coordinates(-1, 0),
        new Coordinates(0, 1),
        new Coordinates(0, -1)
    };

    private class Node : PriorityQueueNode
    {
        public Coordinates coor;
        public int cost;
        public Node parent;
        public bool closed;
    }

    /// <summary>
    /// The tiles to step through from start to goal, without start and ending at goal; empty when
    /// start is goal, null when no path reaches goal. The start tile itself is never tested.
    /// </summary>
    public List<Coordinates> FindPath(AStarMap2D map, Coordinates start, Coordinates goal)
    {
        int stepCost = IsoMapDefinition.AStar_STRAIGHT_MOVE_COST;
        Node[,] nodes = new Node[map.rows, map.columns];
        HeapPriorityQueue<Node> open = new HeapPriorityQueue<Node>(map.rows * map.columns);

        Node startNode = new Node();
        startNode.coor = start;
        nodes[start.y, start.x] = startNode;
        open.Enqueue(startNode, Estimate(start, goal, stepCost));

        while (open.Count > 0)
        {
            Node current = open.Dequeue();
            current.closed = true;

            if (current.coor.Equals(goal))
                return BuildPath(current);

            for (int i = 0; i < STEPS.Length; i++)
            {
                Coordinates next = current.coor + STEPS[i];
                if (!map.IsWalkable(next.x, next.y)) continue;

                int cost = current.cost + stepCost * map.GetCost(next.x, next.y);
                Node node = nodes[next.y, next.x];
                if (node == null)
                {
                    node = new Node();
                    node.coor = next;
                    node.cost = cost;
                    node.parent = current;
                    nodes[next.y, next.x] = node;
                    open.Enqueue(node, cost + Estimate(next, goal, stepCost));
                }
                else if (!node.closed && cost < node.cost)
                {
                    node.cost = cost;
                    node.parent = current;
                    open.UpdatePriority(node, cost + Estimate(next, goal, stepCost));
                }
            }
        }

        return null;
    }

    private static int Estimate(Coordinates from, Coordinates to, int stepCost)
    {
        int dx = from.x > to.x ? from.x - to.x : to.x - from.x;
        int dy = from.y > to.y ? from.y - to.y : to.y - from.y;
        return (dx + dy) * stepCost;
    }

    /// <summary>
    /// Walks the parents back from the goal; the start node has none and is left out.
    /// </summary>
    private static List<Coordinates> BuildPath(Node goalNode)
    {
        List<Coordinates> path = new List<Coordinates>();
        for (Node node = goalNode; node.parent != null; node = node.parent)
            path.Add(node.coor);

        path.Reverse();
        return path;
    }
}
