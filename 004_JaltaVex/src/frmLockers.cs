/*
 * Runs a locker panel that drives one bank of boxes over a serial port and exchanges messages with
 * a kiosk over UDP. On load it reads the port settings and the list of disconnected boxes from the
 * application configuration. It then opens the serial port, starts a 3-second timer that writes a
 * status query, and starts an asynchronous UDP receive loop that acts on BOX, ESTADO and CERAPP
 * commands from the kiosk address. Each serial read is turned into a hex string; a reply of the
 * expected length updates the shared per-module state table. The table is then sent as JSON over
 * UDP and shown on the buttons through the UI thread.
 */
using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Timers;
using System.Windows.Forms;
using System.IO.Ports;
using System.Configuration;
using CapaLogica_Lockers;
using CapaEntidad_Lockers;
using System.Diagnostics;

namespace JaltaVex
{
    public partial class frmLockers : Form
    {
        /* #### VARIABLES ####*/
        #region Variables

        static SerialPort PuertoSerial = new SerialPort();
        /// <summary>
        /// Read once, when the type is initialised. The address is the destination of the outgoing
        /// JSON datagrams and is parsed again below. If the key is missing or is not a valid IP
        /// address, the static IPAddress.Parse calls fail during type initialisation, before the
        /// form's constructor runs.
        /// </summary>
        static string direccionIP = ConfigurationManager.AppSettings["DireccionIP"];
        /// <summary>
        /// Used with direcIP_A_Enviar in inicializarConexionUDP. The sending socket is never bound
        /// explicitly, so the system picks its local port on the first SendTo.
        /// </summary>
        static int puerto = 10500; //server port
        static IPAddress direcIP_A_Enviar = IPAddress.Parse(direccionIP);

        /// <summary>
        /// The local port the UdpClient binds to for incoming commands. It is separate from the
        /// port the JSON is sent to.
        /// </summary>
        static int puertoEscuchaUDP = 10600; //server port
        static IPAddress direcIP_A_Escuchar = IPAddress.Parse(direccionIP);
        /// <summary>
        /// IPAddress.Any binds on every local interface. Which datagrams are acted on is decided
        /// only by the sender check in datosRecibidosUDP.
        /// </summary>
        static IPEndPoint endPoint_A_Escuchar = new IPEndPoint(IPAddress.Any, puertoEscuchaUDP);
        /// <summary>
        /// Compared with the sender address of each datagram; the parse fails at type
        /// initialisation in the same way as the address above.
        /// </summary>
        static IPAddress direcIP_Kiosco = IPAddress.Parse(ConfigurationManager.AppSettings["DireccionIPKiosco"]); //equipo del kiosco, el único que envía comandos

        /// <summary>
        /// Static because configurar_Timer_Serial_Recepcion and its Elapsed handler are static. The
        /// handler's catch block needs this reference to pause and resume polling.
        /// </summary>
        static System.Timers.Timer timer_Serial_Recepcion;

        /// <summary>
        /// Raw entries from the comma-separated BoxDesconectados setting. Filled by
        /// cargarConfiguraciones and consumed by inhabilitarBotonesBoxDesconectados.
        /// </summary>
        String[] BoxDesconectados;
        /// <summary>
        /// One sbyte row per module, indexed by module number minus one. The button code treats 1
        /// as open and any other value as closed. Rows are replaced from the serial thread in
        /// actualizar_Estado_Apertura and read on that thread for the JSON and on the UI thread for
        /// the labels.
        /// </summary>
        sbyte[][] EstadoAperturaBoxes;

        /// <summary>
        /// Unbound datagram socket used only for sending the JSON state.
        /// </summary>
        Socket socket_envio;
        /// <summary>
        /// Built from the configured address and the send port in inicializarConexionUDP.
        /// </summary>
        IPEndPoint endPoint_A_Enviar;
        /// <summary>
        /// Reassigned on every send; holds the ASCII bytes of the most recent JSON.
        /// </summary>
        byte[] bufferAEnviar;

        /// <summary>
        /// Listening client bound to endPoint_A_Escuchar. It is passed as the AsyncState of each
        /// BeginReceive so the callback ends the pending receive on the same instance.
        /// </summary>
        UdpClient clienteUDP;
        /// <summary>
        /// Static and overwritten by each datagram. Every check in datosRecibidosUDP reads the
        /// value that call has just set.
        /// </summary>
        static string msjRecibido;

        /// <summary>
        /// Static so the static timer handler can fetch the status-query bytes. The box buttons and
        /// the UDP commands use the same instance.
        /// </summary>
        static Logica_Comandos_Locker ObjLogica_Comandos_Locker = new Logica_Comandos_Locker();
        /// <summary>
        /// The application's own configuration file, opened once per form. cargarConfiguraciones
        /// reads the serial and box settings from it, whereas the static IP fields above read
        /// ConfigurationManager.AppSettings directly.
        /// </summary>
        Configuration Config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
        /// <summary>
        /// Converts raw serial bytes to decimal text and then to hex text, and turns each
        /// two-character hex field into a string of binary digits.
        /// </summary>
        Logica_Hexadecimal ObjLogicaHexa = new Logica_Hexadecimal();

