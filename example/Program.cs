/*
 * Reads commands from standard input one line at a time and turns each into a GridScene call that
 * runs one frame, then prints the display. An unknown line prints the command list and skips the
 * display. The loop ends at end of input or once Application.isPlaying turns false, and the using
 * declaration then disposes the scene.
 */
using System;
using System.Globalization;
using UnityEngine;

// The start: builds the scene, then takes one command a line, each followed by one frame and the display
using GridScene scene = new GridScene();
Console.WriteLine(scene.Show());

string line;
while(Application.isPlaying && (line = Console.ReadLine()) != null)
{
    // Empty entries are dropped, so extra spaces are allowed, and a blank line has no words and
    // falls to the error branch.
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Every command but click is one word
    string command = words.Length == 1 ? words[0] : "";
    if(command == "make-blocker")
    {
        scene.Press(scene.makeBlockerButton);
    }
    else if(command == "clear-blocker")
    {
        scene.Press(scene.clearBlockerButton);
    }
    else if(command == "set-start")
    {
        scene.Press(scene.setStartButton);
    }
    else if(command == "set-destination")
    {
        scene.Press(scene.setDestinationButton);
    }
    else if(command == "step")
    {
        scene.Step();
    }
    else if(command == "reset")
    {
        scene.Reset();
    }
    else if(command == "escape")
    {
        scene.Escape();
    }
    else if(words.Length == 3 && words[0] == "click"
        && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
        && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
    {
        // The invariant culture keeps the decimal point a dot, so "click 5.3 2" reads the same on
        // any machine.
        scene.Click(x, y);
    }
    else
    {
        Console.WriteLine("'" + line.Trim() + "' is not a command: make-blocker, clear-blocker, set-start, set-destination, step, reset, click X Y, escape");
        continue;
    }
    Console.WriteLine(scene.Show());
}
