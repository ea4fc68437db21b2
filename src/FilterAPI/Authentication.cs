/*
 * Reads Settings.txt from the working directory into ConfigValues at construction. Each line is
 * split at its first = and both sides are trimmed, lines starting with # or without a key are
 * skipped, and a repeated key keeps its last value.
 */
using System.Collections.Generic;
using System.IO;

namespace FilterAPI
{
    public class Authentication
    {
        public Dictionary<string, string> ConfigValues = new Dictionary<string, string>();

        public Authentication()
        {
            foreach (string Line in File.ReadAllLines("Settings.txt"))
            {
                int Split = Line.IndexOf('=');
                // IndexOf gives -1 when there is no = and 0 for a line like "=x", so both cases
                // fail this test.
                if (Split > 0 && !Line.StartsWith("#"))
                {
                    ConfigValues[Line.Substring(0, Split).Trim()] = Line.Substring(Split + 1).Trim();
                }
            }
        }
    }
}
