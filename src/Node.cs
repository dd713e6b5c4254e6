/*
 * A grid cell for the path search. It holds its location, walkability and search state, plus the
 * costs G (from the start through its parents) and H (straight line to the end).
 */
using UnityEngine;
using System;

public class Node
{
    private Node _parentNode;

    public Node(float x, float y, bool isWalkable, Vector3 endLocation)
    {
        location = new Vector2(x, y);
        State = NodeState.Untested;
        this.isWalkable = isWalkable;
        // 目标点 终止点的 距离S
        H = Node.GetTraversalCost(location, endLocation);
        // G stays 0 until a parent is assigned, which is why the start node has cost 0.
        G = 0;
    }

    public Vector2 location { get; private set; }

    // 表示当前节点是否能通行
    public bool isWalkable { get; set; }

    // 开始点到目标点的距离D
    public float G { get; private set; }

    // 目标点到结束点距离的估计S
    public float H { get; private set; }

    public NodeState State { get; set; }

    // 根据 F = G + H 来排序点的优劣
    public float F { get { return G + H; } }

    public Node parentNode
    {
        get { return _parentNode; }
        // Assigning a parent recomputes G as the parent's G plus the step length, so the new
        // parent must be non-null.
        set
        {
            _parentNode = value;
            G = _parentNode.G + Node.GetTraversalCost(this.location, _parentNode.location);
        }
    }

    /// <summary>
    /// Euclidean distance: (0,0) to (1,1) gives √2 ≈ 1.414, and a straight step gives 1.
    /// </summary>
    internal static float GetTraversalCost(Vector2 location, Vector2 otherLocation)
    {
        float deltaX = otherLocation.x - location.x;
        float deltaY = otherLocation.y - location.y;
        return (float)System.Math.Sqrt(deltaX * deltaX + deltaY * deltaY);
    }
}
