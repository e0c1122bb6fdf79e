using System;
using System.Net;
using System.Windows.Forms;
using System.IO;
using System.Xml.XPath;

namespace CALLANOR
{
    public class RevisionHistory
    {
        public static string RevisionHeader = "megeciser";
        public static string MajorStep = "1";
        public static string MinorStep = "049";
        public static string RevisionDate = "03/31/2022";
        // The environment variable CALLANOR_UPDATE_URL, when set, points the check at another page.
        public static string RevisionWebSiteUrl = Environment.GetEnvironmentVariable("CALLANOR_UPDATE_URL") ?? String.Format("http://updates.example/InstallerDownload/mececiser.txt");
 
        public static string GetCurrentVersion()
        {
            // With the current fields this gives "1.049".
            return MajorStep + "." + MinorStep;
        }

        public static string GetLatestVersion()
        {
            // The page body is returned without surrounding white space, or "" on any failure.
            string tmpStr = string.Empty;
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(RevisionWebSiteUrl);
                request.AutomaticDecompression = DecompressionMethods.GZip;
                using (var response = (HttpWebResponse)request.GetResponse())
                using (var stream = response.GetResponseStream())
                using (var reader = new StreamReader(stream))
                {
                    tmpStr = reader.ReadToEnd();
                }
            }
            catch (System.Exception)
            {
                return "";
            }
            return tmpStr.Trim();
        }

        public static Boolean CheckForUpdates(string currentVersion, string lastestVersion)
        { 
            // Numeric comparison, major then minor (10.000 is after 9.999): true when currentVersion
            // is at or after lastestVersion, or when lastestVersion is no version, such as "".
            Version current, lastest;
            if (!Version.TryParse(lastestVersion, out lastest) || !Version.TryParse(currentVersion, out current)) return true;
            return current >= lastest;
        }
    }
}
