using System;
using UnityEngine;

// Starts a level as the engine would, then takes one command a line on standard input (see README.md).
if(args.Length < 2) {
	Console.WriteLine("usage: dotnet run --project example -- LEVEL TRUCK [SCENE]");
	return;
}
Scene scene = new Scene(int.Parse(args[0]), int.Parse(args[1]), args.Length > 2 ? args[2] : null);
Console.WriteLine(scene.State());
string line;
while((line = Console.ReadLine()) != null) {
	if(line.Trim() == "") continue;
	Console.WriteLine("> " + line);
	Console.WriteLine(scene.Run(line));
	if(Application.requestedLevel != null) return;
}
Scene.Call("OnApplicationQuit");
