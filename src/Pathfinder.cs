using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using UnityEngine.SceneManagement;

/// <summary>
/// Class that handles general pathfinding, as well as some pathnode conditions
/// </summary>
public class Pathfinder : MonoBehaviour
{
    /// <summary>
    /// Fixed capacity of 100 entries; each step, and each back-off in CheckForDeadEnd, uses one
    /// slot, and indexing past 99 throws. Only ResetPathfinder empties it.
    /// </summary>
    private PathNode[] traversedNodePath = new PathNode[100]; // Array offering a memory of previous nodes for use in dead end check and reset function
    /// <summary>
    /// Index of the next free slot in traversedNodePath, and also the count of recorded entries.
    /// </summary>
    private int nodesTravelled; // For keeping track of latest array element in traversedNodePath
    [SerializeField]
    private PathNode startNode; // Starting point for pathfinder
    [SerializeField]
    private PathNode destinationNode; // Destination point for pathfinder
    [SerializeField]
    private PathNode currentPathNode; // The node the pathfinder is currently at
    [SerializeField]
    private PathNode lastSelectedPathNode; // The last node the pathfinder was at

    [SerializeField]
    private GameObject mainCamera; 
    private RaycastHit hit;
    private float pathNodeSelectorInput;

    /// <summary>
    /// Kept as a float to match maxBlockers, so comparisons and the "n/10" UI text use float
    /// formatting.
    /// </summary>
    private float activeBlockers;
    private float maxBlockers = 10f;

    // Path Node Coloring System
    // Start Node: Magenta Colored
    // Destination Node: Green Colored
    // Traveled Nodes: Blue Colored
    // Blocker Nodes: Black Colored
    // Nodes that were traveled to that then led to a dead end: Red Colored
    // Current Node at: Yellow Colored

    [SerializeField]
    private GameObject MakeBlockerButton;
    [SerializeField]
    private GameObject ClearBlockerButton;
    [SerializeField]
    private GameObject SetStartButton;
    [SerializeField]
    private GameObject SetDestinationButton;
    [SerializeField]
    private GameObject BlockerNumberText;

    // Assists with distance calculations when traversing path
    [SerializeField]
    private float TopNeighborDestinationDistance = 9999f;
    [SerializeField]
    private float BottomNeighborDestinationDistance = 9999f;
    [SerializeField]
    private float LeftNeighborDestinationDistance = 9999f;
    [SerializeField]
    private float RightNeighborDestinationDistance = 9999f;

    // Used to determine if mouseclick should be interpreted as a:
    // Set Start, Set Destination, Set Blocker, Clear Blocker, Or nothing
    public enum PathNodeChangerState
    {
        /// <summary>
        /// Default makes clicks do nothing; every other state returns to Default after one click
        /// has been handled.
        /// </summary>
        Default, MakeBlocker, ClearBlocker, SetStart, SetDestination
    }

    [SerializeField]
    private PathNodeChangerState pathNodeChanger;

