// Starts Sprint Ball as Unity would: loads "MainMenu", then plays the typed commands, one a line.
using System;

Host.Start();
for (string line; (line = Console.ReadLine()) != null;)
    Console.Write(Host.Execute(line));
