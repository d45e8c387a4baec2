/*
 * Holds the path of config.json under the 32-bit Program Files folder, in QUANETO\VSINIF\config.
 */
using System;
using System.IO;

namespace SmartBoardCyleNo.Common
{
    class SmartBoardConstants
    {
        public static readonly string CONFIG_PATH = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86), "QUANETO", "VSINIF", "config", "config.json");
    }
}
