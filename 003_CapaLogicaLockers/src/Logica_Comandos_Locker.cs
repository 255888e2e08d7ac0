/*
 * Holds fixed serial commands for a locker controller and sends them: twenty-four box commands for
 * module 01 and one status command for each of modules 01 to 16. The constructor fills every array
 * once, and the read-only properties hand out those same arrays. EnviarComando, AbrirBox and
 * LeerEstadoBoxes write commands to a SerialPort that the caller supplies, opening it when it is
 * closed. No method here reads a reply or closes the port, so both are left to code outside this
 * class. Each send failure is rethrown as an Exception whose message names the class and method.
 */
using System;
using System.IO.Ports;

namespace CapaLogica_Lockers
{
    public class Logica_Comandos_Locker
    {
        /// <summary>
        /// Box commands for module 01, one array per box from 01 to 24. They are assigned only in
        /// the constructor and never reassigned, so their contents alone decide what each box send
        /// writes.
        /// </summary>
        private byte[] mod01_box01_Apertura;
        private byte[] mod01_box02_Apertura;
        private byte[] mod01_box03_Apertura;
        private byte[] mod01_box04_Apertura;
        private byte[] mod01_box05_Apertura;
        private byte[] mod01_box06_Apertura;
        private byte[] mod01_box07_Apertura;
        private byte[] mod01_box08_Apertura;
        private byte[] mod01_box09_Apertura;
        private byte[] mod01_box10_Apertura;
        private byte[] mod01_box11_Apertura;
        private byte[] mod01_box12_Apertura;
        private byte[] mod01_box13_Apertura;
        private byte[] mod01_box14_Apertura;
        private byte[] mod01_box15_Apertura;
        private byte[] mod01_box16_Apertura;
        private byte[] mod01_box17_Apertura;
        private byte[] mod01_box18_Apertura;
        private byte[] mod01_box19_Apertura;
        private byte[] mod01_box20_Apertura;
        private byte[] mod01_box21_Apertura;
        private byte[] mod01_box22_Apertura;
        private byte[] mod01_box23_Apertura;
        private byte[] mod01_box24_Apertura;
        /// <summary>
        /// Status command for module 01, and the only status command that LeerEstadoBoxes sends.
        /// </summary>
        private byte[] mod01_estado_Apertura;

        /// <summary>
        /// Status commands for modules 02 to 16. No method in this class sends them, so they reach
        /// the port only when a caller takes them from their properties and passes them to
        /// EnviarComando or another sender.
        /// </summary>
        private byte[] mod02_estado_Apertura;
        private byte[] mod03_estado_Apertura;
        private byte[] mod04_estado_Apertura;
        private byte[] mod05_estado_Apertura;
        private byte[] mod06_estado_Apertura;
        private byte[] mod07_estado_Apertura;
        private byte[] mod08_estado_Apertura;
        private byte[] mod09_estado_Apertura;
        private byte[] mod10_estado_Apertura;
        private byte[] mod11_estado_Apertura;
        private byte[] mod12_estado_Apertura;
        private byte[] mod13_estado_Apertura;
        private byte[] mod14_estado_Apertura;
        private byte[] mod15_estado_Apertura;
        private byte[] mod16_estado_Apertura;

