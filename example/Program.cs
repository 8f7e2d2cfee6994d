using System;

// The console host: the first screen, then one command a line from standard input until the
// game quits or the input ends.
Console.Write(Play.Start());
string line;
while (!Play.Ended && (line = Console.ReadLine()) != null)
{
    Console.Write(Play.Run(line));
}
