using System;
using System.Collections;
using System.Net.NetworkInformation;
using System.Text;

namespace CALLANOR.Utils
{
    public static class Global
    {
        /// <summary>Settings file name, in Documents\megpi settings (and optionally packaged in StartupPath\Receipe).</summary>
        public const string DefaultSettingFile = "mgasonic.xml";
        /// <summary>Size of SerialComObject.ReceiveRawData: the longest line or block a link keeps.</summary>
        public const int MAX_BUFFER_SIZE = 1024;

        public static bool IsWIndows()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT;
        }

        /// <summary>The first len bytes as hex pairs, 16 to a line: "05 0A FF".</summary>
        public static string RawDataInHexToString(byte[] data, int len)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < Math.Min(len, data.Length); i++)
                sb.Append(data[i].ToString("X2")).Append(i % 16 == 15 ? Environment.NewLine : " ");
            return sb.ToString().TrimEnd();
        }

        /// <summary>
        /// NetworkInterface.Description of every adapter, in the system's order: the views match
        /// the chosen text against Description and store the chosen index.
        /// </summary>
        public static ArrayList GetNICNames()
        {
            ArrayList names = new ArrayList();
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
                names.Add(adapter.Description);
            return names;
        }
    }
}
