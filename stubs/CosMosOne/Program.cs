// Stand-in for the program that the launcher downloads and starts: it only records that it was
// started, appending its own file name as one line to started.txt beside itself.
using System;
using System.IO;
using System.Reflection;

static class Program
{
    static void Main()
    {
        string self = Assembly.GetEntryAssembly().Location;
        File.AppendAllText(Path.Combine(Path.GetDirectoryName(self), "started.txt"), Path.GetFileName(self) + Environment.NewLine);
    }
}