        /// <summary>
        /// Builds every command as a literal byte array. Nothing is computed from the box or module
        /// number, so adding a box or module needs its own literal, field and property, and for a
        /// box also a case in AbrirBox.
        /// </summary>
        public Logica_Comandos_Locker()
        {
            // Box arrays are 11 bytes, except those for boxes 11 and 16, which have 12. Every send
            // writes the array's full Length, so changing an array's length here changes how many
            // bytes go out.
            mod01_box01_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x01, 0x1A, 0x10, 0x03 };
            mod01_box02_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x02, 0x19, 0x10, 0x03 };
            mod01_box03_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x03, 0x18, 0x10, 0x03 };
            mod01_box04_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x04, 0x1F, 0x10, 0x03 };
            mod01_box05_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x05, 0x1E, 0x10, 0x03 };
            mod01_box06_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x06, 0x1D, 0x10, 0x03 };
            mod01_box07_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x07, 0x1C, 0x10, 0x03 };
            mod01_box08_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x08, 0x13, 0x10, 0x03 };
            mod01_box09_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x09, 0x12, 0x10, 0x03 };
            mod01_box10_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x0A, 0x11, 0x10, 0x03 };
            mod01_box11_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x0B, 0x10, 0x10, 0x10, 0x03 };
            mod01_box12_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x0C, 0x17, 0x10, 0x03 };
            mod01_box13_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x0D, 0x16, 0x10, 0x03 };
            mod01_box14_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x0E, 0x15, 0x10, 0x03 };
            mod01_box15_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x0F, 0x14, 0x10, 0x03 };
            mod01_box16_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x10, 0x10, 0x0B, 0x10, 0x03 };
            mod01_box17_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x11, 0x0A, 0x10, 0x03 };
            mod01_box18_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x12, 0x09, 0x10, 0x03 };
            mod01_box19_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x13, 0x08, 0x10, 0x03 };
            mod01_box20_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x14, 0x0F, 0x10, 0x03 };
            mod01_box21_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x15, 0x0E, 0x10, 0x03 };
            mod01_box22_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x16, 0x0D, 0x10, 0x03 };
            mod01_box23_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x17, 0x0C, 0x10, 0x03 };
            mod01_box24_Apertura = new byte[] { 0x10, 0x02, 0x57, 0x4F, 0x02, 0x00, 0x01, 0x18, 0x03, 0x10, 0x03 };

            // Status arrays are built in module order from 01 to 16. The ones for modules 08 and
            // 16 are 12 bytes long and the rest are 11.
            mod01_estado_Apertura = new byte[] { 0x10, 0x02, 0x51, 0x53, 0x02, 0x00, 0x01, 0x18, 0x19, 0x10, 0x03 };
            mod02_estado_Apertura = new byte[] { 0x10, 0x02, 0x51, 0x53, 0x02, 0x00, 0x02, 0x18, 0x1A, 0x10, 0x03 };
            mod03_estado_Apertura = new byte[] { 0x10, 0x02, 0x51, 0x53, 0x02, 0x00, 0x03, 0x18, 0x1B, 0x10, 0x03 };
            mod04_estado_Apertura = new byte[] { 0x10, 0x02, 0x51, 0x53, 0x02, 0x00, 0x04, 0x18, 0x1C, 0x10, 0x03 };
            mod05_estado_Apertura = new byte[] { 0x10, 0x02, 0x51, 0x53, 0x02, 0x00, 0x05, 0x18, 0x1D, 0x10, 0x03 };
            mod06_estado_Apertura = new byte[] { 0x10, 0x02, 0x51, 0x53, 0x02, 0x00, 0x06, 0x18, 0x1E, 0x10, 0x03 };
            mod07_estado_Apertura = new byte[] { 0x10, 0x02, 0x51, 0x53, 0x02, 0x00, 0x07, 0x18, 0x1F, 0x10, 0x03 };
            mod08_estado_Apertura = new byte[] { 0x10, 0x02, 0x51, 0x53, 0x02, 0x00, 0x08, 0x18, 0x10, 0x10, 0x10, 0x03 };
            mod09_estado_Apertura = new byte[] { 0x10, 0x02, 0x51, 0x53, 0x02, 0x00, 0x09, 0x18, 0x11, 0x10, 0x03 };
            mod10_estado_Apertura = new byte[] { 0x10, 0x02, 0x51, 0x53, 0x02, 0x00, 0x0A, 0x18, 0x12, 0x10, 0x03 };
            mod11_estado_Apertura = new byte[] { 0x10, 0x02, 0x51, 0x53, 0x02, 0x00, 0x0B, 0x18, 0x13, 0x10, 0x03 };
            mod12_estado_Apertura = new byte[] { 0x10, 0x02, 0x51, 0x53, 0x02, 0x00, 0x0C, 0x18, 0x14, 0x10, 0x03 };
            mod13_estado_Apertura = new byte[] { 0x10, 0x02, 0x51, 0x53, 0x02, 0x00, 0x0D, 0x18, 0x15, 0x10, 0x03 };
            mod14_estado_Apertura = new byte[] { 0x10, 0x02, 0x51, 0x53, 0x02, 0x00, 0x0E, 0x18, 0x16, 0x10, 0x03 };
            mod15_estado_Apertura = new byte[] { 0x10, 0x02, 0x51, 0x53, 0x02, 0x00, 0x0F, 0x18, 0x17, 0x10, 0x03 };
            mod16_estado_Apertura = new byte[] { 0x10, 0x02, 0x51, 0x53, 0x02, 0x00, 0x10, 0x10, 0x18, 0x08, 0x10, 0x03 };
        }

        /// <summary>
        /// Returns the stored array itself, not a copy. A caller that changes one of its elements
        /// changes the command that every later send from this instance uses.
        /// </summary>
        public byte[] Mod01_Box01_Apertura
        {
            get {
                return mod01_box01_Apertura; }
        }

        /// <summary>
        /// The getters from Mod01_Box02_Apertura to Mod01_Box24_Apertura repeat this read-only
        /// pattern. Each hands out the array built for its box number, and none can be reassigned
        /// from outside.
        /// </summary>
        public byte[] Mod01_Box02_Apertura
        {
            get
            {
                return mod01_box02_Apertura;
            }
        }

        public byte[] Mod01_Box03_Apertura
        {
            get
            {
                return mod01_box03_Apertura;
            }
        }

        public byte[] Mod01_Box04_Apertura
        {
            get
            {
                return mod01_box04_Apertura;
            }
        }

        public byte[] Mod01_Box05_Apertura
        {
            get
            {
                return mod01_box05_Apertura;
            }
        }

        public byte[] Mod01_Box06_Apertura
        {
            get
            {
                return mod01_box06_Apertura;
            }
        }

        public byte[] Mod01_Box07_Apertura
        {
            get
            {
                return mod01_box07_Apertura;
            }
        }

        public byte[] Mod01_Box08_Apertura
        {
            get
            {
                return mod01_box08_Apertura;
            }
        }

        public byte[] Mod01_Box09_Apertura
        {
            get
            {
                return mod01_box09_Apertura;
            }
        }

        public byte[] Mod01_Box10_Apertura
        {
            get
            {
                return mod01_box10_Apertura;
            }
        }

        /// <summary>
        /// Hands out one of the two 12-byte box arrays. All twelve bytes are written whenever it is
        /// sent.
        /// </summary>
        public byte[] Mod01_Box11_Apertura
        {
            get
            {
                return mod01_box11_Apertura;
            }
        }

        public byte[] Mod01_Box12_Apertura
        {
            get
            {
                return mod01_box12_Apertura;
            }
        }

        public byte[] Mod01_Box13_Apertura
        {
            get
            {
                return mod01_box13_Apertura;
            }
        }

        public byte[] Mod01_Box14_Apertura
        {
            get
            {
                return mod01_box14_Apertura;
            }
        }

        public byte[] Mod01_Box15_Apertura
        {
            get
            {
                return mod01_box15_Apertura;
            }
        }

        /// <summary>
        /// Also a 12-byte array. A sender writes it in full, just like the 11-byte ones.
        /// </summary>
        public byte[] Mod01_Box16_Apertura
        {
            get
            {
                return mod01_box16_Apertura;
            }
        }

        public byte[] Mod01_Box17_Apertura
        {
            get
            {
                return mod01_box17_Apertura;
            }
        }

        public byte[] Mod01_Box18_Apertura
        {
            get
            {
                return mod01_box18_Apertura;
            }
        }

        public byte[] Mod01_Box19_Apertura
        {
            get
            {
                return mod01_box19_Apertura;
            }
        }

        public byte[] Mod01_Box20_Apertura
        {
            get
            {
                return mod01_box20_Apertura;
            }
        }

        public byte[] Mod01_Box21_Apertura
        {
            get
            {
                return mod01_box21_Apertura;
            }
        }

        public byte[] Mod01_Box22_Apertura
        {
            get
            {
                return mod01_box22_Apertura;
            }
        }

        public byte[] Mod01_Box23_Apertura
        {
            get
            {
                return mod01_box23_Apertura;
            }
        }

        public byte[] Mod01_Box24_Apertura
        {
            get
            {
                return mod01_box24_Apertura;
            }
        }

        /// <summary>
        /// Status getters for modules 01 to 16. Like the box getters, they expose the stored
        /// arrays, and having no setter they cannot replace them.
        /// </summary>
        public byte[] Mod01_estado_Apertura
        {
            get
            {
                return mod01_estado_Apertura;
            }
        }

        public byte[] Mod02_estado_Apertura
        {
            get
            {
                return mod02_estado_Apertura;
            }
        }

        public byte[] Mod03_estado_Apertura
        {
            get
            {
                return mod03_estado_Apertura;
            }
        }

        public byte[] Mod04_estado_Apertura
        {
            get
            {
                return mod04_estado_Apertura;
            }
        }

        public byte[] Mod05_estado_Apertura
        {
            get
            {
                return mod05_estado_Apertura;
            }
        }

        public byte[] Mod06_estado_Apertura
        {
            get
            {
                return mod06_estado_Apertura;
            }
        }

        public byte[] Mod07_estado_Apertura
        {
            get
            {
                return mod07_estado_Apertura;
            }
        }

        /// <summary>
        /// The module 08 status array is one of the two 12-byte status commands.
        /// </summary>
        public byte[] Mod08_estado_Apertura
        {
            get
            {
                return mod08_estado_Apertura;
            }
        }

        public byte[] Mod09_estado_Apertura
        {
            get
            {
                return mod09_estado_Apertura;
            }
        }

        public byte[] Mod10_estado_Apertura
        {
            get
            {
                return mod10_estado_Apertura;
            }
        }

        public byte[] Mod11_estado_Apertura
        {
            get
            {
                return mod11_estado_Apertura;
            }
        }

        public byte[] Mod12_estado_Apertura
        {
            get
            {
                return mod12_estado_Apertura;
            }
        }

        public byte[] Mod13_estado_Apertura
        {
            get
            {
                return mod13_estado_Apertura;
            }
        }

        public byte[] Mod14_estado_Apertura
        {
            get
            {
                return mod14_estado_Apertura;
            }
        }

        public byte[] Mod15_estado_Apertura
        {
            get
            {
                return mod15_estado_Apertura;
            }
        }

        /// <summary>
        /// The module 16 status array is the other 12-byte status command.
        /// </summary>
        public byte[] Mod16_estado_Apertura
        {
            get
            {
                return mod16_estado_Apertura;
            }
        }

        /// <summary>
        /// Writes any command the caller supplies, unchanged. Unlike the senders in Lockers_Modulos
        /// and Lockers_Modulos_Boxes, it does not clear the port buffers after opening, so data
        /// left over from earlier traffic stays in them.
        /// </summary>
        public void EnviarComando(SerialPort pPuertoSerial, byte[] pComando)
        {
            try
            {
                if (!pPuertoSerial.IsOpen)
                {
                    // The port is opened here when needed but never closed, so it stays open after
                    // the call and the caller remains responsible for it.
                    pPuertoSerial.Open();
                }

                // A null pComando fails at pComando.Length before Write runs, and that exception
                // is rewrapped like any other.
                pPuertoSerial.Write(pComando, 0, pComando.Length);
            }
            catch (Exception ex)
            {
                // The new message keeps the original text, prefixed with the class and method. The
                // original exception type is not carried over.
                throw new Exception("Clase: Logica_Comandos_Lockers. Metodo: EnviarComando. Detalle: " + ex.Message);
            }
        }
        /// <summary>
        /// Maps a box number from 1 to 24 to the matching module 01 box command and writes it. For
        /// example, 16 selects mod01_box16_Apertura, and all 12 of its bytes are written.
        /// </summary>
        public void AbrirBox(SerialPort pPuertoSerial, int pNroBox)
        {
            try
            {
                // Starting from null lets a number that matches no case be detected after the
                // switch.
                byte[] pComandoBox = null;

                // Only module 01 boxes are mapped. The method takes no module number, so every box
                // number refers to module 01.
                switch (pNroBox)
                {
                    case 1:
                        pComandoBox = mod01_box01_Apertura;
                        break;

                    case 2:
                        pComandoBox = mod01_box02_Apertura;
                        break;

                    case 3:
                        pComandoBox = mod01_box03_Apertura;
                        break;

                    case 4:
                        pComandoBox = mod01_box04_Apertura;
                        break;

                    case 5:
                        pComandoBox = mod01_box05_Apertura;
                        break;

                    case 6:
                        pComandoBox = mod01_box06_Apertura;
                        break;

                    case 7:
                        pComandoBox = mod01_box07_Apertura;
                        break;

                    case 8:
                        pComandoBox = mod01_box08_Apertura;
                        break;

                    case 9:
                        pComandoBox = mod01_box09_Apertura;
                        break;

                    case 10:
                        pComandoBox = mod01_box10_Apertura;
                        break;

                    case 11:
                        pComandoBox = mod01_box11_Apertura;
                        break;

                    case 12:
                        pComandoBox = mod01_box12_Apertura;
                        break;

                    case 13:
                        pComandoBox = mod01_box13_Apertura;
                        break;

                    case 14:
                        pComandoBox = mod01_box14_Apertura;
                        break;

                    case 15:
                        pComandoBox = mod01_box15_Apertura;
                        break;

                    case 16:
                        pComandoBox = mod01_box16_Apertura;
                        break;

                    case 17:
                        pComandoBox = mod01_box17_Apertura;
                        break;

                    case 18:
                        pComandoBox = mod01_box18_Apertura;
                        break;

                    case 19:
                        pComandoBox = mod01_box19_Apertura;
                        break;

                    case 20:
                        pComandoBox = mod01_box20_Apertura;
                        break;

                    case 21:
                        pComandoBox = mod01_box21_Apertura;
                        break;

                    case 22:
                        pComandoBox = mod01_box22_Apertura;
                        break;

                    case 23:
                        pComandoBox = mod01_box23_Apertura;
                        break;

                    case 24:
                        pComandoBox = mod01_box24_Apertura;
                        break;
                }

                // A number outside 1 to 24, such as 0, 25 or a negative value, leaves pComandoBox
                // null. The method then returns without opening the port, writing anything or
                // raising an error, so the caller cannot tell whether a command was sent.
                if (pComandoBox != null)
                {
                    // As in EnviarComando, the port is opened only when it is closed, its buffers
                    // are not cleared, and it is left open afterwards.
                    if (!pPuertoSerial.IsOpen)
                    {
                        pPuertoSerial.Open();
                    }

                    // The selected array is written in one call. Nothing waits for or checks a
                    // reply, so the method returns once Write returns.
                    pPuertoSerial.Write(pComandoBox, 0, pComandoBox.Length);
                }
            }
            catch (Exception ex)
            {
                // The failure is rewrapped with the class and method in front of the original
                // message.
                throw new Exception("Clase: Logica_Comandos_Lockers. Metodo: AbrirBox. Detalle: " + ex.Message);
            }
        }

        /// <summary>
        /// Sends only the module 01 status command, since it takes no module number. Any reply is
        /// left in the port for code that reads it, because this method does not read.
        /// </summary>
        public void LeerEstadoBoxes (SerialPort pPuertoSerial)
        {
            try
            {
                // The stored array itself is sent, so any change a caller made through
                // Mod01_estado_Apertura affects this send too.
                byte[] pComandoBox = mod01_estado_Apertura;

                if (!pPuertoSerial.IsOpen)
                {
                    pPuertoSerial.Open();
                }

                pPuertoSerial.Write(pComandoBox, 0, pComandoBox.Length);

            }
            catch (Exception ex)
            {
                // Port and write failures both arrive here and are rethrown with only their
                // message text.
                throw new Exception("Clase: Logica_Comandos_Lockers. Metodo: LeerEstadoBox. Detalle: " + ex.Message);
            }
        }
    }
}
