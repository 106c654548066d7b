/*
 * Runs each scenario on a fresh GridScene, since xUnit builds a new instance of the class for
 * every test and calls Dispose after it. Tests act only through Press, Click, Step, Reset and
 * Escape, each ending in one frame, and read results back as colour characters, the blocker Text
 * and the Show display. With the camera at (0, 0, -10), Click(c, r) casts a ray along +z from (c,
 * r, -10), so a whole-number point meets the indicator of node (c, r) first.
 */
using System;
using UnityEngine;
using Xunit;

// The stand-in's input, physics scene and application state are static
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the real PathNode and Pathfinder through the example's scene, as the program does
/// </summary>
public class PathfinderTests : IDisposable
{
    private readonly GridScene scene = new GridScene();

    public void Dispose()
    {
        // Destroying the root objects takes their box colliders out of the static collider list;
        // without it, the next test's raycasts could also hit this scene's boxes at the same
        // positions.
        scene.Dispose();
    }

    // Start (3, 1), destination (3, 6), and blockers at (2, 3), (4, 3) and (3, 4), so (3, 3) is a dead end
    private void BuildDeadEndCorridor()
    {
        // Each Press selects a mode that the following Click applies at the node under the point;
        // the dead-end tests rely on this exact layout.
        scene.Press(scene.setStartButton);
        scene.Click(3f, 1f);
        scene.Press(scene.setDestinationButton);
        scene.Click(3f, 6f);
        foreach((int column, int row) in new[] { (2, 3), (4, 3), (3, 4) })
        {
            scene.Press(scene.makeBlockerButton);
            scene.Click(column, row);
        }
    }

    [Fact]
    public void StartFindsNeighboursByRaycast()
    {
        PathNode interior = scene.nodes[3, 3];
        // Rows grow with y, so row 4 holds the top neighbour of (3, 3) and column 2 its left one;
        // nodeCoordinates hold the column as x and the row as y.
        Assert.Same(scene.nodes[3, 4], interior.topNeighbor);
        Assert.Same(scene.nodes[3, 2], interior.bottomNeighbor);
        Assert.Same(scene.nodes[2, 3], interior.leftNeighbor);
        Assert.Same(scene.nodes[4, 3], interior.rightNeighbor);
        Assert.Equal(3f, interior.nodeCoordinates.x);
        Assert.Equal(3f, interior.nodeCoordinates.y);

        PathNode corner = scene.nodes[0, 0];
        Assert.Same(scene.nodes[0, 1], corner.topNeighbor);
        Assert.Same(scene.nodes[1, 0], corner.rightNeighbor);
        Assert.Null(corner.bottomNeighbor);
        Assert.Null(corner.leftNeighbor);
    }

    [Fact]
    public void StartPaintsStartAndDestination()
    {
        Assert.Equal('M', scene.NodeCharacter(0, 0));
        Assert.Equal('G', scene.NodeCharacter(7, 7));
        Assert.Equal('.', scene.NodeCharacter(3, 3));
    }

    [Fact]
    public void MakeBlockerByIndicatorAndByNode()
    {
        scene.Press(scene.makeBlockerButton);
        scene.Click(3f, 3f);
        scene.Press(scene.makeBlockerButton);
        // At x = 5.3 the ray misses the indicator, which spans 4.75 to 5.25, but enters the node's
        // own box, which spans 4.55 to 5.45, so the blocker is set through the node.
        scene.Click(5.3f, 2f);

        Assert.True(scene.nodes[3, 3].blocker);
        Assert.True(scene.nodes[5, 2].blocker);
        Assert.Equal('K', scene.NodeCharacter(3, 3));
        Assert.Equal('K', scene.NodeCharacter(5, 2));
        Assert.Equal("Active Blockers: 2/10", scene.blockerNumberText.text);
        // Press left this button not interactable, so this assertion needs the click to end the
        // mode.
        Assert.True(scene.makeBlockerButton.interactable);
    }

    [Fact]
    public void ClearBlockerByIndicatorAndByNode()
    {
        foreach(float column in new[] { 3f, 5f })
        {
            scene.Press(scene.makeBlockerButton);
            scene.Click(column, 3f);
        }

        scene.Press(scene.clearBlockerButton);
        scene.Click(3f, 3f);
        Assert.False(scene.nodes[3, 3].blocker);
        Assert.Equal('.', scene.NodeCharacter(3, 3));
        Assert.Equal("Active Blockers: 1/10", scene.blockerNumberText.text);

        scene.Press(scene.clearBlockerButton);
        scene.Click(5.3f, 3f);
        Assert.False(scene.nodes[5, 3].blocker);
        Assert.Equal('.', scene.NodeCharacter(5, 3));
        Assert.Equal("Active Blockers: 0/10", scene.blockerNumberText.text);
        Assert.True(scene.clearBlockerButton.interactable);
    }

