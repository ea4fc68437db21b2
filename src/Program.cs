/*
 * Boots the central hub that passes packets between the login, manager and zone connections. Main
 * reads configuration and verifies the custom-currency database. It makes sure each currency and
 * token has its table, plus an Obtained column for currencies with HasMaximum, and at least one
 * item, and it exits if a check fails. Only then does it load the packet handlers, open the
 * listener and enter the console loop. The static fields are the state that all packet handlers
 * share: the handler table and the connections that have named themselves.
 */
using FilterAPI;
using FilterAPI.CustomCurrency;
using FilterAPI.Networking;
using FilterCentral.LocalHandlers;
using FilterCentral.LocalNetworking;
using FilterCentral.Properties;
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
namespace FilterCentral
{
    internal class Program
    {
        /// <summary>
        /// Configuration source; ConfigValues supplies the server name, the database name and the
        /// bind settings read during startup.
        /// </summary>
        public static Authentication Auth;

        public static Database SQL;

        /// <summary>
        /// Zone connections keyed by the ID cut from their 2/1 name; written by packet handlers and
        /// read by handlers and the console loop.
        /// </summary>
        public static ConcurrentDictionary<string, LocalClient> ZoneClients = new ConcurrentDictionary<string, LocalClient>();

        public static LocalHandlerLoader LocalHandlers;

        public static LocalClient LoginClient;

        /// <summary>
        /// Null until a connection sends the name FilterManager; the header 3 and 4 handlers send
        /// through it without a null check.
        /// </summary>
        public static LocalClient ManagerClient;

