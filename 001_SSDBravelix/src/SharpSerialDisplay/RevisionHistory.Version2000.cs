/*
 * Keeps the program name and version parts as static strings and joins them into text: either a
 * full revision line with name and date, or the bare version number.
 */
using System.Windows.Forms;

namespace SharpSerialDisplay
{
    public class RevisionHistory
    {
        public static string RevisionHeader = "SharpSerialDisplay";
        public static string MajorStep = "2";
        public static string MinorStep = "000";
        public static string RevisionDate = "2/24/2025";

        public static string GetRevision()
        {
            return RevisionHeader + " Ver. " + MajorStep + "." + MinorStep + " (" + RevisionDate + ")";
        }

        public static string GetVersion()
        {
            // With MajorStep "2" and MinorStep "000" this returns "2.000"; the parts are joined as
            // strings and never parsed as numbers.
            return MajorStep + "." + MinorStep;
        }
    }
}