        string Datos_Recibidos_PuertoSerial = String.Empty;
        /// <summary>
        /// Supplies the initial state table that the Load handler assigns to EstadoAperturaBoxes.
        /// </summary>
        Logica_SubModulos ObjLogica_SubModulos = new Logica_SubModulos();

        /// <summary>
        /// Parameterless delegate, so BeginInvoke can queue actualizarBotonera_Estados on the UI
        /// thread.
        /// </summary>
        private delegate void SetTextDelegado();

        #endregion
        /* #### CONTRUCTOR ####*/
        #region Constructor
        public frmLockers()
        {
            // Builds the 24 box buttons in a table of 2 columns and 12 rows, wires each Click to
            // its btnBoxNN_Click handler and hooks Load. No serial or network work happens until
            // Load.
            InitializeComponent();
        }
        #endregion
        /*FUNCIONES Y EVENTOS*/
        #region Funciones y Eventos
        private void frmLockers_Load(object sender, EventArgs e)
        {

            // The title shows the product name and version taken from the assembly, replacing the
            // fixed designer title.
            this.Text = Application.ProductName + " - Versión: " + Application.ProductVersion;

            //Verificar que el programa no se encuentra ya abierto, de ser así, se cierra el programa.
            if (aplicacionYaAbierta() == true)
            {
                // Application.Exit does not stop the rest of this method, so the return is needed.
                // Without it the second copy would go on to open the serial port and bind the UDP
                // listening port, which the running copy may already hold.
                Application.Exit();
                return;
            }

            // Must run first. It sets the port parameters before abrirPuertoSerial and fills
            // BoxDesconectados, which the next call iterates.
            cargarConfiguraciones();

            // Runs before any status arrives, so the " (Desconectado)" suffix and Enabled = false
            // are already in place. actualizarBotonera_Estados skips disabled buttons and leaves
            // that label.
            inhabilitarBotonesBoxDesconectados();
            // The table must exist before the port opens and the timer starts, because the serial
            // handler indexes it and serialises it to JSON.
            EstadoAperturaBoxes = ObjLogica_SubModulos.EstadoSubModulosPuertas;

            //Con esta instrucción le indico que cuando se reciban datos desde el puertoSerial llamen a mi función.
            PuertoSerial.DataReceived += new SerialDataReceivedEventHandler(puertoSerial_DatosRecibidos_Delegado);
            // The handler is attached before the port opens, so data that arrives right after
            // opening is handled. A failed open is reported in a message box and loading
            // continues; the timer tries to open the port again on every tick.
            abrirPuertoSerial();
            // Starts the status polling; the replies arrive through
            // puertoSerial_DatosRecibidos_Delegado.
            configurar_Timer_Serial_Recepcion();

            // Must run before BeginReceive on the next line, which needs clienteUDP to be bound.
            inicializarConexionUDP();
            // Starts the receive loop. Each callback starts the next BeginReceive in its finally
            // block, so one receive is pending at a time.
            clienteUDP.BeginReceive(new AsyncCallback(datosRecibidosUDP), clienteUDP);

        }
        /// <summary>
        /// Counts the running processes that share this executable's process name, including the
        /// current one.
        /// </summary>
        private static bool aplicacionYaAbierta()
        {
            string currentProcName = Process.GetCurrentProcess().ProcessName;
            Process[] proc = Process.GetProcessesByName(currentProcName);

            // A count of 1 is this process alone. A count of 2 or more means another process with
            // the same name is running: for example, 2 returns true and Load exits.
            if (proc.Length > 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Applies the serial settings from the configuration file and splits the disconnected-box
        /// list. A non-numeric speed or data-bit value makes Convert.ToInt32 throw FormatException.
        /// That exception is not caught here, so it leaves this method and reaches the Load
        /// handler.
        /// </summary>
        private void cargarConfiguraciones()
        {
            //Configurar puerto serie
            PuertoSerial.PortName = Config.AppSettings.Settings["NroPuerto"].Value;
            // Parsed as a decimal integer; for example, "9600" becomes 9600.
            PuertoSerial.BaudRate = Convert.ToInt32(Config.AppSettings.Settings["VelocPuerto"].Value);

            switch (Config.AppSettings.Settings["ParidadPuerto"].Value)
            {
                case "N": PuertoSerial.Parity = Parity.None; break;
                case "I": PuertoSerial.Parity = Parity.Odd; break;
                case "P": PuertoSerial.Parity = Parity.Even; break;
                case "M": PuertoSerial.Parity = Parity.Mark; break;
                case "E": PuertoSerial.Parity = Parity.Space; break;
            }

            // SerialPort throws ArgumentOutOfRangeException when the value is outside its accepted
            // data-bit range.
            PuertoSerial.DataBits = Convert.ToInt32(Config.AppSettings.Settings["BitsDatosPuerto"].Value);

            // Only "1" and "2" are recognised. Any other text, including "1.5", keeps the port's
            // current stop bits.
            switch (Config.AppSettings.Settings["BitsParadaPuerto"].Value)
            {
                case "1": PuertoSerial.StopBits = StopBits.One; break;
                case "2": PuertoSerial.StopBits = StopBits.Two; break;
            }


            string NroBoxDesconectados = Config.AppSettings.Settings["BoxDesconectados"].Value;
            // Split keeps empty entries. An empty setting yields one empty string, and "3,,5"
            // yields "3", "" and "5". The padding in inhabilitarBotonesBoxDesconectados turns ""
            // into "00", which matches no button.
            BoxDesconectados = NroBoxDesconectados.Split(',');

        }
        
        /// <summary>
        /// Creates the send socket and its endpoint and binds the listening client. socket_envio is
        /// null until this runs, and enviarEstadoApertura_UDP uses it.
        /// </summary>
        private void inicializarConexionUDP()
        {
            socket_envio = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            // The configured address plus the send port, for example the address from DireccionIP
            // with port 10500.
            endPoint_A_Enviar = new IPEndPoint(direcIP_A_Enviar, puerto);

            // Passing an endpoint to the constructor binds the local port at once. If another
            // socket already holds that port, the constructor throws SocketException.
            clienteUDP = new UdpClient(endPoint_A_Escuchar);
        }

        /// <summary>
        /// Completion callback for clienteUDP.BeginReceive, run on a thread-pool thread. It decodes
        /// one datagram, acts on at most one recognised command and always starts the next receive.
        /// </summary>
        private void datosRecibidosUDP(IAsyncResult ar)
        {
            // The client comes back through AsyncState; it is the same instance that Load passed
            // in.
            UdpClient clienteUDPRecibido = (UdpClient)ar.AsyncState;
            // EndReceive replaces this endpoint with the sender's address and port, which the
            // kiosk check below reads.
            IPEndPoint remoteEp = new IPEndPoint(IPAddress.Parse(direccionIP), 0);
            // Ends the pending receive and returns the datagram's bytes.
            byte[] receivedBytes = clienteUDPRecibido.EndReceive(ar, ref remoteEp);

            try
            {
                //Solo se atienden los comandos del kiosco; lo que llega de otro equipo se ignora.
                msjRecibido = remoteEp.Address.Equals(direcIP_Kiosco) ? Encoding.ASCII.GetString(receivedBytes) : String.Empty;
                // Only the exact "\r\n" pair is removed, wherever it appears. A lone "\n" or "\r"
                // stays, so "ESTADO\n" does not equal "ESTADO" below.
                msjRecibido = msjRecibido.Replace("\r\n", String.Empty);
                // Upper-casing makes the commands case-insensitive; for example, "box007" is
                // handled as "BOX007".
                msjRecibido = msjRecibido.ToUpper();

                // Exact match only. A datagram from any other host has already become an empty
                // string, so it matches none of the three checks.
                if (msjRecibido == "CERAPP")
                {
                    // Exit is requested but the method keeps running. "CERAPP" neither starts with
                    // "BOX" nor equals "ESTADO", so nothing else is sent, and the finally block
                    // still starts a receive.
                    Application.Exit();
                }

                // The box number is the three characters right after the "BOX" prefix, parsed as
                // decimal.
                if (msjRecibido.StartsWith("BOX"))
                {
                    int nroBox;
                    // For example, "BOX012" gives "012" and then 12. Fewer than three characters
                    // after the prefix make Substring throw ArgumentOutOfRangeException, and
                    // non-digit characters make Convert.ToInt32 throw FormatException. Both go to
                    // the catch below, and the loop continues.
                    nroBox = Convert.ToInt32(msjRecibido.Substring(3, 3));
                    // The parsed number and the shared serial port go to AbrirBox; for example, 12
                    // for "BOX012".
                    ObjLogica_Comandos_Locker.AbrirBox(PuertoSerial, nroBox);
                }

                if (msjRecibido == "ESTADO")
                {
                    // Hands the shared port to the command layer to read box status. Any serial
                    // reply is handled by puertoSerial_DatosRecibidos_Delegado, which also sends
                    // the JSON; this method does not wait for it.
                    ObjLogica_Comandos_Locker.LeerEstadoBoxes(PuertoSerial);

                }

            }
            catch (Exception ex)
            {
                // Shown from the thread-pool thread. The finally block does not run until the
                // message box is closed, so no new datagram is read while it is open.
                MessageBox.Show("ERROR. Procedimiento: frmLockers. Metodo: datosRecibidosUDP. Detalle: " + ex.Message);
            }
            finally
            {
                // Starting the next receive in finally keeps the loop alive after a command that
                // throws. ar.AsyncState is the same client instance.
                clienteUDPRecibido.BeginReceive(new AsyncCallback(datosRecibidosUDP), ar.AsyncState);
            }
        }

        

        /// <summary>
        /// Marks each configured box as disconnected. It finds the button whose caption is "Box NN"
        /// inside tlpBoxes, appends " (Desconectado)" and disables it.
        /// </summary>
        private void inhabilitarBotonesBoxDesconectados()
        {
            foreach (var itemBox in BoxDesconectados)
            {
                String NroBox;
                // Pads single digits, so "3" becomes "03" and matches "Box 03". "12" stays "12",
                // and "007" stays "007", which matches no caption.
                NroBox = itemBox.PadLeft(2, '0');

                // Only the direct children of tlpBoxes are searched; btnCerrar sits on the form,
                // not in the table.
                foreach (Control ctn in tlpBoxes.Controls)
                {
                    // Compares the runtime type name, so only controls whose type is exactly
                    // Button are considered.
                    if (ctn.GetType().Name == "Button")
                    {
                        // Matching is on the exact current caption. A box listed twice is changed
                        // on the first pass only, because the second time its caption already
                        // carries the suffix.
                        if (ctn.Text == "Box " + NroBox)
                        {
                            // With the suffix the caption no longer equals "Box NN" or "Box NN
                            // (ABIERTO)", and actualizarBotonera_Estados skips disabled buttons,
                            // so this label stays.
                            ctn.Text = ctn.Text + " (Desconectado)";
                            ctn.Enabled = false;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Opens the port if it is closed. On failure it shows the error and returns, leaving the
        /// port closed; the timer and the box-01 button open it again on later use.
        /// </summary>
        private void abrirPuertoSerial()
        {
            try
            {
                // Skipping Open on a port that is already open avoids the
                // InvalidOperationException that SerialPort throws for a second Open.
                if (PuertoSerial.IsOpen == false)
                {
                    PuertoSerial.Open();
                }
            }
            catch (Exception ex)
            {
                // Reported, not rethrown, so Load continues to the timer and UDP setup even
                // without a port.
                MessageBox.Show("ERROR. Procedimiento: frmLockers. Metodo: abrirPuertoSerial. Detalle: " + ex.Message);
            }
        }
        private void cerrarPuertoSerial()
        {
            try
            {
                if (PuertoSerial.IsOpen == true)
                {
                    PuertoSerial.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR. Procedimiento: frmLockers. Metodo: cerrarPuertoSerial. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs on the SerialPort's secondary thread whenever data arrives. It reads everything
        /// buffered, converts it to a hex string, updates the shared table and sends the JSON, then
        /// queues the button refresh on the UI thread.
        /// </summary>
        private void puertoSerial_DatosRecibidos_Delegado(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                int bytes = 0;

                // If the port was closed between the event and this check, nothing is read,
                // updated or sent.
                if (PuertoSerial.IsOpen == true)
                {
                    //Agrego la espera a esta lectura para dar dar más tiempo despues de lleno el buffer de lance la lectura.
                    System.Threading.Thread.Sleep(100);

                    // Takes whatever has arrived after the 100 ms wait. A reply split across two
                    // events is read as two shorter strings, and neither passes the 56-character
                    // length check in actualizar_Estado_Apertura.
                    bytes = PuertoSerial.BytesToRead;
                    byte[] buffer = new byte[bytes];
                    // Zero bytes give an empty buffer and an empty string downstream. That still
                    // leads to a JSON send with the unchanged table.
                    PuertoSerial.Read(buffer, 0, bytes);

                    //----------------- Convertir el array de Byte en una cadena decimal-------------
                    string CadenaDecimal = ObjLogicaHexa.ConvertirArrayByteACadenaDecimal(buffer);
                    //----------------- Convertir la cadena decimal en hexadecimal-------------
                    string CadenaHexa = ObjLogicaHexa.ConvertirCadenaDecimalACadenaHexa(CadenaDecimal);

                    // Parses the reply and sends the JSON on this serial thread, before the UI
                    // refresh is even queued.
                    actualizar_Estado_Apertura(CadenaHexa);

                    // Controls may only be touched from the UI thread, so the label refresh is
                    // queued with BeginInvoke, which returns without waiting. The next serial
                    // reply may replace a table row before the queued refresh reads it.
                    this.BeginInvoke(new SetTextDelegado(actualizarBotonera_Estados), new object[] { });

                }
            }
            catch (Exception ex)
            {
                // Also catches parsing errors from actualizar_Estado_Apertura and send errors from
                // the UDP socket. The message box blocks this serial event thread until it is
                // closed.
                MessageBox.Show("ERROR al recibir datos desde el puerto serial. Detalle: " + ex.Message);
            }
        }

        private byte[] analizar_Rta_Estado_Apertura(string pComandoRecibido)
        {
            byte[] EstadosAperturaBoxes = null;

            if (pComandoRecibido.Length == 56)
            {
                EstadosAperturaBoxes = new byte[24];

                string Rta_Mod = pComandoRecibido.Substring(30, 2);

                //Obtengo los 3 bytes de estado
                string Rta_Mod_Byte8 = pComandoRecibido.Substring(39, 2);
                string Rta_Mod_Byte8_Binario = ObjLogicaHexa.ConvertirCadenaHexa_A_BinarioCadena(Rta_Mod_Byte8);


                for (int i = 0; i <= 7; i++)
                {
                    EstadosAperturaBoxes[i] = Convert.ToByte(Rta_Mod_Byte8_Binario[7 - i].ToString());
                }



                string Rta_Mod_Byte9 = pComandoRecibido.Substring(42, 2);
                string Rta_Mod_Byte9_Binario = ObjLogicaHexa.ConvertirCadenaHexa_A_BinarioCadena(Rta_Mod_Byte9);

                for (int i = 0; i <= 7; i++)
                {
                    EstadosAperturaBoxes[i + 8] = Convert.ToByte(Rta_Mod_Byte9_Binario[7 - i].ToString());
                }

                string Rta_Mod_Byte10 = pComandoRecibido.Substring(45, 2);
                string Rta_Mod_Byte10_Binario = ObjLogicaHexa.ConvertirCadenaHexa_A_BinarioCadena(Rta_Mod_Byte10);

                for (int i = 0; i <= 7; i++)
                {
                    EstadosAperturaBoxes[i + 16] = Convert.ToByte(Rta_Mod_Byte10_Binario[7 - i].ToString());
                }

            }

            return EstadosAperturaBoxes;
        }

        /// <summary>
        /// Decodes a 56-character hex reply into 24 flags for the module named in the reply and
        /// stores them in the shared table. It then always sends the whole table as JSON, even when
        /// the reply was not parsed.
        /// </summary>
        private void actualizar_Estado_Apertura(string pComandoRecibido)
        {
            // Any other length leaves the table untouched.
            if (pComandoRecibido.Length == 56)
            {
                // A new array on each reply, so the module's whole row is replaced rather than
                // edited in place.
                sbyte[] EstadosAperturaBoxes = new sbyte[24];

                string Rta_Mod = pComandoRecibido.Substring(28, 2);
                // Two characters at offset 28, parsed as decimal; for example, "01" gives 1 and
                // row index 0. Text such as "0A" makes Convert.ToInt32 throw FormatException,
                // which the serial handler catches.
                int ModuloAc = Convert.ToInt32(Rta_Mod);   // Modulo que fue consultado....

                //Obtengo los 3 bytes de estado
                string Rta_Mod_Byte8 = pComandoRecibido.Substring(39, 2);
                // Each two-character hex field becomes a string of binary digits. The loop below
                // reads positions 0 to 7, so the converter must return at least 8 digits for every
                // field.
                string Rta_Mod_Byte8_Binario = ObjLogicaHexa.ConvertirCadenaHexa_A_BinarioCadena(Rta_Mod_Byte8);


                // Reads the binary string from the right, so the last digit becomes box 1. With
                // "05" written as "00000101", positions 7 and 5 hold 1: boxes 1 and 3 are flagged
                // and the other six are 0.
                for (int i = 0; i <= 7; i++)
                {
                    // Each digit character is parsed on its own, so the stored value is 0 or 1 for
                    // a binary string.
                    EstadosAperturaBoxes[i] = Convert.ToSByte(Rta_Mod_Byte8_Binario[7 - i].ToString());
                }

                // The second field, at offset 42, fills boxes 9 to 16 the same way, at index i +
                // 8.
                string Rta_Mod_Byte9 = pComandoRecibido.Substring(42, 2);
                string Rta_Mod_Byte9_Binario = ObjLogicaHexa.ConvertirCadenaHexa_A_BinarioCadena(Rta_Mod_Byte9);

                for (int i = 0; i <= 7; i++)
                {
                    EstadosAperturaBoxes[i + 8] = Convert.ToSByte(Rta_Mod_Byte9_Binario[7 - i].ToString());
                }

                // The third field, at offset 45, fills boxes 17 to 24 at index i + 16. The three
                // fields start three characters apart, so each begins one character after the
                // previous one ends.
                string Rta_Mod_Byte10 = pComandoRecibido.Substring(45, 2);
                string Rta_Mod_Byte10_Binario = ObjLogicaHexa.ConvertirCadenaHexa_A_BinarioCadena(Rta_Mod_Byte10);

                for (int i = 0; i <= 7; i++)
                {
                    EstadosAperturaBoxes[i + 16] = Convert.ToSByte(Rta_Mod_Byte10_Binario[7 - i].ToString());
                }

                // Module 1 replaces row 0. A module number of 0, or one larger than the table's
                // row count, throws IndexOutOfRangeException before the JSON is sent, and the
                // serial handler reports it.
                EstadoAperturaBoxes[ModuloAc - 1] = EstadosAperturaBoxes;
            }

            // Sits outside the length check, so every serial read sends the current table, whether
            // it changed or not.
            enviarEstadoApertura_UDP();

        }
        /// <summary>
        /// Serialises the table and sends it as one ASCII datagram to the configured address and
        /// send port. SendTo errors are not caught here; they reach the serial handler's catch.
        /// </summary>
        private void enviarEstadoApertura_UDP()
        {
            bufferAEnviar = System.Text.Encoding.ASCII.GetBytes(parsearEstadoAperturaBoxes_a_Json());
            // socket_envio is created in inicializarConexionUDP and is null before that runs.
            socket_envio.SendTo(bufferAEnviar, endPoint_A_Enviar);
        }

        /// <summary>
        /// Builds a JSON object by string concatenation. Keys are 1-based module numbers padded to
        /// two digits, and values are arrays of that module's box flags. For example, rows [1,0]
        /// and [0,0] give {"01":[1,0],"02":[0,0]}. An empty table gives {} and an empty row gives
        /// [].
        /// </summary>
        private string parsearEstadoAperturaBoxes_a_Json()
        {
            string resultadoJSON = string.Empty;

            resultadoJSON = resultadoJSON + "{";

            int nroElemento = 0;

            // Rows are visited in index order, so row 0 is keyed "01". A null row throws
            // NullReferenceException in the inner loop.
            foreach (var itemElemento in EstadoAperturaBoxes)
            {
                nroElemento = nroElemento + 1;

                // Row 10 is keyed "10". A hundredth row gives "100", because PadLeft only pads up
                // to the width and never truncates.
                resultadoJSON = resultadoJSON + "\"" + nroElemento.ToString().PadLeft(2, '0') + "\":";

                resultadoJSON = resultadoJSON + "[";

                foreach (var itemEstado in itemElemento)
                {
                    // sbyte.ToString gives plain digits, or "-1" for a negative value, so each
                    // element is a valid JSON number.
                    resultadoJSON = resultadoJSON + itemEstado.ToString() + ",";
                }

                // Drops the comma after the last flag. On an empty row nothing is trimmed, because
                // the text ends with "[".
                resultadoJSON = resultadoJSON.TrimEnd(',');

                resultadoJSON = resultadoJSON + "],";
            }

            // Drops the comma after the last row's "]", so the object ends with "]}".
            resultadoJSON = resultadoJSON.TrimEnd(',');
            resultadoJSON = resultadoJSON + "}";
            return resultadoJSON;
        }

        /// <summary>
        /// Runs on the UI thread through BeginInvoke and walks the table row by row and box by box.
        /// For row 1 only, each enabled button's caption is set to "Box NN (ABIERTO)" when its flag
        /// is 1 and to "Box NN" otherwise. Rows after the first change nothing on screen.
        /// </summary>
        private void actualizarBotonera_Estados()
        {
            int nroModulo = 0;

            foreach (var itemModulo in EstadoAperturaBoxes)
            {
                nroModulo = nroModulo + 1;
                // Reset for each row, so every row's boxes are numbered from 1 again.
                int nroBox = 0;

                foreach (var iEstado in itemModulo)
                {
                    nroBox = nroBox + 1;

                    // The 24 buttons map to the first row only.
                    if (nroModulo == 1)
                    {
                        switch (nroBox)
                        {
                            // Every case follows the same pattern for its own button.
                            case 1:
                                // Disabled buttons are the disconnected boxes; skipping them keeps
                                // their " (Desconectado)" caption.
                                if (btnBox01.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        // The caption is assigned only when it differs, so a
                                        // steady state leaves the text untouched on each 3-second
                                        // poll. For example, flag 1 on box 1 gives "Box 01
                                        // (ABIERTO)".
                                        if (btnBox01.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox01.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        // Any flag other than 1, including 0, is shown as a plain
                                        // "Box NN" caption.
                                        if (btnBox01.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox01.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 2:
                                if (btnBox02.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox02.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox02.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox02.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox02.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 3:
                                if (btnBox03.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox03.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox03.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox03.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox03.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 4:
                                if (btnBox04.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox04.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox04.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox04.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox04.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 5:
                                if (btnBox05.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox05.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox05.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox05.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox05.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 6:
                                if (btnBox06.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox06.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox06.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox06.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox06.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 7:
                                if (btnBox07.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox07.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox07.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox07.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox07.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 8:
                                if (btnBox08.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox08.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox08.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox08.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox08.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 9:
                                if (btnBox09.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox09.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox09.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox09.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox09.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 10:
                                if (btnBox10.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox10.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox10.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox10.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox10.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 11:
                                if (btnBox11.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox11.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox11.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox11.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox11.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 12:
                                if (btnBox12.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox12.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox12.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox12.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox12.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 13:
                                if (btnBox13.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox13.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox13.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox13.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox13.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 14:
                                if (btnBox14.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox14.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox14.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox14.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox14.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 15:
                                if (btnBox15.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox15.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox15.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox15.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox15.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 16:
                                if (btnBox16.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox16.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox16.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox16.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox16.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 17:
                                if (btnBox17.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox17.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox17.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox17.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox17.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 18:
                                if (btnBox18.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox18.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox18.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox18.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox18.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 19:
                                if (btnBox19.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox19.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox19.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox19.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox19.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 20:
                                if (btnBox20.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox20.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox20.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox20.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox20.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 21:
                                if (btnBox21.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox21.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox21.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox21.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox21.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 22:
                                if (btnBox22.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox22.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox22.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox22.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox22.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            case 23:
                                if (btnBox23.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox23.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox23.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox23.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox23.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                            // Box 24 is the last case. Entries beyond 24 in a row match no case
                            // and are ignored.
                            case 24:
                                if (btnBox24.Enabled == true)
                                {
                                    if (iEstado == 1)
                                    {
                                        if (btnBox24.Text != "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)")
                                        {
                                            btnBox24.Text = "Box " + nroBox.ToString().PadLeft(2, '0') + " (ABIERTO)";
                                        }
                                    }
                                    else
                                    {
                                        if (btnBox24.Text != "Box " + nroBox.ToString().PadLeft(2, '0'))
                                        {
                                            btnBox24.Text = "Box " + nroBox.ToString().PadLeft(2, '0');
                                        }
                                    }
                                }
                                break;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Writes an open command to the serial port, opening the port first if needed. Failures
        /// are shown together with the box number and not rethrown; btnBox01_Click is its caller.
        /// </summary>
        private void enviarComandoApertura(byte[] pCmdApertura, int pNroBox)
        {
            try
            {
                // Opening here lets the click work even if the open at load failed, provided the
                // port is available now.
                if (PuertoSerial.IsOpen == false)
                {
                    PuertoSerial.Open();
                }

                // Writes the whole array in one call. Any reply comes back through the
                // DataReceived handler.
                PuertoSerial.Write(pCmdApertura, 0, pCmdApertura.Length);
            }
            catch (Exception ex)
            {
                // For example, pNroBox 1 gives "ERROR al abrir Box. 1 Detalle: " followed by the
                // exception text.
                MessageBox.Show("ERROR al abrir Box. " + pNroBox + " Detalle: " + ex.Message);
            }
        }

        private void enviarComandoEstadoApertura(byte[] pCmdEstadoApertura)
        {
            try
            {
                if (PuertoSerial.IsOpen == false)
                {
                    PuertoSerial.Open();
                }

                PuertoSerial.Write(pCmdEstadoApertura, 0, pCmdEstadoApertura.Length);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al consultar el Estado de Apertura. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Sends module 1's box 01 command through enviarComandoApertura, which catches and shows
        /// its own errors. The other box buttons instead hand the command and the port to
        /// EnviarComando.
        /// </summary>
        private void btnBox01_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box01_Apertura;
            try
            {
                // The literal 01 is the integer 1 and is used only in the error message.
                enviarComandoApertura(cmdAperturaBox, 01);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 01. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Fetches the command for box 02 and passes it, with the shared port, to the command
        /// layer.
        /// </summary>
        private void btnBox02_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box02_Apertura;
            try
            {
                // The command layer's own handling of a closed port decides whether the write
                // happens.
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                // Any exception from the command layer is shown with the box number, and the form
                // keeps running.
                MessageBox.Show("ERROR al abrir Box 02. Detalle: " + ex.Message);
            }
        }


        /// <summary>
        /// Same flow as btnBox02_Click, for box 03 with Mod01_Box03_Apertura.
        /// </summary>
        private void btnBox03_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box03_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 03. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 04 with Mod01_Box04_Apertura.
        /// </summary>
        private void btnBox04_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box04_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 04. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 05 with Mod01_Box05_Apertura.
        /// </summary>
        private void btnBox05_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box05_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 05. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 06 with Mod01_Box06_Apertura.
        /// </summary>
        private void btnBox06_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box06_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 06. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 07 with Mod01_Box07_Apertura.
        /// </summary>
        private void btnBox07_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box07_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 07. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 08 with Mod01_Box08_Apertura.
        /// </summary>
        private void btnBox08_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box08_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 08. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 09 with Mod01_Box09_Apertura.
        /// </summary>
        private void btnBox09_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box09_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 09. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 10 with Mod01_Box10_Apertura.
        /// </summary>
        private void btnBox10_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box10_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 10. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 11 with Mod01_Box11_Apertura.
        /// </summary>
        private void btnBox11_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box11_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 11. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 12 with Mod01_Box12_Apertura.
        /// </summary>
        private void btnBox12_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box12_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 12. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 13 with Mod01_Box13_Apertura.
        /// </summary>
        private void btnBox13_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box13_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 13. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 14 with Mod01_Box14_Apertura.
        /// </summary>
        private void btnBox14_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box14_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 14. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 15 with Mod01_Box15_Apertura.
        /// </summary>
        private void btnBox15_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box15_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 15. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 16 with Mod01_Box16_Apertura.
        /// </summary>
        private void btnBox16_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box16_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 16. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 17 with Mod01_Box17_Apertura.
        /// </summary>
        private void btnBox17_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box17_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 17. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 18 with Mod01_Box18_Apertura.
        /// </summary>
        private void btnBox18_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box18_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 18. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 19 with Mod01_Box19_Apertura.
        /// </summary>
        private void btnBox19_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box19_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 19. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 20 with Mod01_Box20_Apertura.
        /// </summary>
        private void btnBox20_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box20_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 20. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 21 with Mod01_Box21_Apertura.
        /// </summary>
        private void btnBox21_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box21_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 21. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 22 with Mod01_Box22_Apertura.
        /// </summary>
        private void btnBox22_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box22_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 22. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 23 with Mod01_Box23_Apertura.
        /// </summary>
        private void btnBox23_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box23_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 23. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Same flow as btnBox02_Click, for box 24 with Mod01_Box24_Apertura. All 24 box commands
        /// come from module 1 properties, matching the single row the labels show.
        /// </summary>
        private void btnBox24_Click(object sender, EventArgs e)
        {
            byte[] cmdAperturaBox = ObjLogica_Comandos_Locker.Mod01_Box24_Apertura;
            try
            {
                ObjLogica_Comandos_Locker.EnviarComando(PuertoSerial, cmdAperturaBox);
            }
            catch (Exception ex)
            {
                MessageBox.Show("ERROR al abrir Box 24. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// ControlBox is false in InitializeComponent, so the window has no close box and this
        /// button is the on-screen way to exit. It closes the port before exiting.
        /// </summary>
        private void btnCerrar_Click(object sender, EventArgs e)
        {
            if (PuertoSerial.IsOpen == true)
            {
                PuertoSerial.Close();
            }

            // Application.Exit closes the application's forms and ends the message loop.
            Application.Exit();
        }

        /// <summary>
        /// Creates the polling timer. It is static, so it uses only static fields.
        /// </summary>
        private static void configurar_Timer_Serial_Recepcion()
        {
            // An interval of 3000 ms, so a status query is written about every 3 seconds.
            timer_Serial_Recepcion = new System.Timers.Timer(3000);
            timer_Serial_Recepcion.Elapsed += new ElapsedEventHandler(delegado_Timer_Serial_Recepcion);
            // AutoReset set to true makes Elapsed fire repeatedly instead of once.
            timer_Serial_Recepcion.AutoReset = true;
            // Setting Enabled starts the timer at once; the first query goes out about 3 seconds
            // after load.
            timer_Serial_Recepcion.Enabled = true;
        }

        /// <summary>
        /// Elapsed handler, raised on a thread-pool thread because the timer has no
        /// SynchronizingObject. It opens the port if needed and writes module 1's status query. The
        /// reply arrives through the DataReceived handler, not here.
        /// </summary>
        private static void delegado_Timer_Serial_Recepcion(Object source, ElapsedEventArgs e)
        {

            // Fetched from the shared command object on every tick.
            byte[] cmdEstadoApertura = ObjLogica_Comandos_Locker.Mod01_estado_Apertura;

            try
            {
                // Opens a closed port on each tick, so a port that failed to open at load is tried
                // again every 3 seconds.
                if (PuertoSerial.IsOpen == false)
                {
                    PuertoSerial.Open();
                }
                // The query is written whole. This tick neither waits for nor reads the reply.
                PuertoSerial.Write(cmdEstadoApertura, 0, cmdEstadoApertura.Length);
            }
            catch (Exception ex)
            {
                //El timer espera mientras se muestra el error, así no se apilan los mensajes; sigue al cerrarlo.
                timer_Serial_Recepcion.Stop();
                MessageBox.Show("ERROR. Procedimiento: frmLockers. Metodo: delegado_Timer_Serial_Recepcion. Detalle: " + ex.Message);
                timer_Serial_Recepcion.Start();
            }
        }
        #endregion
    }
}
