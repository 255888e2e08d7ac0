using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MySqlConnector;
using Xunit;

// The tests share the database, the UDP ports and frmLockers' static serial port.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Lockers.Tests
{
    static class Repo
    {
        public static readonly string TestDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        public static readonly string Root = Path.GetFullPath(Path.Combine(TestDir, "..", "..", "..", ".."));

        /// <summary>A part's build output, same configuration as the tests.</summary>
        public static string Output(string folder)
        {
            string configuration = new DirectoryInfo(TestDir).Parent.Name;
            return Path.Combine(Root, folder, "bin", configuration, "net48");
        }

        /// <summary>A fresh folder holding a copy of a program's build output.</summary>
        public static string CopyOfOutput(string folder)
        {
            string target = Path.Combine(Path.GetTempPath(), "lockers-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(target);
            foreach (string file in Directory.GetFiles(Output(folder)))
            {
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)));
            }
            return target;
        }
    }

    /// <summary>Seeds and reads the database the programs use.</summary>
    static class Db
    {
        static readonly string[] Tables = { "Actualizaciones", "Entregas", "Personas", "Ubicaciones", "Unidad_Funcional", "Lockers", "Lockers_Modulos", "Lockers_Modulos_Boxes" };

        public static void Clear()
        {
            foreach (string table in Tables)
            {
                Exec("DELETE FROM " + table);
            }
        }

        /// <summary>Runs SQL whose values are @p0, @p1, ...; returns the new row's id.</summary>
        public static long Exec(string sql, params object[] values)
        {
            using (MySqlConnection connection = Open())
            using (MySqlCommand command = Command(connection, sql, values))
            {
                command.ExecuteNonQuery();
                return command.LastInsertedId;
            }
        }

        public static List<object[]> Rows(string sql, params object[] values)
        {
            List<object[]> rows = new List<object[]>();
            using (MySqlConnection connection = Open())
            using (MySqlCommand command = Command(connection, sql, values))
            using (MySqlDataReader reader = command.ExecuteReader())
            {
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    reader.GetValues(row);
                    rows.Add(row);
                }
            }
            return rows;
        }

        public static object Scalar(string sql, params object[] values)
        {
            return Rows(sql, values).Select(r => r[0]).FirstOrDefault();
        }

        static MySqlConnection Open()
        {
            MySqlConnection connection = new MySqlConnection(ConfigurationManager.ConnectionStrings["strSQL"].ConnectionString);
            connection.Open();
            return connection;
        }

        static MySqlCommand Command(MySqlConnection connection, string sql, object[] values)
        {
            MySqlCommand command = new MySqlCommand(sql, connection);
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return command;
        }
    }

    /// <summary>A stand-in from stubs/ run as a process, with the lines it prints.</summary>
    public class StandIn : IDisposable
    {
        readonly Process process;
        readonly List<string> lines = new List<string>();

        public StandIn(string script, string arguments, string readyLine)
        {
            ProcessStartInfo start = new ProcessStartInfo("python3", "-u \"" + Path.Combine(Repo.Root, script) + "\" " + arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            process = Process.Start(start);
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
            process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            WaitFor(0, l => l.StartsWith(readyLine));
        }

        /// <summary>How many lines it has printed so far: a mark for WaitFor and Since.</summary>
        public int Mark
        {
            get { lock (lines) return lines.Count; }
        }

        public List<string> Since(int mark)
        {
            lock (lines) return lines.Skip(mark).ToList();
        }

        /// <summary>The first line printed after the mark that matches; fails after the timeout.</summary>
        public string WaitFor(int mark, Func<string, bool> match, int seconds = 10)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            do
            {
                string line = Since(mark).FirstOrDefault(match);
                if (line != null)
                {
                    return line;
                }
                Thread.Sleep(50);
            } while (DateTime.Now < end);
            throw new TimeoutException("not printed: " + string.Join(" | ", Since(0)));
        }

        public void Dispose()
        {
            if (!process.HasExited)
            {
                process.Kill();
            }
            process.WaitForExit();
        }
    }

    /// <summary>The locker-board stand-in on a pseudo-terminal linked at the given port.</summary>
    public class Board : StandIn
    {
        public Board(string port) : base("stubs/board/locker_board.py", port, "board ready")
        {
        }

        /// <summary>Waits for a frame on the wire, given as hex ("10 02 57 ...").</summary>
        public void WaitForFrame(int mark, string frame, int seconds = 10)
        {
            WaitFor(mark, l => l == "received " + frame, seconds);
        }
    }

    /// <summary>The kiosk side of JaltaVex's UDP: datagrams to 10600, door-state JSON on 10500.</summary>
    static class Kiosk
    {
        public static void Send(string message, string from = "127.0.0.1")
        {
            using (UdpClient client = new UdpClient(new IPEndPoint(IPAddress.Parse(from), 0)))
            {
                byte[] data = Encoding.ASCII.GetBytes(message);
                client.Send(data, data.Length, new IPEndPoint(IPAddress.Loopback, 10600));
            }
        }
    }

    /// <summary>Starts a program from its build output and waits for it to end.</summary>
    static class Programs
    {
        public static Process Start(string folder, string exe, string arguments = "", string runtimeName = null, string lang = null)
        {
            string runtime = "mono";
            if (runtimeName != null)
            {
                // Under Mono another Mono process is named after its runtime; the copy gives the
                // process the program's name, as the start scripts do.
                runtime = Path.Combine(folder, runtimeName);
                if (!File.Exists(runtime))
                {
                    File.Copy("/usr/bin/mono-sgen", runtime);
                    Process.Start("chmod", "+x \"" + runtime + "\"").WaitForExit();
                }
            }
            ProcessStartInfo start = new ProcessStartInfo(runtime, exe + " " + arguments);
            start.WorkingDirectory = folder;
            if (lang != null)
            {
                start.EnvironmentVariables["LANG"] = lang;
            }
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            start.RedirectStandardError = true;
            Process process = Process.Start(start);
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            return process;
        }

        public static bool Ended(Process process, int seconds)
        {
            if (process.WaitForExit(seconds * 1000))
            {
                return true;
            }
            process.Kill();
            return false;
        }
    }
}
