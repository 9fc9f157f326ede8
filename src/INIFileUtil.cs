/*
 * Keeps key=value settings under [section] headers in config.ini in the program's base directory.
 * Every call rereads the whole file, so nothing is cached between calls. Reader and writer both go
 * through find, which locates the key inside its section and also reports where that section ends.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace csharp_snmp
{
    /// <summary>
    /// Reads and writes config.ini beside the program: [section] lines, then key=value lines.
    /// </summary>
    public class INIFileUtil
    {
        private static string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.ini");

        public static void IniWriteConfValue(string section, string key, string value)
        {
            List<string> lines = readLines();
            int end;
            int i = find(lines, section, key, out end);
            if (i >= 0)
            {
                // The existing line is overwritten where it stands, so the order of keys in the
                // file is kept.
                lines[i] = key + "=" + value;
            }
            else if (end >= 0)
            {
                // end points just past the section's last non-empty line, so blank lines that
                // follow the section stay between the new key and the next header.
                lines.Insert(end, key + "=" + value);
            }
            else
            {
                lines.Add("[" + section + "]");
                lines.Add(key + "=" + value);
            }
            // The whole file is rewritten, and a missing file is created here.
            File.WriteAllLines(path, lines);
        }

        public static string IniReadConfValue(string section, string key)
        {
            List<string> lines = readLines();
            int end;
            int i = find(lines, section, key, out end);
            // Everything after the first '=' is the value, so "a=b=c" reads as "b=c". A missing
            // file, section or key gives an empty string.
            return i < 0 ? "" : lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
        }

        private static List<string> readLines()
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
        }

        /// <summary>
        /// Returns the index of the key's line in the section, or -1; end is the index just past
        /// the section's last non-empty line, or -1 when there is no such section.
        /// </summary>
        private static int find(List<string> lines, string section, string key, out int end)
        {
            end = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                {
                    // A header repeated later switches inSection on again, so keys under a second
                    // copy of the section are still searched.
                    inSection = line == "[" + section + "]";
                    if (inSection)
                    {
                        end = i + 1;
                    }
                }
                else if (inSection && line.Length > 0)
                {
                    end = i + 1;
                    int eq = line.IndexOf('=');
                    // eq > 0 skips lines without '=' or starting with it. Key matching trims
                    // spaces but is case-sensitive.
                    if (eq > 0 && line.Substring(0, eq).Trim() == key)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }
}
