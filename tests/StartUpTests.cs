/*
 * Starts FilterCentral as a process through FilterProcess and checks its start-up. The tests cover
 * tables created on the first run and found on the next, a console reload reaching a zone, and the
 * wait-for-Enter exits when the database or a currency's items are missing.
 */
using FilterAPI;
using System.IO;
using Xunit;

namespace FilterCentral.Tests
{
    // FilterCentral started as a process against MariaDB, with settings and data of each test's own.
    public class StartUpTests
    {
        [Fact]
        public void StartUpCreatesTheCurrencyTablesAndTheNextStartFindsThem()
        {
            using (FilterProcess Filter = new FilterProcess())
            {
                // The database has to exist beforehand; the program only adds tables to it.
                FilterProcess.Sql("CREATE DATABASE " + Filter.DatabaseName);
                Filter.Start();
                // Connect retries until the program listens, and the checks below rely on start-up
                // being done by then.
                Filter.Connect("FilterLogin").Dispose();
                Assert.Contains("[Central] Local Filter successfully booted up.", Filter.Text);
                Database Tables = new Database(new Authentication());
                // VotePoints and EventTokens are keyed by nUserNo, and ArenaCoins by nCharNo; only
                // ArenaCoins has an Obtained column.
                Assert.True(Tables.TableHasColumn(Filter.DatabaseName, "VotePoints", "nUserNo"));
                Assert.True(Tables.TableHasColumn(Filter.DatabaseName, "ArenaCoins", "nCharNo"));
                Assert.True(Tables.TableHasColumn(Filter.DatabaseName, "ArenaCoins", "Obtained"));
                Assert.False(Tables.TableHasColumn(Filter.DatabaseName, "VotePoints", "Obtained"));
                Assert.True(Tables.TableHasColumn(Filter.DatabaseName, "EventTokens", "nUserNo"));
                // Start kills the first run and clears its output, so the text checked below comes
                // from the second run alone.
                Filter.Start();
                Filter.Connect("FilterLogin").Dispose();
                Assert.DoesNotContain("Creating", Filter.Text);
                Assert.DoesNotContain("Adding", Filter.Text);
                // Splitting on the phrase gives one piece more than its count: three finds give
                // four pieces.
                Assert.Equal(3, Filter.Text.Split("[Central]: Table found!").Length - 1);
                Assert.Contains("[Central]: Column found!", Filter.Text);
            }
        }

        [Fact]
        public void ReloadTypedAtTheConsoleReachesEveryZone()
        {
            using (FilterProcess Filter = new FilterProcess())
            {
                FilterProcess.Sql("CREATE DATABASE " + Filter.DatabaseName);
                Filter.Start();
                using (Peer Zone = Filter.Connect("FilterZone1"))
                {
                    // The typed command reaches the zone as the bare packet 2/4, and the console
                    // then reports the count.
                    Filter.Type("reload");
                    Assert.Equal(Peer.Frame(2, 4), Zone.Receive());
                    Filter.WaitFor("Reload has been sent to the manager and 1 zones.");
                }
            }
        }

        [Fact]
        public void StartUpWithoutTheDatabaseNamesItThenWaitsAndExits()
        {
            using (FilterProcess Filter = new FilterProcess())
            {
                Filter.Start();
                // The database was never created here, so the program names it and waits for
                // Enter.
                Filter.WaitFor("Please create a database called: " + Filter.DatabaseName + " before starting the filter.");
                Filter.AssertWaitsForEnterThenExits();
            }
        }

        [Theory]
        [InlineData("CurrencyItems.txt", "60001,1", "Arena Coins")]
        [InlineData("TokenItems.txt", "", "Event Token")]
        public void StartUpWithACurrencyWithoutItemsNamesItThenWaitsAndExits(string ItemFile, string Items, string Name)
        {
            using (FilterProcess Filter = new FilterProcess())
            {
                // 60001,1 gives items to currency 1 alone, and an empty TokenItems.txt gives the
                // tokens none, which leaves the named currency without items.
                File.WriteAllText(Path.Combine(Filter.Folder, ItemFile), Items);
                FilterProcess.Sql("CREATE DATABASE " + Filter.DatabaseName);
                Filter.Start();
                Filter.WaitFor("No items could be found for currency: " + Name + ". Please fix this before starting the filter.");
                Filter.AssertWaitsForEnterThenExits();
            }
        }
    }
}