    void Start()
    {
        // startNode and destinationNode must be assigned in the inspector; with either missing
        // this Start throws.
        currentPathNode = startNode; // Sets the pathfinder to the node initial node
        // Colors the initial node to indicate it's the staring node
        currentPathNode.gameObject.GetComponentInChildren<Renderer>().material.color = Color.magenta;
        nodesTravelled = 0;
        // Colors destination node to indicate it is the destination node
        destinationNode.gameObject.GetComponentInChildren<Renderer>().material.color = Color.green;
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape)) // If escape key is pressed, close the application
        {
            Application.Quit();
        }

        // The Fire1 axis must read exactly 1, so a click counts only once the axis is fully
        // pressed. While it is held, each frame repeats the action, but every branch resets the
        // state to Default after the first frame.
        pathNodeSelectorInput = Input.GetAxis("Fire1"); // For keeping track of if button is clicked or not

        // If the mouse click ray hits a pathnode and the click button is pressed, change the node based off of current state
        if(Physics.Raycast(mainCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition), out hit) && pathNodeSelectorInput == 1f
        && hit.transform.gameObject.tag == "PathNode")
        {
            if(pathNodeChanger == PathNodeChangerState.MakeBlocker) // If the Set Blocker button has been selected
            {
                // The count is not tied to node state: clicking a node that is already a blocker
                // still adds one, and clearing a non-blocker still removes one.
                if(activeBlockers < maxBlockers) // If number of blockers is under maxblockers, continue with making a new blocker
                {
                    // An "Indicator" hit is the child of a node, so the PathNode is looked up on a
                    // parent; any other tagged hit must carry PathNode itself.
                    if(hit.transform.gameObject.name == "Indicator") // If the mouseclick ray hits the child of a pathnode
                    {
                        Debug.Log("1 blocker made");
                        // Make the node the parent of the hit child node a blocker
                        hit.transform.gameObject.GetComponentInParent<PathNode>().MakeBlocker();
                        
                        // Make sure Make Blocker button is interactable and resets the main state back to default
                        MakeBlockerButton.GetComponent<Button>().interactable = true;
                        // Increase tally of number of blockers and change Blocker Number UI text to match
                        activeBlockers += 1f;
                        BlockerNumberText.GetComponent<Text>().text = "Active Blockers: " + activeBlockers.ToString() + "/" + maxBlockers.ToString();
                        pathNodeChanger = PathNodeChangerState.Default;
                    }
                    else // Else the mouse click ray has hit the actual pathnode
                    {
                        Debug.Log("1 blocker made");
                        // Makes the node the hit pathnode a blocker
                        hit.transform.gameObject.GetComponent<PathNode>().MakeBlocker();
                        
                        // Make sure Make Blocker button is interactable and resets the main state back to default
                        MakeBlockerButton.GetComponent<Button>().interactable = true;
                        // Increase tally of number of blockers and change Blocker Number UI text to match
                        activeBlockers += 1f;
                        BlockerNumberText.GetComponent<Text>().text = "Active Blockers: " + activeBlockers.ToString() + "/" + maxBlockers.ToString();
                        pathNodeChanger = PathNodeChangerState.Default;
                    }
                }
                else // Else do not make a new blocker
                {
                    // When the limit is reached the click is used up and the mode is left without
                    // making a blocker.
                    MakeBlockerButton.GetComponent<Button>().interactable = true;
                    pathNodeChanger = PathNodeChangerState.Default;
                }
            }
            else if(pathNodeChanger == PathNodeChangerState.ClearBlocker) // If the Clear Blocker button has been selected
            {
                // Prevents the count going below zero; the clicked node is not checked for being a
                // blocker.
                if(activeBlockers > 0f)
                {
                    if(hit.transform.gameObject.name == "Indicator") // If the mouseclick ray hits the child of a pathnode
                    {
                        Debug.Log("1 blocker cleared");
                        // Clear the node that the hit child is a part of of its blocker
                        hit.transform.gameObject.GetComponentInParent<PathNode>().ClearBlocker();
                        
                        // Make sure Clear Blocker button is interactable and resets the main state back to default
                        ClearBlockerButton.GetComponent<Button>().interactable = true;
                        // Decrease tally of number of blockers and change Blocker Number UI text to match
                        activeBlockers -= 1f;
                        BlockerNumberText.GetComponent<Text>().text = "Active Blockers: " + activeBlockers.ToString() + "/" + maxBlockers.ToString();
                        pathNodeChanger = PathNodeChangerState.Default;
                    }
                    else // Else the mouse click ray has hit the actual pathnode
                    {
                        Debug.Log("1 blocker cleared");
                        // Clear the node of its blocker status
                        hit.transform.gameObject.GetComponent<PathNode>().ClearBlocker();
                        
                        // Make sure Clear Blocker button is interactable and resets the main state back to default
                        ClearBlockerButton.GetComponent<Button>().interactable = true;
                        // Decrease tally of number of blockers and change Blocker Number UI text to match
                        activeBlockers -= 1f;
                        BlockerNumberText.GetComponent<Text>().text = "Active Blockers: " + activeBlockers.ToString() + "/" + maxBlockers.ToString();
                        pathNodeChanger = PathNodeChangerState.Default;
                    }
                }
                else
                {
                    ClearBlockerButton.GetComponent<Button>().interactable = true;
                    pathNodeChanger = PathNodeChangerState.Default;
                }
            }
            else if(pathNodeChanger == PathNodeChangerState.SetStart)
            {
                if(hit.transform.gameObject.name == "Indicator") // If the mouseclick ray hits the child of a pathnode
                {
                    Debug.Log("Start set");
                    // Refresh the previous node's color to indicate it's no longer is the starting node
                    startNode.GetComponentInChildren<Renderer>().material.color = Color.white;

                    // Set the specified node hit as the new Starting Node
                    // Note that in this case, the hit node is the parent of the hit child
                    startNode = hit.transform.parent.GetComponent<PathNode>();

                    // Reset pathfinder and set its value to the new starting node
                    ResetPathfinder();

                    // Color the new node differently so it can be known that it was set as the new starting node
                    startNode.GetComponentInChildren<Renderer>().material.color = Color.magenta;

                    // Return pathNodeChanger to Default and turn Set Start button back on, indicating 
                    //the user is able to interact with the pathfinder in some way
                    SetStartButton.GetComponent<Button>().interactable = true;
                    pathNodeChanger = PathNodeChangerState.Default;
                }
                else // If a pathnode has been hit
                {
                    Debug.Log("Start set");
                    // Refresh the previous node's color to indicate it's no longer is the starting node
                    startNode.GetComponentInChildren<Renderer>().material.color = Color.white;

                    // Set the specified node hit as the new Starting Node
                    // Note that in this case, the hit node is the actual node hit
                    startNode = hit.transform.GetComponent<PathNode>();

                    // Reset pathfinder and set its value to the new starting node
                    ResetPathfinder();

                    // Color the new node differently so it can be known that it was set as the new starting node
                    startNode.GetComponentInChildren<Renderer>().material.color = Color.magenta;

                    // Return pathNodeChanger to Default and turn Set Start button back on, indicating 
                    //the user is able to interact with the pathfinder in some way
                    SetStartButton.GetComponent<Button>().interactable = true;
                    pathNodeChanger = PathNodeChangerState.Default;
                }
            }
            else if(pathNodeChanger == PathNodeChangerState.SetDestination)
            {
                if(hit.transform.gameObject.name == "Indicator") // If the mouseclick ray hits the child of a pathnode
                {
                    Debug.Log("Destination set");
                    // Refresh the previous node's color to indicate it's no longer is the destination node
                    destinationNode.GetComponentInChildren<Renderer>().material.color = Color.white;

                    // Set the specified node hit as the new Destination node
                    // Note that in this case, the hit node is the parent of the hit child
                    destinationNode = hit.transform.parent.GetComponent<PathNode>();

                    // Reset pathfinder and set its value to the new destination node
                    ResetPathfinder();

                    // Color the new node differently so it can be known that it was set as the new destination node
                    destinationNode.GetComponentInChildren<Renderer>().material.color = Color.green;

                    // Return pathNodeChanger to Default and turn Set Destination button back on, indicating 
                    //the user is able to interact with the pathfinder in some way
                    SetDestinationButton.GetComponent<Button>().interactable = true;
                    pathNodeChanger = PathNodeChangerState.Default;
                }
                else // If a pathnode has been hit
                {
                    Debug.Log("Destination set");
                    // Refresh the previous node's color to indicate it's no longer is the destination node
                    destinationNode.GetComponentInChildren<Renderer>().material.color = Color.white;

                    // Set the specified node hit as the new Destination Node
                    // Note that in this case, the hit node is the actual node hit
                    destinationNode = hit.transform.GetComponent<PathNode>();

                    // Reset pathfinder and set its value to the new destination node
                    ResetPathfinder();

                    // Color the new node differently so it can be known that it was set as the new destination node
                    destinationNode.GetComponentInChildren<Renderer>().material.color = Color.green;

                    // Return pathNodeChanger to Default and turn Set Destination button back on, indicating 
                    //the user is able to interact with the pathfinder in some way
                    SetDestinationButton.GetComponent<Button>().interactable = true;
                    pathNodeChanger = PathNodeChangerState.Default;
                }
            }
        }
    }

    /// <summary>
    /// Moves one cell per call, so repeated calls are needed to reach the goal. Once the current
    /// node is the destination, further calls do nothing.
    /// </summary>
    public void Pathfind()
    {
        // If pathnode is not at destination node...
        if(currentPathNode != destinationNode)
        {
            // Create distances for each viable/non-null/non-blocker/non-deadend neighbor/destinations
            // Also functions as conditions for some movement algorithms later on
            if(currentPathNode.topNeighbor != null) // If Top Neighbor is not null
            {
                if(currentPathNode.topNeighbor.blocker == false && currentPathNode.topNeighbor.deadEnd == false) // If Top Neighbor is not a blocker or deadend
                {
                    TopNeighborDestinationDistance = currentPathNode.CalculateNeighborDestinationDistance(currentPathNode.topNeighbor, destinationNode);
                }
                else
                {
                    TopNeighborDestinationDistance = 9999f;
                }
            }
            else
            {
                TopNeighborDestinationDistance = 9999f;
            }

            if(currentPathNode.bottomNeighbor != null) // If Bottom Neighbor is not null
            {
                if(currentPathNode.bottomNeighbor.blocker == false && currentPathNode.bottomNeighbor.deadEnd == false) // If Bottom Neighbor is not a blocker or deadend
                {
                    BottomNeighborDestinationDistance = currentPathNode.CalculateNeighborDestinationDistance(currentPathNode.bottomNeighbor, destinationNode);
                }
                else
                {
                    BottomNeighborDestinationDistance = 9999f;
                }
            }
            else
            {
                BottomNeighborDestinationDistance = 9999f;
            }

            if(currentPathNode.leftNeighbor != null) // If Left Neighbor is not null
            {
                if(currentPathNode.leftNeighbor.blocker == false && currentPathNode.leftNeighbor.deadEnd == false) // If Left Neighbor is not a blocker or deadend
                {
                    LeftNeighborDestinationDistance = currentPathNode.CalculateNeighborDestinationDistance(currentPathNode.leftNeighbor, destinationNode);
                }
                else
                {
                    LeftNeighborDestinationDistance = 9999f;
                }
            }
            else
            {
                LeftNeighborDestinationDistance = 9999f;
            }
            
            if(currentPathNode.rightNeighbor != null) // If Right Neighbor is not null
            {
                if(currentPathNode.rightNeighbor.blocker == false && currentPathNode.rightNeighbor.deadEnd == false) // If Right Neighbor is not a blocker or deadend
                {
                    RightNeighborDestinationDistance = currentPathNode.CalculateNeighborDestinationDistance(currentPathNode.rightNeighbor, destinationNode);
                }
                else
                {
                    RightNeighborDestinationDistance = 9999f;
                }
            }
            else
            {
                RightNeighborDestinationDistance = 9999f;
            }

            // If any pathnode neighbor is the destination node...
            if(currentPathNode.topNeighbor == destinationNode || currentPathNode.bottomNeighbor == destinationNode 
                || currentPathNode.leftNeighbor == destinationNode || currentPathNode.rightNeighbor == destinationNode)
            {
                // The currentPathNode memory array under index nodesTravelled equals the node the pathfinder is currently at
                traversedNodePath[nodesTravelled] = currentPathNode;
                // Because it is memory that it was at before, the node previously traveled to is now a different color in memory
                currentPathNode.gameObject.GetComponentInChildren<Renderer>().material.color = Color.blue;

                // LSPN becomes the node currently at (which is the destination node)
                lastSelectedPathNode = destinationNode;
                // CPN changes to the destinationNode, which means the algorithm is done
                currentPathNode = destinationNode;
                // The new CPN color is changed to indicate it's the node the pathfinder is currently at
                currentPathNode.gameObject.GetComponentInChildren<Renderer>().material.color = Color.yellow;

                // Up the nodesTravelled variable so the currentPathNode memory array doesn't overwrite and produce unreadable memory
                nodesTravelled += 1;
            }
            else if(TopNeighborDestinationDistance <= BottomNeighborDestinationDistance // If the top neighbor is closest to the destination than all other neighbors...
                && TopNeighborDestinationDistance <= LeftNeighborDestinationDistance
                && TopNeighborDestinationDistance <= RightNeighborDestinationDistance
                && currentPathNode.topNeighbor != null // and the top neighbor is not null...
                && TopNeighborDestinationDistance != 9999f // and the top neighbor is not a blocker or deadend...
                && TopNeighborDestinationDistance != 0f) // and the top neighbor does not equal the destination node...
            {
                // If movement will not produce a dead end...
                if(CheckForDeadEnd() == false)
                {
                    // If the current node being hopped to is in memory, that means it can lead to a dead end if reconsidered, so mark it
                    if(traversedNodePath.Contains(currentPathNode))
                    {
                        currentPathNode.MarkAsDeadEnd();
                    }

                    // The currentPathNode memory array under index nodesTravelled equals the node the pathfinder is currently at
                    traversedNodePath[nodesTravelled] = currentPathNode;
                    // Because it is memory that it was at before, the node previously traveled to is now a different color in memory
                    currentPathNode.gameObject.GetComponentInChildren<Renderer>().material.color = Color.blue;

                    // Used to show how many times the pathfinder has performed a nextStep function
                    Debug.Log("Moved 1 space");

                    // LSPN becomes the node currently at
                    lastSelectedPathNode = currentPathNode.topNeighbor;
                    // CPN becomes the node that resulted in the closest distance and changes the pathfinder to repeat the function, moving on to the lower node
                    currentPathNode = currentPathNode.topNeighbor;
                    // The new CPN color is changed to indicate it's the node the pathfinder is currently at
                    currentPathNode.gameObject.GetComponentInChildren<Renderer>().material.color = Color.magenta;

                    // Useful for setting destination when an incoming destination node API would be needed
                    currentPathNode.destinationNode = destinationNode;

                    // Up the nodesTravelled variable so the currentPathNode memory array doesn't overwrite and produce unreadable memory
                    nodesTravelled += 1;
                }
            }
            else if(BottomNeighborDestinationDistance <= TopNeighborDestinationDistance // If the bottom neighbor is closest to the destination than all other neighbors...
                && BottomNeighborDestinationDistance <= LeftNeighborDestinationDistance
                && BottomNeighborDestinationDistance <= RightNeighborDestinationDistance
                && currentPathNode.bottomNeighbor != null // and the bottom neighbor is not null...
                && BottomNeighborDestinationDistance != 9999f // and the bottom neighbor is not a blocker or deadend...
                && BottomNeighborDestinationDistance != 0f) // and the bottom neighbor does not equal the destination node...
            {
                // If movement will not produce a dead end...
                if(CheckForDeadEnd() == false)
                {
                    // If the current node being hopped to is in memory, that means it can lead to a dead end if reconsidered, so mark it
                    if(traversedNodePath.Contains(currentPathNode))
                    {
                        currentPathNode.MarkAsDeadEnd();
                    }

                    // The currentPathNode memory array under index nodesTravelled equals the node the pathfinder is currently at
                    traversedNodePath[nodesTravelled] = currentPathNode;
                    // Because it is memory that it was at before, the node previously traveled to is now a different color in memory
                    currentPathNode.gameObject.GetComponentInChildren<Renderer>().material.color = Color.blue;

                    // Used to show how many times the pathfinder has performed a nextStep function
                    Debug.Log("Moved 1 space");

                    // LSPN becomes the node currently at
                    lastSelectedPathNode = currentPathNode.bottomNeighbor;
                    // CPN becomes the node that resulted in the closest distance and changes the pathfinder to repeat the function, moving on to the lower node
                    currentPathNode = currentPathNode.bottomNeighbor;
                    // The new CPN color is changed to indicate it's the node the pathfinder is currently at
                    currentPathNode.gameObject.GetComponentInChildren<Renderer>().material.color = Color.magenta;

                    // Useful for setting destination when an incoming destination node API would be needed
                    currentPathNode.destinationNode = destinationNode;

                    // Up the nodesTravelled variable so the currentPathNode memory array doesn't overwrite and produce unreadable memory
                    nodesTravelled += 1;
                }
            }
            else if(LeftNeighborDestinationDistance <= TopNeighborDestinationDistance // If the left neighbor is closest to the destination than all other neighbors...
                && LeftNeighborDestinationDistance <= BottomNeighborDestinationDistance
                && LeftNeighborDestinationDistance <= RightNeighborDestinationDistance
                && currentPathNode.leftNeighbor != null // and the left neighbor is not null...
                && LeftNeighborDestinationDistance != 9999f // and the left neighbor is not a blocker or deadend...
                && LeftNeighborDestinationDistance != 0f) // and the left neighbor does not equal the destination node...
            {
                // If movement will not produce a dead end...
                if(CheckForDeadEnd() == false)
                {
                    // If the current node being hopped to is in memory, that means it can lead to a dead end if reconsidered, so mark it
                    if(traversedNodePath.Contains(currentPathNode))
                    {
                        currentPathNode.MarkAsDeadEnd();
                    }

                    // The currentPathNode memory array under index nodesTravelled equals the node the pathfinder is currently at
                    traversedNodePath[nodesTravelled] = currentPathNode;
                    // Because it is memory that it was at before, the node previously traveled to is now a different color in memory
                    currentPathNode.gameObject.GetComponentInChildren<Renderer>().material.color = Color.blue;

                    // Used to show how many times the pathfinder has performed a nextStep function
                    Debug.Log("Moved 1 space");

                    // LSPN becomes the node currently at
                    lastSelectedPathNode = currentPathNode.leftNeighbor;
                    // CPN becomes the node that resulted in the closest distance and changes the pathfinder to repeat the function, moving on to the lower node
                    currentPathNode = currentPathNode.leftNeighbor;
                    // The new CPN color is changed to indicate it's the node the pathfinder is currently at
                    currentPathNode.gameObject.GetComponentInChildren<Renderer>().material.color = Color.magenta;

                    // Useful for setting destination when an incoming destination node API would be needed
                    currentPathNode.destinationNode = destinationNode;

                    // Up the nodesTravelled variable so the currentPathNode memory array doesn't overwrite and produce unreadable memory
                    nodesTravelled += 1;
                }
            }
            else if(RightNeighborDestinationDistance <= TopNeighborDestinationDistance // If the right neighbor is closest to the destination than all other neighbors...
                && RightNeighborDestinationDistance <= BottomNeighborDestinationDistance
                && RightNeighborDestinationDistance <= LeftNeighborDestinationDistance
                && currentPathNode.rightNeighbor != null // and the right neighbor is not null...
                && RightNeighborDestinationDistance != 9999f // and the right neighbor is not a blocker or deadend...
                && RightNeighborDestinationDistance != 0f // and the right neighbor does not equal the destination node...
                && CheckForDeadEnd() == false) // and movement will not produce a dead end
            {
                // If the current node being hopped to is in memory, that means it can lead to a dead end if reconsidered, so mark it
                if(traversedNodePath.Contains(currentPathNode))
                {
                    currentPathNode.MarkAsDeadEnd();
                }

                // The currentPathNode memory array under index nodesTravelled equals the node the pathfinder is currently at
                traversedNodePath[nodesTravelled] = currentPathNode;
                // Because it is memory that it was at before, the node previously traveled to is now a different color in memory
                currentPathNode.gameObject.GetComponentInChildren<Renderer>().material.color = Color.blue;

                // Used to show how many times the pathfinder has performed a nextStep function
                Debug.Log("Moved 1 space");

                // LSPN becomes the node currently at
                lastSelectedPathNode = currentPathNode.rightNeighbor;
                // CPN becomes the node that resulted in the closest distance and changes the pathfinder to repeat the function, moving on to the lower node
                currentPathNode = currentPathNode.rightNeighbor;
                // The new CPN color is changed to indicate it's the node the pathfinder is currently at
                currentPathNode.gameObject.GetComponentInChildren<Renderer>().material.color = Color.magenta;

                // Useful for setting destination when an incoming destination node API would be needed
                currentPathNode.destinationNode = destinationNode;

                // Up the nodesTravelled variable so the currentPathNode memory array doesn't overwrite and produce unreadable memory
                nodesTravelled += 1;
            }
        }
    }

    /// <summary>
    /// Runs only when all four neighbours exist and a node has been travelled from, so cells on the
    /// edge of the grid and the node the walk starts on never count as dead ends. Returns true
    /// when it has stepped back and the caller must not move.
    /// </summary>
    public bool CheckForDeadEnd() // Function that is useful for running calculations on moving to the next node
    {
        bool hopFailed = false; // Bool that indicates whether the hop algorithm failed or not
        if(currentPathNode.topNeighbor != null && currentPathNode.bottomNeighbor != null // If there are no null worries...
            && currentPathNode.leftNeighbor != null && currentPathNode.rightNeighbor != null
            && nodesTravelled > 0) // and there is a previous node to go back to...
        {
            // The && pairs bind tighter than ||, so this is true when any three of the four
            // neighbours are blockers. Dead-end neighbours do not count toward it.
            if(currentPathNode.topNeighbor.blocker == true && currentPathNode.bottomNeighbor.blocker == true // If this if function is true, that means a dead end has been detected, and so should be avoided
                && currentPathNode.leftNeighbor.blocker == true || currentPathNode.topNeighbor.blocker == true 
                && currentPathNode.bottomNeighbor.blocker == true && currentPathNode.rightNeighbor.blocker == true
                || currentPathNode.rightNeighbor.blocker == true && currentPathNode.bottomNeighbor.blocker == true 
                && currentPathNode.leftNeighbor.blocker == true || currentPathNode.topNeighbor.blocker == true 
                && currentPathNode.rightNeighbor.blocker == true && currentPathNode.leftNeighbor.blocker == true)
            {
                Debug.Log("Moved 1 space");

                // Mark the current node as a dead end
                currentPathNode.MarkAsDeadEnd();

                // The currentPathNode memory array under index nodesTravelled equals the node the pathfinder is currently at
                traversedNodePath[nodesTravelled] = currentPathNode;
                // CPN changes to the node that was previously at, to go back to it
                currentPathNode = traversedNodePath[nodesTravelled - 1];
                // The new CPN color is changed to indicate it's the node the pathfinder is currently at
                currentPathNode.gameObject.GetComponentInChildren<Renderer>().material.color = Color.magenta;
                
                // Up the nodesTravelled variable so the currentPathNode memory array doesn't overwrite and produce unreadable memory
                nodesTravelled += 1;

                // The hop algorithm failed so return true to tell the outer function, Pathfind, to avoid it
                hopFailed = true;
            }

            // Checked after a possible step back, so a node we have returned to is marked as a
            // dead end here too.
            if(traversedNodePath.Contains(currentPathNode)) // If the current node is in memory that means it likely will lead to a dead end, so mark it as one
            {
                currentPathNode.MarkAsDeadEnd();
            }
        }

        // Return false if algorithm didn't fail, and visa versa
        return hopFailed;
    }

    // Useful for button script
    public void SetMakeBlocker()
    {
        // Each mode setter disables its own button and enables the other three, so at most one
        // mode button shows as selected.
        pathNodeChanger = PathNodeChangerState.MakeBlocker;
        MakeBlockerButton.GetComponent<Button>().interactable = false;
        ClearBlockerButton.GetComponent<Button>().interactable = true;
        SetStartButton.GetComponent<Button>().interactable = true;
        SetDestinationButton.GetComponent<Button>().interactable = true;
    }
    // Useful for button script
    public void SetClearBlocker()
    {
        pathNodeChanger = PathNodeChangerState.ClearBlocker;
        MakeBlockerButton.GetComponent<Button>().interactable = true;
        ClearBlockerButton.GetComponent<Button>().interactable = false;
        SetStartButton.GetComponent<Button>().interactable = true;
        SetDestinationButton.GetComponent<Button>().interactable = true;
    }
    // Useful for button script
    public void SetStart()
    {
        pathNodeChanger = PathNodeChangerState.SetStart;
        MakeBlockerButton.GetComponent<Button>().interactable = true;
        ClearBlockerButton.GetComponent<Button>().interactable = true;
        SetStartButton.GetComponent<Button>().interactable = false;
        SetDestinationButton.GetComponent<Button>().interactable = true;
    }
    // Useful for button script
    public void SetDestination()
    {
        pathNodeChanger = PathNodeChangerState.SetDestination;
        MakeBlockerButton.GetComponent<Button>().interactable = true;
        ClearBlockerButton.GetComponent<Button>().interactable = true;
        SetStartButton.GetComponent<Button>().interactable = true;
        SetDestinationButton.GetComponent<Button>().interactable = false;
    }

    // Function for resetting pathfinder, so it can be used again. Useful for button script.
    public void ResetPathfinder()
    {
        // Clear the memory array
        foreach (PathNode traversedNode in traversedNodePath)
        {
            // Unused slots are null; only filled slots are repainted and cleared.
            if(traversedNode != null)
            {
                traversedNode.gameObject.GetComponentInChildren<Renderer>().material.color = Color.white;
                // ClearDeadEnd also paints the node white, so the previous line only matters for
                // nodes that never became dead ends.
                traversedNode.gameObject.GetComponent<PathNode>().ClearDeadEnd();
            }
        }
        // Emptied after repainting so that Contains checks in later walks do not see old nodes.
        System.Array.Clear(traversedNodePath, 0, traversedNodePath.Length);

        // Change previous CPN color to indicate the reset, to be replaced when we retun to start
        currentPathNode.gameObject.GetComponentInChildren<Renderer>().material.color = Color.white;
        // Set the CPN back to the starting node
        currentPathNode = startNode;
        // The new CPN color is changed to indicate it's the starting node
        currentPathNode.gameObject.GetComponentInChildren<Renderer>().material.color = Color.magenta;
        // Just a precaution to assure destination node is marked as destination node upon reset
        destinationNode.gameObject.GetComponentInChildren<Renderer>().material.color = Color.green;

        // Reset the nodesTraveled variable
        nodesTravelled = 0;
    }

}
