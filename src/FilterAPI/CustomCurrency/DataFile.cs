/*
 * Reads a comma-separated data file, dropping blank lines and lines starting with #, and yields
 * each remaining line as its trimmed fields; a field cannot itself hold a comma.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace FilterAPI.CustomCurrency
{
    internal static class DataFile
    {
        public static IEnumerable<string[]> Read(string FileName)
        {
            return File.ReadAllLines(FileName)
                .Where(Line => Line.Trim() != "" && !Line.StartsWith("#"))
                .Select(Line => Line.Split(',').Select(Field => Field.Trim()).ToArray());
        }
    }
}
