/*
 * Grid cell component for the pathfinder. At Start it records its 2D position and finds up to four
 * neighbours by casting 3-unit rays up, down, left and right. Blocker and dead-end flags are set
 * and cleared by methods that also recolor the node's first renderer. The distance helper reads
 * the stored coordinates, so it needs Start to have run on both nodes.
 */
using UnityEngine;

/// <summary>
/// Class for the Nodes in the Pathfinding Algorithm
/// </summary>
public class PathNode : MonoBehaviour
{
    [SerializeField]
    private float xCoordinate;
    [SerializeField]
    private float yCoordinate;
    [SerializeField]
    public Vector2 nodeCoordinates;
    [SerializeField]
    public PathNode topNeighbor;
    [SerializeField]
    public PathNode bottomNeighbor;
    [SerializeField]
    public PathNode leftNeighbor;
    [SerializeField]
    public PathNode rightNeighbor;
    [SerializeField]
    public PathNode startNode;
    [SerializeField]
    public PathNode destinationNode;
    [SerializeField]
    public PathNode currentPathNode;

    [SerializeField]
    public bool blocker;
    [SerializeField]
    public bool deadEnd;

    private RaycastHit hit;    

    void Start()
    {
        // Assigns coordinates of the node
        xCoordinate = transform.position.x;
        yCoordinate = transform.position.y;
        // The z value is dropped, so every distance uses only x and y.
        nodeCoordinates = new Vector2(xCoordinate, yCoordinate);

        // Assigns the grid node's neighbors
        if(Physics.Raycast(transform.position, Vector3.up, out hit, 3f)) // If statement ensures Top Neighbor is not null
        {
            // GetComponentInParent looks at the hit object and its parents, so hitting a child
            // collider still gives its node. It returns null if neither has a PathNode.
            topNeighbor = hit.transform.gameObject.GetComponentInParent<PathNode>();
        }
        else
        {
            topNeighbor = null;
        }

        if(Physics.Raycast(transform.position, Vector3.down, out hit, 3f)) // If statement ensures Bottom Neighbor is not null
        {
            bottomNeighbor = hit.transform.gameObject.GetComponentInParent<PathNode>();
        }
        else
        {
            bottomNeighbor = null;
        }

        if(Physics.Raycast(transform.position, Vector3.left, out hit, 3f)) // If statement ensures Left Neighbor is not null
        {
            leftNeighbor = hit.transform.gameObject.GetComponentInParent<PathNode>();
        }
        else
        {
            leftNeighbor = null;
        }

        if(Physics.Raycast(transform.position, Vector3.right, out hit, 3f)) // If statement ensures Right Neighbor is not null
        {
            rightNeighbor = hit.transform.gameObject.GetComponentInParent<PathNode>();
        }
        else
        {
            rightNeighbor = null;
        }

    }

    void Update()
    {
        
    }

    public void MakeBlocker()
    {
        blocker = true;
        this.GetComponentInChildren<Renderer>().material.color = Color.black;
    }

    public void ClearBlocker()
    {
        blocker = false;
        // Setting white ignores deadEnd, so the color shows only the latest call, not both flags.
        this.GetComponentInChildren<Renderer>().material.color = Color.white;
    }

    public void MarkAsDeadEnd()
    {
        deadEnd = true;
        this.GetComponentInChildren<Renderer>().material.color = Color.red;
    }

    public void ClearDeadEnd()
    {
        deadEnd = false;
        this.GetComponentInChildren<Renderer>().material.color = Color.white;
    }

    public float CalculateNeighborDestinationDistance(PathNode neighborPathNode, PathNode destinationPathNode)
    {
        // Nodes at (0,0) and (3,4) give 5; the argument order does not change the result.
        return Vector2.Distance(destinationPathNode.nodeCoordinates, neighborPathNode.nodeCoordinates);
    }

}