    [Fact]
    public void SetStartAndDestinationByClickResetTheWalk()
    {
        // The step comes first so that the asserts below show that moving the start wipes the
        // walk's earlier colours, not just the old start.
        scene.Step();
        scene.Press(scene.setStartButton);
        scene.Click(2f, 1f);
        Assert.Equal('.', scene.NodeCharacter(0, 0));
        Assert.Equal('.', scene.NodeCharacter(0, 1));
        Assert.Equal('M', scene.NodeCharacter(2, 1));
        scene.Press(scene.setStartButton);
        scene.Click(2.3f, 2f);
        Assert.Equal('.', scene.NodeCharacter(2, 1));
        Assert.Equal('M', scene.NodeCharacter(2, 2));
        Assert.True(scene.setStartButton.interactable);

        scene.Press(scene.setDestinationButton);
        scene.Click(5f, 6f);
        Assert.Equal('.', scene.NodeCharacter(7, 7));
        Assert.Equal('G', scene.NodeCharacter(5, 6));
        scene.Press(scene.setDestinationButton);
        scene.Click(2.3f, 5f);
        Assert.Equal('.', scene.NodeCharacter(5, 6));
        Assert.Equal('G', scene.NodeCharacter(2, 5));
        Assert.True(scene.setDestinationButton.interactable);

        // The walk goes on from the new start toward the new destination
        scene.Step();
        // The node the walk leaves turns blue, and the magenta position moves one row up toward
        // (2, 5).
        Assert.Equal('B', scene.NodeCharacter(2, 2));
        Assert.Equal('M', scene.NodeCharacter(2, 3));
    }

    [Fact]
    public void StepsReachTheDestination()
    {
        // Start (0, 0) and destination (7, 7) are 7 + 7 = 14 moves apart, so with no blockers the
        // walk arrives in exactly 14 steps.
        for(int step = 0; step < 14; step++)
        {
            scene.Step();
        }

        Assert.Equal('Y', scene.NodeCharacter(7, 7));
        Assert.Equal('B', scene.NodeCharacter(0, 0));
        int behind = 0;
        for(int column = 0; column < GridScene.GridSize; column++)
        {
            for(int row = 0; row < GridScene.GridSize; row++)
            {
                behind += scene.NodeCharacter(column, row) == 'B' ? 1 : 0;
            }
        }
        // Fifteen nodes lie on the path; the destination shows Y, so the other 14, start included,
        // show B.
        Assert.Equal(14, behind);
        string arrived = scene.Show();
        scene.Step();
        Assert.Equal(arrived, scene.Show());
    }

    [Fact]
    public void ResetClearsTheWalkAndDeadEnds()
    {
        BuildDeadEndCorridor();
        // Four steps run the walk into (3, 3), mark it a dead end and step back, as the corridor
        // test below traces.
        for(int step = 0; step < 4; step++)
        {
            scene.Step();
        }
        Assert.True(scene.nodes[3, 3].deadEnd);

        // Reset must clear every deadEnd flag and the trail colours while keeping start and
        // destination where the clicks put them.
        scene.Reset();

        foreach(PathNode node in scene.nodes)
        {
            Assert.False(node.deadEnd);
        }
        Assert.Equal('M', scene.NodeCharacter(3, 1));
        Assert.Equal('.', scene.NodeCharacter(3, 2));
        Assert.Equal('.', scene.NodeCharacter(3, 3));
        Assert.Equal('.', scene.NodeCharacter(2, 2));
        Assert.Equal('G', scene.NodeCharacter(3, 6));
        scene.Step();
        Assert.Equal('M', scene.NodeCharacter(3, 2));
    }

