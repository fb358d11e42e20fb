// Starts Poly4u: builds the scene and plays it from commands typed one a line (see README).
using System;
using System.IO;
using UnityEngine;

string prefs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "Poly4u", "prefs.txt");
Directory.CreateDirectory(Path.GetDirectoryName(prefs));
Host.Reset(prefs);
Scene.Build(Scene.PlayStoreConfig());
Host.Run(1f);
string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
{
    Scene.Command(line);
}
// Closing the game saves its prefs, as Unity does.
if (!Host.quit)
{
    Application.Quit();
}
