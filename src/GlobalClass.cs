using System.Collections.Generic;

namespace csharp_snmp
{
    public class GlobalClass
    {
        public static List<string> oids = new List<string>();

        public static List<string> models = new List<string>();

        public static List<string> ok_ip = new List<string>();

        public static List<string> a3_ip = new List<string>();

        public static int maskNum;

        /// <summary>
        /// The names a printer's sysName must equal to be recorded: the models of setModelsAndOIDs.
        /// </summary>
        public static string[] device_names = new string[] { "MC2510CDN", "MC3500CDN" };
    }
}
