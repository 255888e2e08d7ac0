/*
 * Runs WelneVel.exe end to end against the tests' MariaDB and an API process from stubs/api, then
 * checks the synced tables, the Actualizaciones log and the API's JSON data file. WelneVelRun
 * clears the database, copies the build output to a temp folder, starts api_stub.py on a free
 * loopback port with its own data file, and writes that URL into the copy's config. Tests seed the
 * data file through Data and the tables through Db, call Run one or more times, and then read
 * everything back. Because Data reads and writes the same file the API process serves, it decides
 * what the program receives and shows what the program posted. Dispose kills the API process and
 * deletes the folder, so each test holds its run in a using block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Lockers.Tests
{
    /// <summary>
    /// WelneVel.exe run as a user runs it, from a copy of its build output whose config points at
    /// a web API stand-in of its own (stubs/api) and at the tests' MariaDB.
    /// </summary>
    public class WelneVelRun : IDisposable
    {
        /// <summary>
        /// Each run gets its own GUID-named copy under the temp folder, so changing its config
        /// never touches the build output, and Dispose can delete it whole.
        /// </summary>
        public readonly string Folder = Repo.CopyOfOutput("005_WelneVel");
        public readonly StandIn Api;
        readonly string dataFile;
        readonly string config;

        public WelneVelRun()
        {
            // Empties all eight tables Db knows, so the rows and log entries counted later come
            // only from this test's runs.
            Db.Clear();
            dataFile = Path.Combine(Folder, "api-data.json");
            // An empty JSON object means the API starts with no records and no mails until a test
            // sets Data.
            File.WriteAllText(dataFile, "{}");
            // Port 0 lets the OS choose a free loopback port. The listener is stopped at once so
            // the API process can bind that port itself.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            // The StandIn constructor blocks until this ready line is printed, with WaitFor's
            // 10-second default, so the program never starts before the API is listening.
            Api = new StandIn("stubs/api/api_stub.py", "--port " + port + " --token token-local --data \"" + dataFile + "\"", "API stand-in on");
            config = Path.Combine(Folder, "WelneVel.exe.config");
            SetConfig("Api_URL", "http://127.0.0.1:" + port + "/");
        }

        /// <summary>The stand-in's data file: its records, and the e-mails it was asked to send.</summary>
        public JObject Data
        {
            // DateParseHandling.None keeps values such as "2026-12-01T09:15:00" as plain strings,
            // so tests compare the exact text the program posted rather than a DateTime
            // reformatted by Json.NET.
            get { return JsonConvert.DeserializeObject<JObject>(File.ReadAllText(dataFile), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }); }
            // Overwrites the whole file, replacing every record and mail the API held.
            set { File.WriteAllText(dataFile, value.ToString()); }
        }

        /// <summary>Sets an appSettings key of the program's config, or removes it (null).</summary>
        public void SetConfig(string key, string value)
        {
            XDocument document = XDocument.Load(config);
            // Single throws unless exactly one add element has this key, so removing the same key
            // twice fails on the second call.
            XElement setting = document.Descendants("add").Single(e => (string)e.Attribute("key") == key);
            if (value == null)
            {
                // Removing the element, rather than blanking its value, is how a test makes the
                // key absent for the program.
                setting.Remove();
            }
            else
            {
                setting.SetAttributeValue("value", value);
            }
            document.Save(config);
        }

        /// <summary>Runs the program once (under LANG=lang when given); it must end by itself.</summary>
        public void Run(string lang = null)
        {
            Process welneVel = Programs.Start(Folder, "WelneVel.exe", lang: lang);
            // Ended kills the process after 60 seconds and returns false, which fails this
            // assertion. A run that ends with a nonzero exit code fails the next one.
            Assert.True(Programs.Ended(welneVel, 60), "WelneVel did not end by itself");
            Assert.Equal(0, welneVel.ExitCode);
        }

        public void Dispose()
        {
            Api.Dispose();
            Directory.Delete(Folder, true);
        }
    }

    public class WelneVelTests
    {
        /// <summary>
        /// Records are tagged with this machine's name in pc_locker, and in PC_Nombre for lockers.
        /// The sample file's LOCKER-01 is replaced with it as well.
        /// </summary>
        static readonly string ThisPc = Environment.MachineName;

        /// <summary>The log rows: Tabla, Estado, Observacion, in the order written.</summary>
        static List<string[]> Log()
        {
            // IFNULL turns a null Observacion into '' so ToString never meets DBNull. Ordering by
            // Id_Actualizacion gives the order in which rows were written.
            return Db.Rows("SELECT Tabla, Estado, IFNULL(Observacion, '') FROM Actualizaciones ORDER BY Id_Actualizacion")
                .Select(r => r.Select(v => v.ToString()).ToArray()).ToList();
        }

        /// <summary>A record of the API for this PC, changed a minute ago, with its fields as the API sends them.</summary>
        static JObject Record(string apiTable, object key, string text)
        {
            // modificado is local time one minute ago, written without a zone, and Activo is 1 for
            // every record.
            JObject record = new JObject { ["pc_locker"] = ThisPc, ["modificado"] = DateTime.Now.AddMinutes(-1).ToString("yyyy-MM-ddTHH:mm:ss"), ["Activo"] = 1 };
            // The key goes in Id_Cliente for places, units and people, and in Id_Producto for
            // lockers, modules and boxes. An unknown apiTable keeps only the three common fields.
            switch (apiTable)
            {
                case "ubicaciones":
                    record.Merge(new JObject { ["Razon_Social"] = text, ["Fecha_Alta"] = "2025-06-01", ["Fecha_Baja"] = "", ["Direccion_Calle"] = "Calle", ["Nro"] = 10, ["Direccion_CP"] = "1000",
                        ["Localidad_Descrip"] = "CABA", ["Provincia_Descrip"] = "Buenos Aires", ["Pais_Descrip"] = "Argentina", ["Observacion"] = "", ["Id_Cliente"] = JToken.FromObject(key) });
                    break;
                case "unidades_funcionales":
                    record.Merge(new JObject { ["Razon_Social"] = text, ["Fecha_Alta"] = "2025-06-01", ["Fecha_Baja"] = "", ["Direccion_Calle"] = "Calle", ["Nro"] = 10, ["Direccion_CP"] = "1000",
                        ["Observacion"] = "", ["Id_Cliente"] = JToken.FromObject(key), ["Email_Web"] = "uf@example.com", ["Clave_Web"] = "uf", ["Id_Cliente_Ubicacion"] = 0 });
                    break;
                case "personas":
                    record.Merge(new JObject { ["Apellido"] = text, ["Nombre"] = "Ana", ["Fecha_Alta"] = "2025-06-01", ["Fecha_Baja"] = "", ["Observacion"] = "",
                        ["Id_Cliente"] = JToken.FromObject(key), ["Email_Web"] = "ana@example.com", ["Clave_Web"] = "ana", ["Id_Cliente_Ref_Unidad_Funcional"] = 0 });
                    break;
                case "lockers":
                    record.Merge(new JObject { ["Id_Locker"] = 0, ["Descripcion"] = text, ["Nro_Serie"] = "SN", ["Fecha_Alta"] = "2025-06-01", ["Fecha_Baja"] = "", ["Observacion"] = "",
                        ["IP_Local"] = "", ["Host_Publico"] = "", ["IP_Publico"] = "", ["PSerial_Nro"] = 1, ["PSerial_Veloc"] = 9600, ["PSerial_Paridad"] = "N", ["PSerial_BitsDatos"] = 8,
                        ["PSerial_ControlFlujo"] = "", ["PSerial_BitsParada"] = 1, ["PC_Nombre"] = ThisPc, ["Id_Cliente_Ubicacion"] = "0", ["Id_Producto"] = JToken.FromObject(key) });
                    break;
                case "lockers_modulos":
                    record.Merge(new JObject { ["Id_Modulo"] = 0, ["Nro_Modulo"] = 1, ["Descripcion"] = text, ["Observacion"] = "", ["Descrip_Corta"] = "M",
                        ["Cmd_Estado"] = "16,2,81,83,2,0,1,24,25,16,3", ["Id_Producto_Locker"] = "", ["Id_Producto"] = JToken.FromObject(key) });
                    break;
                case "lockers_modulos_boxs":
                    // Sizes are sent as strings with a decimal point. The locale test expects them
                    // stored as 40.5, 35 and 30.25.
                    record.Merge(new JObject { ["Bornera_Nro"] = 1, ["Descripcion"] = text, ["Alto"] = "40.5", ["Largo"] = "35", ["Ancho"] = "30.25", ["Descrip_Corta"] = "B",
                        ["Cmd_Estado"] = "16,2,87,79,2,0,1,1,26,16,3", ["Id_Producto_Modulo"] = "", ["Id_Producto"] = JToken.FromObject(key) });
                    break;
            }
            return record;
        }

        /// <summary>
        /// Each row gives the API table, the database table, its key column, its text column, a new
        /// key and a key already stored. The key is always smaller in the new pair, so in every
        /// case the ordered query lists the new row first.
        /// </summary>
        public static IEnumerable<object[]> Tables()
        {
            yield return new object[] { "ubicaciones", "Ubicaciones", "Id_Cliente", "Razon_Social", 101, 102 };
            yield return new object[] { "unidades_funcionales", "Unidad_Funcional", "Id_Cliente", "Razon_Social", 201, 202 };
            yield return new object[] { "personas", "Personas", "Id_Cliente", "Apellido", 301, 302 };
            yield return new object[] { "lockers", "Lockers", "Id_Producto", "Descripcion", "LCK-1", "LCK-2" };
            yield return new object[] { "lockers_modulos", "Lockers_Modulos", "Id_Producto", "Descripcion", "MOD-1", "MOD-2" };
            yield return new object[] { "lockers_modulos_boxs", "Lockers_Modulos_Boxes", "Id_Producto", "Descripcion", "BOX-1", "BOX-2" };
        }

        [Theory]
        [MemberData(nameof(Tables))]
        public void Sync_InsertsNewRecordsUpdatesKnownOnes_AndASecondRunChangesNothing(string apiTable, string table, string key, string text, object newKey, object knownKey)
        {
            using (WelneVelRun run = new WelneVelRun())
            {
                // The known row starts as 'viejo', so a correct run must update it to 'cambiado'
                // instead of inserting a second row.
                Db.Exec("INSERT INTO " + table + " (" + key + ", " + text + ") VALUES (@p0, 'viejo')", knownKey);
                // A text may hold ']', and a field the API sends as null is stored as empty text.
                JObject known = Record(apiTable, knownKey, "cambiado");
                // Box records have no Observacion field, so their Descrip_Corta is the field sent
                // as null.
                known[apiTable == "lockers_modulos_boxs" ? "Descrip_Corta" : "Observacion"] = null;
                run.Data = new JObject { [apiTable] = new JArray(Record(apiTable, newKey, "nuevo [1]"), known) };
                // Reads rows as "key=text" ordered by key, so for personas the expected result is
                // "301=nuevo [1]" followed by "302=cambiado".
                string rows = "SELECT CONCAT(" + key + ", '=', " + text + ") FROM " + table + " ORDER BY " + key;

                run.Run();
                string[] synced = { newKey + "=nuevo [1]", knownKey + "=cambiado" };
                Assert.Equal(synced, Db.Rows(rows).Select(r => r[0].ToString()));
                // A single log row, for this table with Estado S, covers both the insert and the
                // update.
                Assert.Equal(new[] { table + " S" }, Log().Select(l => l[0] + " " + l[1]));

                // The second run gets the same data, and the test expects identical rows and still
                // exactly one log row.
                run.Run();
                Assert.Equal(synced, Db.Rows(rows).Select(r => r[0].ToString()));
                Assert.Single(Log());
            }
        }

        [Fact]
        public void OneRun_SyncsEveryTableInOrderLinkingTheRecords_AndEnds()
        {
            using (WelneVelRun run = new WelneVelRun())
            {
                // The shared sample file is used with LOCKER-01 replaced by this machine's name.
                run.Data = JObject.Parse(File.ReadAllText(Path.Combine(Repo.Root, "stubs", "api", "datos_ejemplo.json")).Replace("LOCKER-01", ThisPc));
                run.Run();

                // The log's Tabla order shows the order the six tables were synced in.
                Assert.Equal(new[] { "Ubicaciones", "Unidad_Funcional", "Personas", "Lockers", "Lockers_Modulos", "Lockers_Modulos_Boxes" }, Log().Select(l => l[0]));
                Assert.All(Log(), l => Assert.Equal("S", l[1]));
                // Each step finds what the one before it stored: the site, the unit, the locker, the module.
                Assert.Equal(Db.Scalar("SELECT Id_Ubicacion FROM Ubicaciones WHERE Id_Cliente = 100"), Db.Scalar("SELECT Id_Ubicacion FROM Unidad_Funcional WHERE Id_Cliente = 200"));
                Assert.Equal(Db.Scalar("SELECT Id_Unidad_Funcional FROM Unidad_Funcional"), Db.Scalar("SELECT Id_Unidad_Funcional FROM Personas WHERE Id_Cliente = 300"));
                Assert.Equal(Db.Scalar("SELECT Id_Ubicacion FROM Ubicaciones WHERE Id_Cliente = 100"), Db.Scalar("SELECT Id_Ubicacion FROM Lockers WHERE Id_Producto = 'LCK-0001'"));
                Assert.Equal(Db.Scalar("SELECT Id_Locker FROM Lockers WHERE Id_Producto = 'LCK-0001'"), Db.Scalar("SELECT Id_Locker FROM Lockers_Modulos WHERE Id_Producto = 'MOD-0001'"));
                // The module's two boxes both come back with Alto read as the decimal 40.5.
                Assert.Equal(new object[] { 40.5m, 40.5m }, Db.Rows("SELECT Alto FROM Lockers_Modulos_Boxes WHERE Id_Modulo = @p0", Db.Scalar("SELECT Id_Modulo FROM Lockers_Modulos")).Select(r => r[0]));
            }
        }

        [Fact]
        public void BoxSizes_SentWithADecimalPoint_AreReadTheSameWhereTheCommaGroupsThousands()
        {
            using (WelneVelRun run = new WelneVelRun())
            {
                run.Data = new JObject { ["lockers_modulos_boxs"] = new JArray(Record("lockers_modulos_boxs", "BOX-1", "nuevo")) };
                // en_US uses the comma as the thousands separator, so a parse under this locale
                // must not turn "40.5" or "30.25" into other numbers.
                run.Run("en_US.UTF-8");
                Assert.Equal(new object[] { 40.5m, 35m, 30.25m }, Db.Rows("SELECT Alto, Largo, Ancho FROM Lockers_Modulos_Boxes").Single());
            }
        }

        /// <summary>A person and a box, and a delivery of that box to that person with its log row.</summary>
        static long SeedDelivery(int estado, object idTrans, string fechaRetiro, string fechaAnulacion, string logTable)
        {
            // Exec returns LastInsertedId, and each id links the next insert: person and box into
            // the delivery, then the delivery into its log row.
            long persona = Db.Exec("INSERT INTO Personas (Apellido, Id_Cliente) VALUES ('Gomez', 300)");
            long box = Db.Exec("INSERT INTO Lockers_Modulos_Boxes (Descripcion, Id_Producto) VALUES ('Box 1', 'BOX-0001')");
            // The parameters map in order to estado, fechaRetiro, fechaAnulacion, box, persona and
            // idTrans, and a null value inserts NULL.
            long entrega = Db.Exec("INSERT INTO Entregas (Estado, Clave, Fecha_Generacion, Fecha_Venc, Fecha_Retiro, Fecha_Anulacion, Email, Id_Box, Id_Persona, Id_Trans_Rem)"
                + " VALUES (@p0, '4821', '2026-12-01 09:15:00', '2026-12-08', @p1, @p2, 'ana@example.com', @p3, @p4, @p5)", estado, fechaRetiro, fechaAnulacion, box, persona, idTrans);
            // A log row with Estado 'P' under logTable marks the delivery as pending. The tests
            // then expect it to become S, or to stay P when the API call fails.
            Db.Exec("INSERT INTO Actualizaciones (Fecha_Creacion, Tabla, Proceso, Estado, Id_Entrega) VALUES (NOW(), @p0, 'Locker', 'P', @p1)", logTable, entrega);
            return entrega;
        }

        [Fact]
        public void PendingDelivery_IsPostedForItsEmail_AndGetsTheTransactionId()
        {
            using (WelneVelRun run = new WelneVelRun())
            {
                long pending = SeedDelivery(1, null, null, null, "ENTREGAS");
                // A second delivery with Fecha_Anulacion set; the single mail asserted below shows
                // that only the first one was posted.
                SeedDelivery(1, null, null, "2026-12-02", "ENTREGAS");
                run.Run();

                JToken mail = run.Data["mails"].Single();
                Assert.Equal(pending.ToString(), (string)mail["id_entrega"]);
                Assert.Equal("4821", (string)mail["clave"]);
                Assert.Equal("2026-12-01T09:15:00", (string)mail["fecha"]);
                // Fecha_Venc '2026-12-08' is expected in the mail as yyyyMMdd, "20261208".
                Assert.Equal("20261208", (string)mail["fecha_venc"]);
                Assert.Equal("300", (string)mail["id_cliente"]);
                Assert.Equal("BOX-0001", (string)mail["productos"][0]["id_producto"]);
                // The id_trans the API assigned must be stored back in the delivery's
                // Id_Trans_Rem.
                Assert.Equal((int)mail["id_trans"], Convert.ToInt32(Db.Scalar("SELECT Id_Trans_Rem FROM Entregas WHERE Id_Entrega = @p0", pending)));
                Assert.Equal("S", Db.Scalar("SELECT Estado FROM Actualizaciones WHERE Id_Entrega = @p0", pending));
            }
        }

        [Fact]
        public void CollectedDelivery_IsConfirmed_AndAnUnknownTransactionIsLoggedAsError()
        {
            using (WelneVelRun run = new WelneVelRun())
            {
                // The API already holds transaction 7 with retirado null, and the collected
                // delivery seeded with Id_Trans_Rem 7 must fill in its collection time.
                run.Data = JObject.Parse("{\"mails\":[{\"id_trans\":7,\"id_entrega\":\"1\",\"retirado\":null}]}");
                long collected = SeedDelivery(2, 7, "2026-12-03 18:40:00", null, "ENTREGAS_RETIRADAS");
                run.Run();
                Assert.Equal("2026-12-03T18:40:00", (string)run.Data["mails"][0]["retirado"]);
                Assert.Equal("S", Db.Scalar("SELECT Estado FROM Actualizaciones WHERE Id_Entrega = @p0", collected));

                // Transaction 9 is not in the data file, so the API answers 404. Its message is
                // logged as an E row, and the delivery's own row stays P.
                long unknown = SeedDelivery(2, 9, "2026-12-04 10:00:00", null, "ENTREGAS_RETIRADAS");
                run.Run();
                Assert.Equal("P", Db.Scalar("SELECT Estado FROM Actualizaciones WHERE Id_Entrega = @p0", unknown));
                string[] error = Log().Last();
                Assert.Equal(new[] { "ENTREGAS_RETIRADAS", "E" }, error.Take(2));
                Assert.Contains("Status: 404 - Mensaje: Transaccion 9 inexistente", error[2]);
            }
        }

        [Fact]
        public void WrongToken_LogsTheApisMessageSkipsTheRest_AndAMissingKeyLogsAnError()
        {
            using (WelneVelRun run = new WelneVelRun())
            {
                SeedDelivery(1, null, null, null, "ENTREGAS");
                // Any token other than token-local gets a 401 from the API. The first table,
                // Ubicaciones, logs that message.
                run.SetConfig("Api_Token", "otro");
                run.Run();
                string[] error = Log().Last();
                Assert.Equal(new[] { "Ubicaciones", "E" }, error.Take(2));
                Assert.Contains("Status: 401 - Mensaje: Token invalido", error[2]);
                // The API printed only one line containing smb_ during this run, which is how the
                // test checks that the remaining requests were skipped.
                Assert.Equal(1, run.Api.Since(0).Count(l => l.Contains("smb_")));

                // Taking the mark before the second run lets Since(mark) show only the lines
                // printed by that run.
                int mark = run.Api.Mark;
                run.SetConfig("Api_Token", null);
                run.Run();
                // Without Api_Token, an E row under cargarConfiguraciones is expected and no smb_
                // request should follow. With no mails in the data, the pending delivery was never
                // posted in either run.
                Assert.Equal(new[] { "cargarConfiguraciones", "E" }, Log().Last().Take(2));
                Assert.DoesNotContain(run.Api.Since(mark), l => l.Contains("smb_"));
                Assert.Null(run.Data["mails"]);
            }
        }
    }
}
