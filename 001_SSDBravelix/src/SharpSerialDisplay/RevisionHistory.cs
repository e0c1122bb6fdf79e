// SSD_Bravelix and Bratetec407Flash read RevisionHistory.TitleBar and .Title from this class.
global using RevisionHistory = SharpSerialDisplay.RevisionHistory;
using System;

namespace SharpSerialDisplay
{
    public class RevisionHistory
    {
        /// <summary>
        /// Both methods read these public fields on each call, so changing a field at run time
        /// changes every later version string.
        /// </summary>
        public static string RevisionHeader = "SharpSerialDisplay";
        public static string MajorStep = "2";
        public static string MinorStep = "054";
        public static string RevisionDate = "12/03/2026";

        /// <summary>Version line for UI/export.</summary>
        public static string GetRevision()
        {
            return RevisionHeader + " Ver. " + MajorStep + "." + MinorStep + " (" + RevisionDate + ")";
        }

        /// <summary>Short version string for boot dialogs (e.g. "2.054").</summary>
        public static string GetVersion()
        {
            return MajorStep + "." + MinorStep;
        }

        /// <summary>Window title of the hosted tools, the same version line.</summary>
        public static string TitleBar
        {
            get { return GetRevision(); }
        }

        /// <summary>Caption of the hosted tools' message boxes.</summary>
        public static string Title
        {
            get { return RevisionHeader; }
        }

    }
}
