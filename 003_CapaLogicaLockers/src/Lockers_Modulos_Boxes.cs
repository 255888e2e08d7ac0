/*
 * Writes a box command built by the caller to a serial port, opening it and clearing both buffers
 * only if it was closed. Failures come back with this class and method named.
 */
using System;
using System.IO.Ports;

namespace CapaLogica_Lockers
{
    public class Lockers_Modulos_Boxes
    {
        public void AbrirBox(SerialPort pPuertoSerial, byte[] pComando)
        {
            try
            {
                if (!pPuertoSerial.IsOpen)
                {
                    pPuertoSerial.Open();
                    pPuertoSerial.DiscardOutBuffer();
                    pPuertoSerial.DiscardInBuffer();
                }

                // The whole array is written. A null command fails at pComando.Length and is
                // rewrapped below.
                pPuertoSerial.Write(pComando, 0, pComando.Length);
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: Logica. Clase: Lockers_Modulos_Boxes. Metodo: AbrirBox. Detalle: " + ex.Message);
            }
        }
    }
}
