/*
 * Casts a colour byte straight to ConsoleColor, so 14 gives Yellow.
 */
using System;

namespace FilterAPI
{
    public static class ConsoleColorConverter
    {
        public static ConsoleColor IDToConsoleColor(byte ID)
        {
            return (ConsoleColor)ID;
        }
    }
}