        private static void Main(string[] Args)
        {
            Auth = new Authentication();
            // Console title built from the ServerName setting and the BuildDate resource.
            Console.Title = string.Format("{0} Filter [{1}] :: Pelmerel.NET :: 2017/2018", Auth.ConfigValues["ServerName"], Resources.BuildDate);
            WriteLine(ConsoleColor.Green, "[Central] {0} Filter successfully booted up.", new object[]
            {
                Auth.ConfigValues["ServerName"]
            });
            // Clears the green boot color so console input echoed later is not tinted.
            Console.ResetColor();
            SQL = new Database(Auth);
            CurrencyLoader Loader = new CurrencyLoader(Auth);
            TokenLoader TokenLoader = new TokenLoader(Auth);
            // A missing database is fatal: the message waits for Enter so it can be read, then the
            // process exits with code 0.
            if (!SQL.DatabaseExists(Auth.ConfigValues["CustomCurrencyDB"]))
            {
                WriteLine(ConsoleColor.Red, "[Central]: Database not found for custom currency. Please create a database called: {0} before starting the filter.", new object[]
                {
                    Auth.ConfigValues["CustomCurrencyDB"]
                });
                Console.ReadLine();
                Environment.Exit(0);
            }
            foreach (Currency Currency in Loader.Currencies)
            {
                WriteLine(ConsoleColor.Magenta, "[Central]: Checking if table exists in {0}: {1}.", new object[]
                {
                    Auth.ConfigValues["CustomCurrencyDB"],
                    Currency.TableName
                });
                if (SQL.TableExists(Auth.ConfigValues["CustomCurrencyDB"], Currency.TableName))
                {
                    WriteLine(ConsoleColor.Green, "[Central]: Table found!", new object[0]);
                }
                else
                {
                    WriteLine(ConsoleColor.Red, "[Central]: Could not find table. Creating...", new object[0]);
                    // Currencies with IsCharacter key their table by nCharNo, all others by
                    // nUserNo.
                    if (!Currency.IsCharacter)
                    {
                        SQL.CreateCCTable(Currency.TableName, "nUserNo");
                    }
                    else
                    {
                        SQL.CreateCCTable(Currency.TableName, "nCharNo");
                    }
                    WriteLine(ConsoleColor.Green, "[Central]: Created table for {0}.", new object[]
                    {
                        Currency.CurrencyName
                    });
                }
                // Only currencies with HasMaximum need the Obtained column, which is added to an
                // existing table when it is missing.
                if (Currency.HasMaximum)
                {
                    WriteLine(ConsoleColor.Magenta, "[Central]: Checking if obtained column exists in {0}: {1}.", new object[]
                    {
                        Auth.ConfigValues["CustomCurrencyDB"],
                        Currency.TableName
                    });
                    if (SQL.TableHasColumn(Auth.ConfigValues["CustomCurrencyDB"], Currency.TableName, "Obtained"))
                    {
                        WriteLine(ConsoleColor.Green, "[Central]: Column found!", new object[0]);
                    }
                    else
                    {
                        WriteLine(ConsoleColor.Red, "[Central]: Could not find column. Adding...", new object[0]);
                        SQL.AddObtainedToTable(Currency.TableName);
                        WriteLine(ConsoleColor.Green, "[Central]: Added obtained column for {0}.", new object[]
                        {
                            Currency.CurrencyName
                        });
                    }
                }
                // Each currency needs at least one CurrencyItemIDs entry with its CurrencyID. If
                // there is none, FirstOrDefault yields null and startup stops, while tables
                // created earlier in this pass stay in place.
                if (Loader.CurrencyItemIDs.Where(CurrencyID => CurrencyID.CurrencyID == Currency.CurrencyID).FirstOrDefault() == null)
                {
                    WriteLine(ConsoleColor.Red, "[Central]: No items could be found for currency: {0}. Please fix this before starting the filter.", new object[]
                    {
                        Currency.CurrencyName
                    });
                    Console.ReadLine();
                    Environment.Exit(0);
                }
            }
            // Tokens get the same table and item checks as currencies, but no Obtained column.
            foreach (Token Token in TokenLoader.TokenInfo)
            {
                WriteLine(ConsoleColor.Magenta, "[Central]: Checking if table exists in {0}: {1}.", new object[]
                {
                    Auth.ConfigValues["CustomCurrencyDB"],
                    Token.TableName
                });
                if (SQL.TableExists(Auth.ConfigValues["CustomCurrencyDB"], Token.TableName))
                {
                    WriteLine(ConsoleColor.Green, "[Central]: Table found!", new object[0]);
                }
                else
                {
                    WriteLine(ConsoleColor.Red, "[Central]: Could not find table. Creating...", new object[0]);
                    if (!Token.IsCharacter)
                    {
                        SQL.CreateCCTable(Token.TableName, "nUserNo");
                    }
                    else
                    {
                        SQL.CreateCCTable(Token.TableName, "nCharNo");
                    }
                    WriteLine(ConsoleColor.Green, "[Central]: Created table for {0}.", new object[]
                    {
                        Token.TableName
                    });
                }
                if (TokenLoader.TokenItemIDs.Where(TokenID => TokenID.TokenID == Token.TokenID).FirstOrDefault() == null)
                {
                    WriteLine(ConsoleColor.Red, "[Central]: No items could be found for currency: {0}. Please fix this before starting the filter.", new object[]
                    {
                        Token.TokenName
                    });
                    Console.ReadLine();
                    Environment.Exit(0);
                }
            }
            // Handlers are loaded before the listener exists, so the first packet on any
            // connection already finds a table.
            LocalHandlers = new LocalHandlerLoader();
            new LocalListener();
            // Never returns, so the main thread stays here for the rest of the process's life.
            ReadCommand();
        }

        private static void ReadCommand()
        {
            string CommandText;
            // Console.ReadLine returns null once standard input ends, which leaves the loop.
            while ((CommandText = Console.ReadLine()) != null)
            {
                string[] CommandArgs = CommandText.Split(new char[]
                {
                    ' '
                });
                // Only the first space-separated word is compared, without regard to case; an
                // empty line yields "" and, like any unknown word, does nothing.
                string Command = CommandArgs[0].ToLower();
                if (Command == "reload")
                {
                    // A single 2/4 packet is built and sent to each registered zone in turn; with
                    // no zones, the count printed is 0.
                    using (Packet Packet = new Packet(2, 4))
                    {
                        foreach (LocalClient Client in ZoneClients.Values)
                        {
                            Client.SendPacket(Packet);
                        }
                    }
                    WriteLine(ConsoleColor.Green, "Reload has been sent to the manager and {0} zones.", new object[]
                    {
                        ZoneClients.Count
                    });
                }
            }
            // the console has closed: the hub goes on serving its connections
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Formats and prints one line in the given color. The color stays set afterwards and
        /// carries over to later console output until something changes it. Text always goes
        /// through string.Format, so a literal brace in it must be doubled even when no Args are
        /// passed.
        /// </summary>
        public static void WriteLine(ConsoleColor Color, string Text, params object[] Args)
        {
            string Output = string.Format(Text, Args);
            Console.ForegroundColor = Color;
            Console.WriteLine(Output);
        }
    }
}
