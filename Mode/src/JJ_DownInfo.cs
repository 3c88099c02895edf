/*
 * Holds one download's state as settable properties: names, folder and path, type, progress,
 * status flags, 1080P options, timing and Pinfo.
 */
using System;

namespace Mode
{
    public class JJ_DownInfo
    {
        public string ControlName { get; set; }

        public string Name { get; set; }

        public string FolderPath { get; set; }

        public downType Type { get; set; }

        public double Progress { get; set; }

        public string SubText { get; set; }

        /// <summary>
        /// isComplete, isError and isPause are separate flags, and nothing here stops more than one
        /// being true at once.
        /// </summary>
        public bool isComplete { get; set; }

        public bool isError { get; set; }

        public bool isPause { get; set; }

        public string Path { get; set; }

        public bool is1080P { get; set; }

        public bool have1080P { get; set; }

        public int UseTime { get; set; }

        public DateTime StartTime { get; set; }

        public DateTime CompleteTime { get; set; }

        public BilibiliPInfo Pinfo { get; set; }
    }
}
