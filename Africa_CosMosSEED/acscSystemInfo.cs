/*
 * Describes the running machine: the OS version string, a bitness label ("64비트" or "32비트") and the
 * machine name, with the label also returned alone through bit.
 */
using System;

namespace Africa_CosMosSEED
{
    public class acscSystemInfo
    {
        public void GetSystemInfo(out string info, out string bit)
        {
            bit = Environment.Is64BitOperatingSystem ? "64비트" : "32비트";
            info = Environment.OSVersion.VersionString + " (" + bit + ", " + Environment.MachineName + ")";
        }
    }
}
