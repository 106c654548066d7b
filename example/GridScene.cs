using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part for the scene: builds the grid, the camera and the UI, fills the
/// Pathfinder's inspector fields, sends Start and Update, and shows the nodes' colours
/// </summary>
public class GridScene : IDisposable
{
    public const int GridSize = 8;

    public readonly PathNode[,] nodes = new PathNode[GridSize, GridSize]; // Indexed by column, then row
    public readonly Pathfinder pathfinder;
    public readonly Button makeBlockerButton;
    public readonly Button clearBlockerButton;
    public readonly Button setStartButton;
    public readonly Button setDestinationButton;
    public readonly Text blockerNumberText;

    private readonly List<GameObject> rootObjects = new List<GameObject>();
    private readonly Dictionary<Button, Action> buttonActions = new Dictionary<Button, Action>();

    // Display character of each indicator colour
    private static readonly Dictionary<Color, char> colorCharacters = new Dictionary<Color, char>
    {
        { Color.white, '.' }, { Color.black, 'K' }, { Color.magenta, 'M' }, { Color.green, 'G' },
        { Color.blue, 'B' }, { Color.red, 'R' }, { Color.yellow, 'Y' }
    };

    public GridScene()
    {
        // Node (column c, row r) sits at world (c, r, 0), its indicator just in front of it
        for(int row = 0; row < GridSize; row++)
        {
            for(int column = 0; column < GridSize; column++)
            {
                GameObject node = CreateObject("PathNode", new Vector3(column, row, 0f));
                node.tag = "PathNode";
                node.AddComponent<BoxCollider>().size = new Vector3(0.9f, 0.9f, 0.9f);
                nodes[column, row] = node.AddComponent<PathNode>();

                GameObject indicator = new GameObject("Indicator");
                indicator.tag = "PathNode";
                indicator.transform.position = new Vector3(column, row, -0.5f);
                indicator.transform.parent = node.transform;
                indicator.AddComponent<Renderer>().material.color = Color.white;
                indicator.AddComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 0.1f);
            }
        }

        GameObject mainCamera = CreateObject("Main Camera", new Vector3(0f, 0f, -10f));
        mainCamera.AddComponent<Camera>();

        makeBlockerButton = CreateObject("Make Blocker", new Vector3()).AddComponent<Button>();
        clearBlockerButton = CreateObject("Clear Blocker", new Vector3()).AddComponent<Button>();
        setStartButton = CreateObject("Set Start", new Vector3()).AddComponent<Button>();
        setDestinationButton = CreateObject("Set Destination", new Vector3()).AddComponent<Button>();
        blockerNumberText = CreateObject("Blocker Number", new Vector3()).AddComponent<Text>();
        blockerNumberText.text = "Active Blockers: 0/10";

        pathfinder = CreateObject("Pathfinder", new Vector3()).AddComponent<Pathfinder>();
        // The buttons' onClick, as wired in the inspector
        buttonActions[makeBlockerButton] = pathfinder.SetMakeBlocker;
        buttonActions[clearBlockerButton] = pathfinder.SetClearBlocker;
        buttonActions[setStartButton] = pathfinder.SetStart;
        buttonActions[setDestinationButton] = pathfinder.SetDestination;

        // Fills the serialized fields as the inspector would
        SetField("startNode", nodes[0, 0]);
        SetField("destinationNode", nodes[GridSize - 1, GridSize - 1]);
        SetField("mainCamera", mainCamera);
        SetField("MakeBlockerButton", makeBlockerButton.gameObject);
        SetField("ClearBlockerButton", clearBlockerButton.gameObject);
        SetField("SetStartButton", setStartButton.gameObject);
        SetField("SetDestinationButton", setDestinationButton.gameObject);
        SetField("BlockerNumberText", blockerNumberText.gameObject);

        // Before the first frame every node starts, then the Pathfinder
        foreach(PathNode node in nodes)
        {
            node.gameObject.SendMessage("Start");
        }
        pathfinder.gameObject.SendMessage("Start");
    }

    // A press of a button that is not interactable is ignored
    public void Press(Button button)
    {
        if(button.interactable)
        {
            buttonActions[button]();
        }
        Frame();
    }

    // The next-step button
    public void Step()
    {
        pathfinder.Pathfind();
        Frame();
    }

    // The reset button
    public void Reset()
    {
        pathfinder.ResetPathfinder();
        Frame();
    }

    // A left click at a screen point: Fire1 is held at 1 for one frame
    public void Click(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0f);
        Input.SetAxis("Fire1", 1f);
        Frame();
        Input.SetAxis("Fire1", 0f);
    }

    // The Escape key, down for one frame
    public void Escape()
    {
        Input.SetKeyDown(KeyCode.Escape, true);
        Frame();
        Input.SetKeyDown(KeyCode.Escape, false);
    }

    public void Frame()
    {
        pathfinder.gameObject.SendMessage("Update");
        foreach(PathNode node in nodes)
        {
            node.gameObject.SendMessage("Update");
        }
    }

    public char NodeCharacter(int column, int row)
    {
        Color color = nodes[column, row].GetComponentInChildren<Renderer>().material.color;
        return colorCharacters.TryGetValue(color, out char character) ? character : '?';
    }

    // The grid, top row first, then the Text and any button that is not interactable
    public string Show()
    {
        StringBuilder display = new StringBuilder();
        for(int row = GridSize - 1; row >= 0; row--)
        {
            for(int column = 0; column < GridSize; column++)
            {
                display.Append(NodeCharacter(column, row));
            }
            display.AppendLine();
        }
        display.Append(blockerNumberText.text);
        foreach(Button button in buttonActions.Keys)
        {
            if(!button.interactable)
            {
                display.Append("  [" + button.gameObject.name + " not interactable]");
            }
        }
        return display.ToString();
    }

    // Takes the scene out of the physics scene
    public void Dispose()
    {
        foreach(GameObject rootObject in rootObjects)
        {
            UnityEngine.Object.Destroy(rootObject);
        }
    }

    private GameObject CreateObject(string name, Vector3 position)
    {
        GameObject created = new GameObject(name);
        created.transform.position = position;
        rootObjects.Add(created);
        return created;
    }

    private void SetField(string fieldName, object value)
    {
        typeof(Pathfinder).GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(pathfinder, value);
    }
}
