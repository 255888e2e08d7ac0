/*
 * Writes a command built by the caller to a serial port, opening the port first if it is closed.
 * No reply is read here.
 */
using System;
using System.IO.Ports;

namespace CapaLogica_Lockers
{
    public class Lockers_Modulos
    {
        public void Estado_Modulos_Boxes(SerialPort pPuertoSerial, byte[] pComando)
        {
            try
            {
                if (!pPuertoSerial.IsOpen)
                {
                    pPuertoSerial.Open();
                    // Both buffers are cleared only right after an open, so bytes already queued
                    // on a port that was open stay in place.
                    pPuertoSerial.DiscardOutBuffer();
                    pPuertoSerial.DiscardInBuffer();
                }

                pPuertoSerial.Write(pComando, 0, pComando.Length);
            }
            catch (Exception ex)
            {
                throw new Exception("Capa: Logica. Clase: Lockers_Modulos. Metodo: Estado_Modulos_Boxes. Detalle: " + ex.Message);
            }
        }
    }
}
