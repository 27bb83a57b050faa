// the start: Host builds the scene, stdin gives the commands (README.md)
using System;
using UnityEngine;

var h = new Host();
h.Load(Array.Find(args, a => !a.StartsWith("--")) ?? "Game", Array.IndexOf(args, "--android") >= 0);
PlayerLoop.Frame();
for (string l; !h.Ended && (l = Console.ReadLine()) != null;) {
    string r = h.Do(l);
    if (r != "") Console.WriteLine(r);
}
// Unity writes the settings when the app quits
PlayerPrefs.Save();
