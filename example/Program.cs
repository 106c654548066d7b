using System;
using System.Globalization;
using UnityEngine;

// The start: builds the scene, then takes one command a line, each followed by one frame and the display
using GridScene scene = new GridScene();
Console.WriteLine(scene.Show());

string line;
while(Application.isPlaying && (line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    string command = words.Length > 0 ? words[0] : "";
    float x = 0f;
    float y = 0f;
    if(command == "make-blocker" && words.Length == 1)
    {
        scene.Press(scene.makeBlockerButton);
    }
    else if(command == "clear-blocker" && words.Length == 1)
    {
        scene.Press(scene.clearBlockerButton);
    }
    else if(command == "set-start" && words.Length == 1)
    {
        scene.Press(scene.setStartButton);
    }
    else if(command == "set-destination" && words.Length == 1)
    {
        scene.Press(scene.setDestinationButton);
    }
    else if(command == "step" && words.Length == 1)
    {
        scene.Step();
    }
    else if(command == "reset" && words.Length == 1)
    {
        scene.Reset();
    }
    else if(command == "escape" && words.Length == 1)
    {
        scene.Escape();
    }
    else if(command == "click" && words.Length == 3
        && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
        && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
    {
        scene.Click(x, y);
    }
    else
    {
        Console.WriteLine("'" + line.Trim() + "' is not a command: make-blocker, clear-blocker, set-start, set-destination, step, reset, click X Y, escape");
        continue;
    }
    Console.WriteLine(scene.Show());
}
