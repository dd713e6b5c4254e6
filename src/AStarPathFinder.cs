/*
 * Finds a route across a grid of walkable flags and returns the cells from the step after the
 * start up to the end. FindPath builds a fresh Node for each cell, each with a fixed straight-line
 * H to the end. __Search then runs a recursive depth-first walk: each call closes its node and
 * asks __GetAdjacentWalkableNodes for the 8-way neighbours it may enter, which also sets their
 * parent and G. It sorts those neighbours by F = G + H and descends into the cheapest first. On
 * success the parent links are followed back from the end node to build the path.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class AStarPathFinder
{
    private int width;
    private int height;
    /// <summary>
    /// Indexed [x, y] and rebuilt on every FindPath call, so nodes never carry state from one
    /// search into the next.
    /// </summary>
    private Node[,] nodes;
    private Node startNode;
    private Node endNode;


    public List<Vector2> FindPath(bool[,] map, Vector2 startLocation, Vector2 endLocation)
    {
        // The nodes must exist before the start and end are looked up. Coordinates are truncated
        // to int, so (2.7, 1.2) selects cell (2, 1).
        __InitializeNodes(map, endLocation);
        endNode = nodes[(int)endLocation.x, (int)endLocation.y];
        startNode = nodes[(int)startLocation.x, (int)startLocation.y];
        // The start keeps a null parent: it is closed first, and closed nodes are never
        // re-parented. The rebuild loop below relies on this to stop.
        startNode.State = NodeState.Open;

        List<Vector2> path = new List<Vector2>();
        // If start equals end, the end is closed before any neighbour check, so the search fails
        // and an empty list is returned.
        bool success = __Search(startNode);
        if (success)
        {
            // 从结束点到开始点
            Node node = endNode;
            // 如果有父节点的话，则不为开始节点
            while (node.parentNode != null)
            {
                // The end is added first and the start is never added, so the result runs from the
                // first step after the start through the end.
                path.Add(node.location);
                node = node.parentNode;
            }
            // 翻转路径列表
            path.Reverse();
        }
        return path;
    }

    private void __InitializeNodes(bool[,] map, Vector2 endLocation)
    {
        width = map.GetLength(0);
        height = map.GetLength(1);
        nodes = new Node[width, height];
        
        for (int y = 0; y < height; y++)
		{
            for (int x = 0; x < width; x++)
			{
                    // map[x, y] gives walkability, and H is fixed here from the end location.
                    nodes[x, y] = new Node(x, y, map[x, y],endLocation);
                
            }
        }
    }

    private bool __Search(Node currentNode)
    {
        // Closing the node first keeps it out of every deeper neighbour list, which stops the
        // recursion from walking back into it.
        currentNode.State = NodeState.Closed;
        
        // The neighbour query also sets parents and G, so an end node found here already links
        // back to currentNode. Example with start (0,0) and end (2,0): (1,0) has G 1 and H 1, so F
        // is 2; (1,1) has G ≈1.41 and H ≈1.41, so F is ≈2.83; (1,0) is therefore tried first.
        List<Node> nextNodes = __GetAdjacentWalkableNodes(currentNode);
        // 下一轮 按照 F = G + H 排序（从小到大）
        nextNodes.Sort(delegate (Node node1, Node node2) { return node1.F.CompareTo(node2.F); });
        foreach (var nextNode in nextNodes)
        {
            // 找到结束节点
            if (nextNode.location == endNode.location)
            {
                // Success is reported as soon as the end appears among the neighbours, without
                // expanding the end itself.
                return true;
            }
            else
            {
                // 如果没有找到结束节点，则以当前 nextNode 节点继续查找
                if (__Search(nextNode)) // 这一句是搜索的关键，目的：以此节点往下继续搜索直至找到结束点
                {
                    // A true result unwinds every caller at once; a false one lets this level try
                    // its next neighbour.
                    return true;
                }
            }
        }

        // 没有找到结束点
        return false;
    }

    private List<Node> __GetAdjacentWalkableNodes(Node fromNode)
    {
        List<Node> walkableNodes = new List<Node>();
        IEnumerable<Vector2> nextLocations = __GetAdjacentLocations(fromNode.location);

        foreach (var location in nextLocations)
        {
            int x = (int)location.x;
            int y = (int)location.y;
            // 超出地图的节点，忽略掉
            if (x < 0 || x >= width || y < 0 || y >= height)
            {
                continue;
            }

            Node node = nodes[x, y];
            // 不能通行的地形节点, 忽略
            if (!node.isWalkable)
            {
                continue;
            }

            // 已经访问过的节点，忽略掉
            if (node.State == NodeState.Closed)
            {
                continue;
            }

            // An open node is re-parented only when reaching it through fromNode gives a smaller
            // G. It is then returned again so it can be expanded along this cheaper route.
            if (node.State == NodeState.Open)
            {
                // 在 open 中已经存了G，有就不重复计算了
                float traversalCost = Node.GetTraversalCost(node.location, fromNode.location);
                float gTemp = fromNode.G + traversalCost;
                if (gTemp < node.G)
                {
                    // The parentNode setter recomputes G from the new parent.
                    node.parentNode = fromNode;
                    walkableNodes.Add(node);
                }
            }
            else
            { 
                // 如果 open 中没有这个节点
                node.parentNode = fromNode;
                // Marking the node open means a later neighbour scan compares G before
                // re-parenting it.
                node.State = NodeState.Open;
                walkableNodes.Add(node);
            }
        }
        return walkableNodes;
    }

    /// <summary>
    /// Gives the eight surrounding cells without bounds checks; the caller drops those outside the
    /// grid.
    /// </summary>
    static IEnumerable<Vector2> __GetAdjacentLocations(Vector2 fromLocation)
    {
        // 这个数组表示为以目标点为中心，相邻8个点的相对位置
        return new Vector2[]
        {
            new Vector2(fromLocation.x - 1, fromLocation.y - 1), // 右上
            new Vector2(fromLocation.x - 1, fromLocation.y), // 右
            new Vector2(fromLocation.x - 1, fromLocation.y + 1), // 右下
            new Vector2(fromLocation.x, fromLocation.y +1), // 下
            new Vector2(fromLocation.x + 1, fromLocation.y +1), // 左下
            new Vector2(fromLocation.x + 1, fromLocation.y),    // 左
            new Vector2(fromLocation.x + 1, fromLocation.y - 1), // 左上
            new Vector2(fromLocation.x, fromLocation.y - 1), //上
        };
    }
}