    [Fact]
    public void EscapeQuitsTheApplication()
    {
        scene.Frame();
        Assert.True(Application.isPlaying);
        // Application.isPlaying can only turn false through Application.Quit, so the one frame
        // with Escape down has to reach it.
        scene.Escape();
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void EachModeButtonDisablesItselfAlone()
    {
        UnityEngine.UI.Button[] buttons = { scene.makeBlockerButton, scene.clearBlockerButton, scene.setStartButton, scene.setDestinationButton };
        // Each button pressed after each other one, so every line that enables a button is seen at work
        foreach(UnityEngine.UI.Button pressed in buttons)
        {
            foreach(UnityEngine.UI.Button before in buttons)
            {
                if(before == pressed)
                {
                    continue;
                }
                // Twelve ordered pairs of distinct buttons; pressing before first leaves it
                // disabled, so each press of another button has to enable it again.
                scene.Press(before);
                scene.Press(pressed);
                foreach(UnityEngine.UI.Button button in buttons)
                {
                    Assert.Equal(button != pressed, button.interactable);
                }
            }
        }
    }

    [Fact]
    public void BlockerLimitAndClearingWithNoBlockers()
    {
        // With no blockers a clear-blocker click leaves even the start node as it is
        scene.Press(scene.clearBlockerButton);
        // The ray at (0, 0) hits the start's indicator; clearing a node that is no blocker must
        // change neither its colour nor the count.
        scene.Click(0f, 0f);
        Assert.Equal('M', scene.NodeCharacter(0, 0));
        Assert.Equal("Active Blockers: 0/10", scene.blockerNumberText.text);
        Assert.True(scene.clearBlockerButton.interactable);

        for(int column = 0; column < 10; column++)
        {
            scene.Press(scene.makeBlockerButton);
            // column % 5 and 2 + column / 5 spread the ten blockers over columns 0 to 4 of rows 2
            // and 3 (7 gives (2, 3)), away from start and destination.
            scene.Click(column % 5, 2 + column / 5);
        }
        Assert.Equal("Active Blockers: 10/10", scene.blockerNumberText.text);

        // An eleventh blocker is refused: (5, 5) stays unblocked and white, the count stays 10/10,
        // and the mode still ends.
        scene.Press(scene.makeBlockerButton);
        scene.Click(5f, 5f);
        Assert.False(scene.nodes[5, 5].blocker);
        Assert.Equal('.', scene.NodeCharacter(5, 5));
        Assert.Equal("Active Blockers: 10/10", scene.blockerNumberText.text);
        Assert.True(scene.makeBlockerButton.interactable);
    }

    [Fact]
    public void ClickWithNoModeOrOnEmptySpaceChangesNothing()
    {
        string before = scene.Show();
        scene.Click(3f, 3f);
        Assert.Equal(before, scene.Show());

        scene.Press(scene.makeBlockerButton);
        string selected = scene.Show();
        // (3.5, 3.5) falls in the gap between node boxes 2.55 to 3.45 and 3.55 to 4.45 on both
        // axes, and x = -3 is left of every box; neither click hits, and the button staying
        // disabled shows a miss keeps the mode.
        scene.Click(3.5f, 3.5f);
        scene.Click(-3f, 3f);
        Assert.Equal(selected, scene.Show());
        Assert.False(scene.nodes[3, 3].blocker);
    }

    [Fact]
    public void WalkFromAStartHemmedInByBlockers()
    {
        // The corner start has both its neighbours blocked: the walk does not move onto either
        foreach((int column, int row) in new[] { (0, 1), (1, 0), (3, 4), (2, 3), (4, 3) })
        {
            scene.Press(scene.makeBlockerButton);
            scene.Click(column, row);
        }
        scene.Step();
        Assert.Equal('M', scene.NodeCharacter(0, 0));
        Assert.Equal('K', scene.NodeCharacter(0, 1));
        Assert.Equal('K', scene.NodeCharacter(1, 0));

        // A start with three blocked neighbours is left through the fourth
        scene.Press(scene.setStartButton);
        scene.Click(3f, 3f);
        // The blockers close (3, 3) on top, left and right, so the only way out is down to (3, 2).
        scene.Step();
        Assert.Equal('B', scene.NodeCharacter(3, 3));
        Assert.Equal('M', scene.NodeCharacter(3, 2));
    }

    [Fact]
    public void WalkGoesRoundBlockersAndStepsBackFromADeadEnd()
    {
        BuildDeadEndCorridor();
        scene.Step();
        scene.Step();
        Assert.Equal('M', scene.NodeCharacter(3, 3));

        // (3, 3) has three blocked neighbours: it is marked and the walk steps back from it
        scene.Step();
        Assert.True(scene.nodes[3, 3].deadEnd);
        Assert.Equal('R', scene.NodeCharacter(3, 3));
        scene.Step();
        Assert.Equal('M', scene.NodeCharacter(2, 2));

        // At most ten more steps; each must leave the three blockers black, and the loop stops
        // once the destination turns Y.
        for(int step = 0; step < 10 && scene.NodeCharacter(3, 6) != 'Y'; step++)
        {
            scene.Step();
            Assert.Equal('K', scene.NodeCharacter(2, 3));
            Assert.Equal('K', scene.NodeCharacter(4, 3));
            Assert.Equal('K', scene.NodeCharacter(3, 4));
        }
        Assert.Equal('Y', scene.NodeCharacter(3, 6));
    }
}
