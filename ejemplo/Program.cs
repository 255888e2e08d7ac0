using System;
using System.IO.Ports;
using CapaEntidad_Lockers;

namespace EjemploLockers
{
    /// <summary>
    /// Example of the libraries 001-003: loads this PC's lockers from the database and prints
    /// them with their modules and boxes; given a serial port, sends each module's status query
    /// and opens each module's first box there.
    /// Uso: mono EjemploLockers.exe [puerto]
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            try
            {
                foreach (Lockers locker in new CapaLogica_Lockers.Lockers().Traer())
                {
                    Console.WriteLine("Locker " + locker.Id_Locker + ": " + locker.Descripcion + " (PC " + locker.PC_Nombre + ")");
                    foreach (Lockers_Modulos modulo in locker.Modulos)
                    {
                        Console.WriteLine("  Modulo " + modulo.Id_Modulo + ": " + modulo.Descripcion + ", estado " + BitConverter.ToString(modulo.Cmd_Estado_Arr));
                        foreach (Lockers_Modulos_Boxes box in modulo.Boxes)
                        {
                            Console.WriteLine("    Box " + box.Id_Box + ": " + box.Descripcion + " (bornera " + box.Bornera_Nro + ", " + box.Estado + "): apertura " + BitConverter.ToString(box.Cmd_Apertura_Arr));
                        }
                        if (args.Length > 0)
                        {
                            using (SerialPort puerto = new SerialPort(args[0]))
                            {
                                new CapaLogica_Lockers.Lockers_Modulos().Estado_Modulos_Boxes(puerto, modulo.Cmd_Estado_Arr);
                                if (modulo.Boxes.Count > 0)
                                {
                                    new CapaLogica_Lockers.Lockers_Modulos_Boxes().AbrirBox(puerto, modulo.Boxes[0].Cmd_Apertura_Arr);
                                }
                            }
                        }
                    }
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR: " + ex.Message);
                return 1;
            }
        }
    }
}
