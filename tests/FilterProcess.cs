/*
 * Starts FilterCentral as a child process in a temporary folder and collects its standard output
 * line by line for Text and WaitFor. Type feeds it console input, and Connect names peers on the
 * program's own port. Start may be called again to restart the program with fresh output; Dispose
 * kills it, drops its database and deletes the folder.
 */
using FilterAPI;
using MySqlConnector;
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace FilterCentral.Tests
{
    // FilterCentral run as a process, as the README starts it, in a folder of the test's own: the shipped settings and data
    // are copied there, with a port and a custom-currency database of its own in MariaDB, which Dispose drops.
    internal class FilterProcess : IDisposable
    {
        public readonly string Folder = Directory.CreateTempSubdirectory("FilterCentral").FullName;

        /// <summary>
        /// A GUID in N format holds only hex digits, so the name needs no quoting in the raw SQL
        /// the tests send.
        /// </summary>
        public readonly string DatabaseName = "FilterTest" + Guid.NewGuid().ToString("N");

        private readonly int Port = Peer.FreePort();

        private readonly StringBuilder Output = new StringBuilder();

        private Process Running;

        public FilterProcess()
        {
            foreach (string DataFile in Directory.GetFiles(AppContext.BaseDirectory, "*.txt"))
            {
                File.Copy(DataFile, Path.Combine(Folder, Path.GetFileName(DataFile)));
            }
            // These appended lines win over the shipped values, since Authentication keeps a key's
            // last value.
            File.AppendAllLines(Path.Combine(Folder, "Settings.txt"), new string[] { "CustomCurrencyDB=" + DatabaseName, "CentralBindPort=" + Port });
        }

        public string Text
        {
            get
            {
                lock (Output)
                {
                    return Output.ToString();
                }
            }
        }

        // Runs SQL as the shipped settings' user.
        public static void Sql(string Query)
        {
            Authentication Auth = new Authentication();
            // Authentication reads Settings.txt from the test process's working directory, not
            // from Folder.
            using (MySqlConnection Database = new MySqlConnection(string.Format("Server={0};Port={1};User ID={2};Password={3}", new object[] { Auth.ConfigValues["SQLHost"], Auth.ConfigValues["SQLPort"], Auth.ConfigValues["SQLUser"], Auth.ConfigValues["SQLPassword"] })))
            {
                Database.Open();
                new MySqlCommand(Query, Database).ExecuteNonQuery();
            }
        }

        public void Start()
        {
            Stop();
            // Output from the previous run is dropped before the new one starts, so checks see
            // only this run.
            Output.Clear();
            Running = Process.Start(new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "FilterCentral.dll")) { WorkingDirectory = Folder, RedirectStandardInput = true, RedirectStandardOutput = true });
            Running.OutputDataReceived += (Sender, Line) =>
            {
                lock (Output)
                {
                    // Line.Data is null when the stream ends, which adds an empty line.
                    Output.AppendLine(Line.Data);
                }
            };
            Running.BeginOutputReadLine();
        }

        public void WaitFor(string Expected)
        {
            // It makes up to 300 checks 100 ms apart, about 30 seconds, before the Assert reports
            // the text seen so far.
            for (int Tries = 0; Tries < 300 && !Text.Contains(Expected); Tries++)
            {
                Thread.Sleep(100);
            }
            Assert.Contains(Expected, Text);
        }

        // Names a new connection, retrying while the program is not yet listening.
        public Peer Connect(string Name)
        {
            for (int Tries = 0; ; Tries++)
            {
                try
                {
                    return Peer.Named(Port, Name);
                }
                catch (Exception) when (Tries < 100)
                {
                    Thread.Sleep(200);
                }
            }
        }

        public void Type(string Command)
        {
            Running.StandardInput.WriteLine(Command);
        }

        public void AssertWaitsForEnterThenExits()
        {
            // Still running after half a second shows the program is waiting; the empty line acts
            // as Enter, after which it must exit within 10 seconds.
            Thread.Sleep(500);
            Assert.False(Running.HasExited);
            Type("");
            Assert.True(Running.WaitForExit(10000));
        }

        private void Stop()
        {
            if (Running != null && !Running.HasExited)
            {
                Running.Kill();
                Running.WaitForExit();
            }
        }

        public void Dispose()
        {
            Stop();
            // IF EXISTS lets this run for tests that never create the database.
            Sql("DROP DATABASE IF EXISTS " + DatabaseName);
            Directory.Delete(Folder, true);
        }
    }
}
