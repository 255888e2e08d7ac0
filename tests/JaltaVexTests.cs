/*
 * Runs the lockers form and program end to end against a Board on the serial port, driven by
 * datagrams from Kiosk. FormRun starts frmLockers on an STA thread of its own, waits for it to
 * load and stops its status timer. Tests then read or click controls through Invoke and reach the
 * form's private static port and timer by reflection. JaltaVexFormTests share one FormRun, and
 * each check reads the board's log from a mark taken just before its action. JaltaVexCloseTests
 * builds its own FormRun because it ends the form, and JaltaVexProgramTests runs JaltaVex.exe from
 * a copied output folder whose config names a port inside that folder.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using JaltaVex;
using Xunit;

namespace Lockers.Tests
{
    /// <summary>
    /// frmLockers run in this process as Program.Main runs it, on its own UI thread, reading the
    /// tests' App.config, with the board stand-in on the port that config names.
    /// </summary>
    public class FormRun : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so the Board is on the NroPuerto
        /// port before the form is started.
        /// </summary>
        public readonly Board Board = new Board(ConfigurationManager.AppSettings["NroPuerto"]);
        public frmLockers Form;
        readonly Thread thread;

        public FormRun()
        {
            ManualResetEvent loaded = new ManualResetEvent(false);
            thread = new Thread(() =>
            {
                // The form is created on the thread that pumps its messages, so its controls
                // belong there and every later read or click goes through Invoke.
                Form = new frmLockers();
                Form.Load += (s, e) => loaded.Set();
                Application.Run(Form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            Assert.True(loaded.WaitOne(30000), "frmLockers did not load");
            // The 3-second status query is tested on its own (Timer_...); stopped, it leaves the
            // wire to the frames each test sends.
            Timer.Stop();
        }

        public static SerialPort Port
        {
            // PuertoSerial is static, so one port serves the whole process and every frmLockers
            // the tests create.
            get { return (SerialPort)Private(typeof(frmLockers), null, "PuertoSerial"); }
        }

        public static System.Timers.Timer Timer
        {
            get { return (System.Timers.Timer)Private(typeof(frmLockers), null, "timer_Serial_Recepcion"); }
        }

        /// <summary>
        /// A null instance means a static field, otherwise an instance field. A name with no such
        /// field makes GetField give null, and GetValue then throws.
        /// </summary>
        public static object Private(Type type, object instance, string name)
        {
            BindingFlags flags = BindingFlags.NonPublic | (instance == null ? BindingFlags.Static : BindingFlags.Instance);
            return type.GetField(name, flags).GetValue(instance);
        }

        public Button Button(string name)
        {
            return (Button)Form.Controls.Find(name, true).Single();
        }

        public T OnForm<T>(Func<T> read)
        {
            return (T)Form.Invoke(read);
        }

        public void Click(string button)
        {
            Form.Invoke((Action)(() => Button(button).PerformClick()));
        }

        public bool Ended(int seconds)
        {
            return thread.Join(seconds * 1000);
        }

        public void Dispose()
        {
            Timer.Stop();
            ((UdpClient)Private(typeof(frmLockers), Form, "clienteUDP")).Close();
            // After the Cerrar test the UI thread is already over. Otherwise the form is closed on
            // its own thread, and that thread gets 10 seconds to end.
            if (!Ended(0))
            {
                Form.Invoke((Action)Form.Close);
                Ended(10);
            }
            Port.Close();
            Board.Dispose();
        }
    }

    /// <summary>
    /// xUnit shares one FormRun among this class's tests and runs them one at a time, so box texts
    /// and board state carry over from test to test.
    /// </summary>
    public class JaltaVexFormTests : IClassFixture<FormRun>
    {
        /// <summary>
        /// Module 1's status frame: 10 02, then the body 51 53 02 00 01 18 with check byte
        /// 51^53^02^00^01^18 = 19, then 10 03.
        /// </summary>
        const string StatusQuery = "10 02 51 53 02 00 01 18 19 10 03";
        readonly FormRun run;

        public JaltaVexFormTests(FormRun run)
        {
            this.run = run;
        }

        [Fact]
        public void Start_ShowsTheBoxesDisablesTheDisconnectedOnesAndOpensThePort()
        {
            for (int box = 1; box <= 24; box++)
            {
                Button button = run.Button("btnBox" + box.ToString("00"));
                // Boxes 7 and 24 are expected disconnected. The others need only start with their
                // name, since a status reply in another test can add a state such as "(ABIERTO)".
                bool disconnected = box == 7 || box == 24;
                string text = run.OnForm(() => button.Text);
                Assert.True(disconnected ? text == "Box " + box.ToString("00") + " (Desconectado)" : text.StartsWith("Box " + box.ToString("00")), text);
                Assert.Equal(!disconnected, run.OnForm(() => button.Enabled));
            }
            Assert.Equal("&Cerrar", run.OnForm(() => run.Button("btnCerrar").Text));
            Assert.Equal("JaltaVex - Versión: 1.0.0", run.OnForm(() => run.Form.Text));

            SerialPort port = FormRun.Port;
            Assert.True(port.IsOpen);
            Assert.Equal(ConfigurationManager.AppSettings["NroPuerto"], port.PortName);
            Assert.Equal(19200, port.BaudRate);
            Assert.Equal(Parity.Even, port.Parity);
            Assert.Equal(7, port.DataBits);
            Assert.Equal(StopBits.Two, port.StopBits);
        }

        [Fact]
        public void ClickOnABox_WritesModuleOnesOpenFrameForIt()
        {
            int mark = run.Board.Mark;
            run.Click("btnBox01");
            // Box 1's check byte is 57^4F^02^00^01^01 = 1A.
            run.Board.WaitForFrame(mark, "10 02 57 4F 02 00 01 01 1A 10 03");
            mark = run.Board.Mark;
            run.Click("btnBox16");
            // Box 16's number is 10, so it goes doubled; its check byte is 57^4F^02^00^01^10 = 0B.
            run.Board.WaitForFrame(mark, "10 02 57 4F 02 00 01 10 10 0B 10 03");
        }

        [Fact]
        public void BoxDatagram_OpensThatBox_AndABoxOutOfRangeSendsNothing()
        {
            int mark = run.Board.Mark;
            Kiosk.Send("box005\r\n");
            run.Board.WaitForFrame(mark, "10 02 57 4F 02 00 01 05 1E 10 03");

            mark = run.Board.Mark;
            // Box 30 is past the 24 boxes. The ESTADO after it gives a frame to wait for, and by
            // the time it arrives no open frame may be in the log since the mark.
            Kiosk.Send("BOX030");
            Kiosk.Send("ESTADO");
            run.Board.WaitForFrame(mark, StatusQuery);
            Assert.DoesNotContain(run.Board.Since(mark), l => l.StartsWith("received 10 02 57 4F"));

            // Only the kiosk's address is obeyed, and a datagram too short for a command leaves
            // the listener on.
            mark = run.Board.Mark;
            Kiosk.Send("BOX004", "127.0.0.2");
            Kiosk.Send("AB");
            Kiosk.Send("BOX006");
            // Box 6's frame (check 1B^06 = 1D) arriving after "AB" shows the listener is still
            // running.
            run.Board.WaitForFrame(mark, "10 02 57 4F 02 00 01 06 1D 10 03");
            Assert.DoesNotContain(run.Board.Since(mark), l => l == "open module 1 box 4");
        }

        [Fact]
        public void EstadoDatagram_WritesModuleOnesStatusQuery()
        {
            int mark = run.Board.Mark;
            Kiosk.Send("Estado\r\n");
            run.Board.WaitForFrame(mark, StatusQuery);
        }

        [Fact]
        public void Timer_WritesModuleOnesStatusQueryEveryThreeSeconds()
        {
            // The fixture keeps the timer stopped, so it is started here; the finally block stops
            // it again so later tests have the wire to themselves.
            int mark = run.Board.Mark;
            Stopwatch watch = Stopwatch.StartNew();
            FormRun.Timer.Start();
            try
            {
                run.Board.WaitForFrame(mark, StatusQuery, 5);
                double first = watch.Elapsed.TotalSeconds;
                // A fresh mark makes this wait for the next query rather than the one just seen. A
                // 3-second interval puts the gap between 2.5 and 4 seconds.
                run.Board.WaitForFrame(run.Board.Mark, StatusQuery, 5);
                double second = watch.Elapsed.TotalSeconds;
                Assert.InRange(second - first, 2.5, 4.0);
            }
            finally
            {
                FormRun.Timer.Stop();
            }
        }

        [Fact]
        public void Timer_ShowsOneErrorAtATime_WhileThePortIsMissing()
        {
            FieldInfo field = typeof(frmLockers).GetField("PuertoSerial", BindingFlags.NonPublic | BindingFlags.Static);
            SerialPort port = FormRun.Port;
            // The static port is swapped for one at a path with no device, so each tick fails. In
            // 7.5 seconds the 3-second timer ticks at least twice, yet only one error window may
            // appear.
            field.SetValue(null, new SerialPort("/tmp/lockers-tests/no-such-port"));
            FormRun.Timer.Start();
            Thread.Sleep(7500);
            Form[] errors = run.OnForm(() => Application.OpenForms.Cast<Form>().Where(f => f != run.Form).ToArray());
            // The real port is put back before the errors close, so the timer that resumes
            // afterwards queries the board again.
            field.SetValue(null, port);
            foreach (Form error in errors)
            {
                error.Invoke((Action)error.Close);
            }
            // Closing the error lets the timer go on.
            Assert.True(SpinWait.SpinUntil(() => FormRun.Timer.Enabled, 5000));
            FormRun.Timer.Stop();
            Assert.Single(errors);
        }

        [Fact]
        public void StatusReply_FillsTheGridSendsItAsJsonAndMarksTheOpenBoxes()
        {
            int mark = run.Board.Mark;
            // Opens box 3 (check 1B^03 = 18) so that the board's next status reply has it open.
            Kiosk.Send("BOX003");
            run.Board.WaitForFrame(mark, "10 02 57 4F 02 00 01 03 18 10 03");

            using (UdpClient kiosk = new UdpClient(new IPEndPoint(IPAddress.Loopback, 10500)))
            {
                // Mono never raises DataReceived: with the board's reply waiting in the port, the
                // form's own handler is called as the port's event would call it.
                FormRun.Port.DiscardInBuffer();
                mark = run.Board.Mark;
                Kiosk.Send("ESTADO");
                string status = run.Board.WaitFor(mark, l => l.StartsWith("status module 1"));
                // The result of this wait is not checked; the handler is called whether or not all
                // 19 bytes have arrived.
                SpinWait.SpinUntil(() => FormRun.Port.BytesToRead == 19, 5000);
                typeof(frmLockers).GetMethod("puertoSerial_DatosRecibidos_Delegado", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(run.Form, new object[] { FormRun.Port, null });

                kiosk.Client.ReceiveTimeout = 5000;
                IPEndPoint from = null;
                string json = Encoding.ASCII.GetString(kiosk.Receive(ref from));

                // The board says which doors of module 1 are open, e.g. "open [1, 3, 16]".
                int[] open = status.Split('[', ']')[1].Split(',').Select(d => int.Parse(d.Trim())).ToArray();
                Assert.Contains(3, open);
                // With open [3], module 01's list is 0,0,1 followed by twenty-one zeros.
                string module1 = string.Join(",", Enumerable.Range(1, 24).Select(b => open.Contains(b) ? "1" : "0"));
                // Range(2, 15) gives modules 02 to 16, each expected with 24 zeros.
                string others = string.Concat(Enumerable.Range(2, 15).Select(m => ",\"" + m.ToString("00") + "\":[" + string.Join(",", Enumerable.Repeat("0", 24)) + "]"));
                Assert.Equal("{\"01\":[" + module1 + "]" + others + "}", json);
            }
            // The button text changes on the UI thread after the handler runs, so it is polled for
            // up to 5 seconds. Box 2, never opened here, keeps its plain text.
            Assert.True(SpinWait.SpinUntil(() => run.OnForm(() => run.Button("btnBox03").Text) == "Box 03 (ABIERTO)", 5000));
            Assert.Equal("Box 02", run.OnForm(() => run.Button("btnBox02").Text));
        }
    }

    /// <summary>
    /// Not a class fixture: clicking Cerrar ends the form, so this test builds and disposes a
    /// FormRun of its own.
    /// </summary>
    public class JaltaVexCloseTests
    {
        [Fact]
        public void Cerrar_ClosesThePortAndEndsTheProgram()
        {
            using (FormRun run = new FormRun())
            {
                Assert.True(FormRun.Port.IsOpen);
                run.Click("btnCerrar");
                Assert.True(run.Ended(10), "Application.Run did not return");
                Assert.False(FormRun.Port.IsOpen);
            }
        }
    }

    /// <summary>JaltaVex.exe started as a user starts it, with its own config and board.</summary>
    public class JaltaVexProgramTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own copy of the output,
        /// deleted in Dispose.
        /// </summary>
        readonly string folder = Repo.CopyOfOutput("004_JaltaVex");
        readonly string port;
        readonly Board board;

        public JaltaVexProgramTests()
        {
            port = Path.Combine(folder, "ttyLocker");
            string config = Path.Combine(folder, "JaltaVex.exe.config");
            // Points the copy's config at a port in its own folder. If the config lacks
            // "/tmp/lockers/ttyLocker", Replace leaves the file unchanged.
            File.WriteAllText(config, File.ReadAllText(config).Replace("/tmp/lockers/ttyLocker", port));
            board = new Board(port);
        }

        Process StartJaltaVex()
        {
            int mark = board.Mark;
            Process process = Programs.Start(folder, "JaltaVex.exe", "", "JaltaVex");
            // The first status query of the timer shows the port open and the window up.
            board.WaitForFrame(mark, "10 02 51 53 02 00 01 18 19 10 03", 20);
            return process;
        }

        [Fact]
        public void CerappDatagram_EndsTheProgram()
        {
            Process jaltaVex = StartJaltaVex();
            Kiosk.Send("cerapp\r\n");
            Assert.True(Programs.Ended(jaltaVex, 10), "JaltaVex still running after CERAPP");
        }

        [Fact]
        public void SecondCopy_EndsAtStartWhileTheFirstGoesOn()
        {
            Process first = StartJaltaVex();
            try
            {
                Process second = Programs.Start(folder, "JaltaVex.exe", "", "JaltaVex");
                // The second copy must end by itself, while the first stays up and still opens box
                // 2 (check 1B^02 = 19).
                Assert.True(Programs.Ended(second, 20), "the second copy kept running");
                Assert.False(first.HasExited);
                int mark = board.Mark;
                Kiosk.Send("BOX002");
                board.WaitForFrame(mark, "10 02 57 4F 02 00 01 02 19 10 03");
            }
            finally
            {
                Kiosk.Send("CERAPP");
                Programs.Ended(first, 10);
            }
        }

        public void Dispose()
        {
            board.Dispose();
            Directory.Delete(folder, true);
        }
    }
}
