/*
 * Seeds the database with lockers, modules and boxes, loads them through
 * CapaLogica_Lockers.Lockers().Traer, checks what comes back, and writes the loaded commands to a
 * Board on a serial port. Every seed starts from Db.Clear, so each test sees only the rows it
 * inserted. Commands are stored as decimal byte lists and read back as byte arrays, and failures
 * come out as messages that nest one layer's text inside the next.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using Xunit;
using Entidad = CapaEntidad_Lockers;

namespace Lockers.Tests
{
    /// <summary>The libraries 001-003: this PC's lockers loaded from the database, frames sent to a port.</summary>
    public class LockersTests
    {
        /// <summary>
        /// These are the frames 10 02 51 53 02 00 01 18 19 10 03 and 10 02 57 4F 02 00 01 01 1A 10
        /// 03, written in decimal: 16 = 10, 81 = 51, 24 = 18, 87 = 57.
        /// </summary>
        const string StatusModule1 = "16,2,81,83,2,0,1,24,25,16,3";
        const string OpenBox1 = "16,2,87,79,2,0,1,1,26,16,3";

        /// <summary>A locker of this PC with two modules and their boxes, and one of another PC.</summary>
        static long SeedThisPcsLocker(string moduleCommand = StatusModule1, string boxCommand = OpenBox1)
        {
            Db.Clear();
            // This locker carries this machine's name, so Traer should return it, and the other
            // PC's locker below must be left out. Db.Exec's result is taken as the new row's id.
            long locker = Db.Exec("INSERT INTO Lockers (Activo, Fecha_Alta, Descripcion, Nro_Serie, PSerial_Nro, PSerial_Veloc, PSerial_Paridad, PSerial_BitsDatos, PSerial_BitsParada, PC_Nombre, Id_Ubicacion)"
                + " VALUES (1, '2025-06-01 10:30:00', 'Locker hall', 'SN-1', 1, 9600, 'N', 8, 1, @p0, 5)", Environment.MachineName);
            long other = Db.Exec("INSERT INTO Lockers (Activo, PC_Nombre, PSerial_BitsDatos) VALUES (1, 'OTRA-PC', 8)");
            long module1 = Db.Exec("INSERT INTO Lockers_Modulos (Activo, Descripcion, Cmd_Estado, Id_Locker) VALUES (1, 'Modulo 1', @p0, @p1)", moduleCommand, locker);
            // Module 2 is inactive, yet the test expects Traer to load it along with its box.
            long module2 = Db.Exec("INSERT INTO Lockers_Modulos (Activo, Descripcion, Cmd_Estado, Id_Locker) VALUES (0, 'Modulo 2', '16,2,81,83,2,0,2,24,26,16,3', @p0)", locker);
            Db.Exec("INSERT INTO Lockers_Modulos (Activo, Descripcion, Cmd_Estado, Id_Locker) VALUES (1, 'Otro', '1', @p0)", other);
            Db.Exec("INSERT INTO Lockers_Modulos_Boxes (Bornera_Nro, Activo, Descripcion, Estado, Alto, Largo, Ancho, Cmd_Apertura, Id_Modulo) VALUES (1, 1, 'Box 1', 'X', 40.5, 35, 30.25, @p0, @p1)", boxCommand, module1);
            Db.Exec("INSERT INTO Lockers_Modulos_Boxes (Bornera_Nro, Activo, Estado, Cmd_Apertura, Id_Modulo) VALUES (2, 0, 'X', '16,2,87,79,2,0,1,2,25,16,3', @p0)", module1);
            Db.Exec("INSERT INTO Lockers_Modulos_Boxes (Bornera_Nro, Activo, Cmd_Apertura, Id_Modulo) VALUES (1, 1, '16,2,87,79,2,0,2,1,25,16,3', @p0)", module2);
            return locker;
        }

        static byte[] Bytes(string text)
        {
            // byte.Parse throws on an empty entry or a value over 255, the two failures the second
            // test seeds.
            return text.Split(',').Select(byte.Parse).ToArray();
        }

        [Fact]
        public void Traer_LoadsThisPcsLockersWithModulesBoxesAndTheirCommands()
        {
            long id = SeedThisPcsLocker();

            Entidad.Lockers locker = new CapaLogica_Lockers.Lockers().Traer().Single();

            Assert.Equal(id, locker.Id_Locker);
            Assert.Equal(Environment.MachineName, locker.PC_Nombre);
            Assert.True(locker.Activo);
            Assert.Equal(new DateTime(2025, 6, 1, 10, 30, 0), locker.Fecha_Alta);
            // Fecha_Baja was never inserted, so it is expected to load as 1 January 1900.
            Assert.Equal(new DateTime(1900, 1, 1), locker.Fecha_Baja);
            Assert.Equal(9600, locker.PSerial_Veloc);
            Assert.Equal(5, locker.Id_Ubicacion);

            Assert.Equal(new[] { true, false }, locker.Modulos.Select(m => m.Activo));
            Entidad.Lockers_Modulos module = locker.Modulos[0];
            Assert.Equal(Bytes(StatusModule1), module.Cmd_Estado_Arr);
            Assert.Equal(new[] { "C", "I" }, module.Boxes.Select(b => b.Estado));
            Assert.Equal("Box 1", module.Boxes[0].Descripcion);
            Assert.Equal(40.5m, module.Boxes[0].Alto);
            Assert.Equal(Bytes(OpenBox1), module.Boxes[0].Cmd_Apertura_Arr);
            Assert.Equal(new[] { "C" }, locker.Modulos[1].Boxes.Select(b => b.Estado));
        }

        [Fact]
        public void Traer_FailsWithTheLayeredMessage_WhenACommandIsNotBytes()
        {
            SeedThisPcsLocker(moduleCommand: "1,300");
            Exception module = Assert.ThrowsAny<Exception>(() => new CapaLogica_Lockers.Lockers().Traer());
            // A module command of 1,300 fails in the modules layer, and the lockers layer's
            // message wraps that one after its Descripcion.
            Assert.StartsWith("Capa: Datos. Clase: Lockers. Metodo: Traer. Excepcion GRAL. Descripcion: Capa: Datos. Clase: Lockers_Modulos. Metodo: Traer. Excepcion GRAL. Descripcion: ", module.Message);

            SeedThisPcsLocker(boxCommand: "");
            Exception box = Assert.ThrowsAny<Exception>(() => new CapaLogica_Lockers.Lockers().Traer());
            // An empty box command fails one layer deeper, so three layers' messages nest.
            Assert.Contains("Clase: Lockers_Modulos. Metodo: Traer. Excepcion GRAL. Descripcion: Capa: Datos. Clase: Lockers_Modulos_Boxes. Metodo: Traer. Excepcion GRAL.", box.Message);
        }

        [Fact]
        public void LoadedCommands_AreWrittenToThePort_AndTheBoardActsOnThem()
        {
            SeedThisPcsLocker();
            Entidad.Lockers_Modulos module = new CapaLogica_Lockers.Lockers().Traer().Single().Modulos[0];
            string path = Path.Combine(Path.GetTempPath(), "lockers-tests", "ttyLibrary");
            using (Board board = new Board(path))
            using (SerialPort port = new SerialPort(path, 9600))
            {
                int mark = board.Mark;
                new CapaLogica_Lockers.Lockers_Modulos_Boxes().AbrirBox(port, module.Boxes[0].Cmd_Apertura_Arr);
                board.WaitFor(mark, l => l == "open module 1 box 1");
                new CapaLogica_Lockers.Lockers_Modulos().Estado_Modulos_Boxes(port, module.Cmd_Estado_Arr);
                // After box 1 has been opened, the status reply is expected to list box 1 as open.
                board.WaitFor(mark, l => l.StartsWith("status module 1, open [1]"));
            }

            Exception missing = Assert.ThrowsAny<Exception>(() => new CapaLogica_Lockers.Lockers_Modulos_Boxes().AbrirBox(new SerialPort("/tmp/lockers-tests/no-such-port"), module.Boxes[0].Cmd_Apertura_Arr));
            // A port path with no device makes AbrirBox fail with the logic layer's message.
            Assert.StartsWith("Capa: Logica. Clase: Lockers_Modulos_Boxes. Metodo: AbrirBox. Detalle: ", missing.Message);
        }
    }
}
