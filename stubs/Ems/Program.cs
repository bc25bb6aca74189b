// Starts the entitlement server stand-in: Ems ADDRESS PORT [DATA_FILE], by default the
// ems-data.json beside it. It serves until it is stopped.
using System;
using System.IO;
using System.Threading;
using Ems;

string dataFile = args.Length > 2 ? args[2] : Path.Combine(AppContext.BaseDirectory, "ems-data.json");
using var server = new EmsServer(args[0], int.Parse(args[1]), dataFile);
Console.WriteLine($"EMS stand-in on http://{args[0]}:{args[1]}/ with {dataFile}");
Thread.Sleep(Timeout.Infinite);
