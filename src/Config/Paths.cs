/*
 * Supplies the application's base directory and a per-user settings folder under Application Data
 * whose path ends in a backslash.
 */
using System;

namespace Player.Config
{
    public static class Paths
    {
        public static string ApplicationPath { get { return AppDomain.CurrentDomain.BaseDirectory; } }
        public static string UserFolder { get { return System.Environment.GetFolderPath(
                 System.Environment.SpecialFolder.ApplicationData) +
                "\\MetalPlayer\\User\\"; } }
    }
}
