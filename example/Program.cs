// Starts the game: builds its scenes through the engine stand-in, runs about 30 frames a second and
// takes one typed command a line once the main scene is up (see README). On quit or at the end of
// input it saves PlayerPrefs, as Unity does on quit.
using System.Collections;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

var game = new Game(System.Console.Out);
var lines = new BlockingCollection<string>();
new Thread(() =>
{
    for (string line; (line = System.Console.ReadLine()) != null;) lines.Add(line);
    lines.CompleteAdding();
}) { IsBackground = true }.Start();

IEnumerator command = null;
while (!Host.QuitRequested)
{
    if (command == null && game.Ready)
    {
        if (lines.TryTake(out var line)) command = game.Command(line).GetEnumerator();
        else if (lines.IsCompleted) break;
    }
    if (command != null && !game.Next(command))
    {
        command = null;
        continue;
    }
    game.Frame();
    Thread.Sleep(33);
}
PlayerPrefs.Save();
