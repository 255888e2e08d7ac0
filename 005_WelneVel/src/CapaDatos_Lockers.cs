/*
 * Reads and writes rows of the Lockers table in SQL Server, and turns a locker list returned by a
 * remote API into locker entities. TraerLockers_Actualizados_API posts this machine's name and the
 * table's last processing date as form fields, then checks the status in the reply and parses the
 * locker array. For each locker it resolves the local Id_Ubicacion, and it resolves the local
 * Id_Locker through TraerLockerXId_Producto by Id_Producto. Actualizar_Locker writes an entity
 * over the row with its Id_Locker, and Agregar_Locker inserts one without that column. Each method
 * rethrows any failure as a plain Exception whose message names the class and method.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelneVel
{
    /// <summary>
    /// Has no fields. Each call builds its own command or adapter from Conexion.strConexion, so a
    /// new instance can be created for every use, as the API method does with the other data
    /// classes.
    /// </summary>
    public class CapaDatos_Lockers
    {
        //----------------------------------------------------------------------------------//
        public CapaEntidad_Lockers TraerLockerXId_Producto(string pId_Producto)
        {
            // This entity is returned unchanged when no row matches, so callers get its default
            // values, including its default Id_Locker, rather than null.
            CapaEntidad_Lockers oL_Locker = new CapaEntidad_Lockers();
            DataTable dt = new DataTable();

            // Every column is wrapped in ISNULL so that no DBNull reaches Convert below: null
            // numbers come back as 0 and null dates as 1900-01-01. The order of this list fixes
            // the indexes dr[0] to dr[18] read in the loop, so adding or moving a column means
            // renumbering them.
            string xComando = "SELECT";
            xComando += " ISNULL(Id_Locker, 0) AS Id_Locker,";
            xComando += " ISNULL(Activo, 0) AS Activo,";
            xComando += " ISNULL(Fecha_Alta, '19000101') AS Fecha_Alta,";
            xComando += " ISNULL(Fecha_Baja, '19000101') AS Fecha_Baja,";
            xComando += " ISNULL(Descripcion, '') AS Descripcion,";
            xComando += " ISNULL(Nro_Serie, '') AS Nro_Serie,";
            xComando += " ISNULL(PSerial_Nro, 0) AS PSerial_Nro,";
            xComando += " ISNULL(PSerial_Veloc, 0) AS PSerial_Veloc,";
            xComando += " ISNULL(PSerial_Paridad, '') AS PSerial_Paridad,";
            xComando += " ISNULL(PSerial_BitsDatos, 0) AS PSerial_BitsDatos,";
            xComando += " ISNULL(PSerial_ControlFlujo, '') AS PSerial_ControlFlujo,";
            xComando += " ISNULL(PSerial_BitsParada, 0) AS PSerial_BitsParada,";
            xComando += " ISNULL(IP_Local, '') AS IP_Local,";
            xComando += " ISNULL(PC_Nombre, '') AS PC_Nombre,";
            xComando += " ISNULL(IP_Publico, '') AS IP_Publico,";
            xComando += " ISNULL(Host_Publico, '') AS Host_Publico,";
            xComando += " ISNULL(Observacion, '') AS Observacion,";
            xComando += " ISNULL(Id_Ubicacion, 0) AS Id_Ubicacion,";
            xComando += " ISNULL(Id_Producto, '') AS Id_Producto";
            xComando += " FROM Lockers";
            xComando += " WHERE";
            // Comparing on ISNULL(Id_Producto, '') lets a null or empty argument, sent as "",
            // match rows whose Id_Producto is null or empty.
            xComando += " ISNULL(Id_Producto, '') = @Id_Producto";

            try
            {
                // An adapter built from a connection string makes its own connection, and Fill
                // opens and closes it, so no explicit Open or Close is needed here.
                SqlDataAdapter da = new SqlDataAdapter(xComando, Conexion.strConexion);
                da.SelectCommand.Parameters.AddWithValue("@Id_Producto", pId_Producto ?? "");
                da.Fill(dt);
                // Each matching row overwrites every field, so with duplicate Id_Producto values
                // the last row returned by Fill wins and the earlier ones are lost.
                foreach (DataRow dr in dt.Rows)
                {
                    oL_Locker.Id_Locker = Convert.ToInt32(dr[0]);
                    // Only a stored 1 counts as active. Both 0 and any other number give false.
                    if(Convert.ToInt32(dr[1]) == 1)
                    {
                        oL_Locker.Activo = true;
                    }
                    else
                    {
                        oL_Locker.Activo = false;
                    }
                    // The ISNULL default becomes 1900-01-01 00:00 here, and Agregar_Locker would
                    // write it back as "19000101".
                    oL_Locker.Fecha_Alta = Convert.ToDateTime(dr[2]);
                    oL_Locker.Fecha_Baja = Convert.ToDateTime(dr[3]);
                    oL_Locker.Descripcion = dr[4].ToString();
                    oL_Locker.Nro_Serie = dr[5].ToString();
                    oL_Locker.PSerial_Nro = Convert.ToInt32(dr[6]);
                    oL_Locker.PSerial_Veloc = Convert.ToInt32(dr[7]);
                    oL_Locker.PSerial_Paridad = dr[8].ToString();
                    oL_Locker.PSerial_BitsDatos = Convert.ToInt32(dr[9]);
                    oL_Locker.PSerial_ControlFlujo = dr[10].ToString();
                    oL_Locker.PSerial_BitsParada = Convert.ToInt32(dr[11]);
                    oL_Locker.IP_Local = dr[12].ToString();
                    oL_Locker.PC_Nombre = dr[13].ToString();
                    oL_Locker.IP_Publico = dr[14].ToString();
                    oL_Locker.Host_Publico = dr[15].ToString();
                    oL_Locker.Observacion = dr[16].ToString();
                    oL_Locker.Id_Ubicacion = Convert.ToInt32(dr[17]);
                    oL_Locker.Id_Producto = dr[18].ToString();
                }
            }
            catch (SqlException ex)
            {
                // SqlException is caught before the general case so that database errors are
                // labelled SQL. Only the inner message is carried into the new exception.
                throw new Exception("Clase: CapaDatos_Lockers. Metodo: TraerLockerXId_Producto. Excepcion SQL. Descripcion: " + ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("Clase: CapaDatos_Lockers. Metodo: TraerLockerXId_Producto. Excepcion GRAL. Descripcion: " + ex.Message);
            }

            return oL_Locker;
        }
        //----------------------------------------------------------------------------------//
        public List<CapaEntidad_Lockers> TraerLockers_Actualizados_API(CapaEntidad_ConfiguracionesApp pObjConfigApp)
        {
            // En este metodo se traen los LOCKERS de un determinado PC de Locker
            // Se envia un objeto json a la API y trae info en formato json

            List<CapaEntidad_Lockers> xLista_Lockers = new List<CapaEntidad_Lockers>();

            // API a la que le hago POST
            string xApi_URL = pObjConfigApp.Api_URL;
            string xApi_Token = pObjConfigApp.Api_Token;

            // PC_Nombre de esta Maquina/Locker
            string xPC_Locker = System.Environment.MachineName;
            // Any value other than "" replaces the machine name, so the API can be queried as if
            // from a different locker PC.
            if (pObjConfigApp.Debug_PC_Nombre != "")
            {
                xPC_Locker = pObjConfigApp.Debug_PC_Nombre;
            }

            // Busco la fecha de ultima actualizacion para esta tabla
            CapaDatos_Actualizaciones objDatosAct = new CapaDatos_Actualizaciones();
            CapaEntidad_Actualizaciones objEntidadAct = new CapaEntidad_Actualizaciones();
            // The processing date stored for the "Lockers" entry is sent as pFecha_Modif_Desde.
            // This method reads that date but does not change it.
            objEntidadAct = objDatosAct.TraerUltimaActualizacion_x_Tabla("Lockers");
            // In this custom format the T is copied literally, and HH gives a 24-hour clock with
            // no fractions or time zone, so the server receives the local time as stored.
            string f_Procesam = objEntidadAct.Fecha_Procesamiento.ToString("yyyy-MM-ddTHH:mm:ss");

            //{"pPC_Locker":"1","pFecha_Modif_Desde":"2021-09-29T00:00:01"}
            WebClient httpClient = new WebClient();
            NameValueCollection parametersNVC = new NameValueCollection();

            byte[] xBytes = new Byte[5000];
            string json_results = "";
            string xDatos = "";
            // The request carries three form fields: the token, a marker field smb_lockers set to
            // "1", and data, a JSON object text holding the PC name and the date.
            parametersNVC["token"] = xApi_Token;
            parametersNVC["smb_lockers"] = "1";
            parametersNVC["data"] = "{\"pPC_Locker\":\"" + xPC_Locker + "\",\"pFecha_Modif_Desde\":\"" + f_Procesam + "\"}";
            try
            {
                // UploadValues sends the fields URL-encoded and blocks until the whole reply body
                // is read. An HTTP error status surfaces as a WebException, which the outer catch
                // rewraps.
                xBytes = httpClient.UploadValues(xApi_URL, "POST", parametersNVC);
                json_results = Encoding.UTF8.GetString(xBytes);
                json_results = json_results.Trim();
                // Wrapping the trimmed body in brackets lets a single JSON object deserialize as a
                // one-element array. At this step, Json.NET ignores every property other than
                // status and message.
                json_results = "[" + json_results + "]"; // Para convertirlo a LISTA

                // Control de los Status Obtenidos
                var objStatuses = new[] { new { status = 0, message = "" } };
                objStatuses = JsonConvert.DeserializeAnonymousType(json_results, objStatuses);

                // A non-200 status throws inside the try, so the outer catch wraps it again and
                // the caller sees the status text nested inside the General message.
                foreach (var oStatuses in objStatuses)
                {
                    if (oStatuses.status == 200)
                    {
                        // The test is on the raw byte count before trimming. A reply of 39 bytes
                        // or fewer is taken to hold only the status, and the method then returns
                        // an empty list.
                        if (xBytes.Length > 39)
                        // Solo si trajo mas de... caracteres, puedo tomar los datos necesarios, caso contrario solo "status"
                        {
                            xDatos = Encoding.UTF8.GetString(xBytes); // Guardo todos los VALORES que trajo el WS
                            xDatos = xDatos.Trim(); // Quito Espacios
                            // The locker array must begin right after the first 8 characters of
                            // the trimmed body. It is read as JSON up to its own closing ']', so a
                            // value may contain ']'.
                            xDatos = xDatos.Remove(0, 8); // Quito el inicio de la respuesta
                            // DateParseHandling.None keeps date-like values as the server's text,
                            // so Fecha_Alta and Fecha_Baja reach Convert.ToDateTime unchanged.
                            // ReadFrom stops after the first complete token and ignores the rest
                            // of the body, and ToString writes the array back out as JSON text.
                            xDatos = JToken.ReadFrom(new JsonTextReader(new StringReader(xDatos)) { DateParseHandling = DateParseHandling.None }).ToString(); // Solo la Lista, con su CORCHETE de CIERRE

                            // Datos a tomar de la API
                            var _Locker = new[] {new {Id_Locker = 0, Descripcion="", Nro_Serie="", Fecha_Alta="", Fecha_Baja="",
                                                      Activo=0, Observacion="", IP_Local="", Host_Publico="", IP_Publico="",
                                                      PSerial_Nro=0, PSerial_Veloc=0, PSerial_Paridad="",
                                                      PSerial_BitsDatos=0,PSerial_ControlFlujo="",PSerial_BitsParada=0,
                                                      PC_Nombre="", Id_Cliente_Ubicacion="", Id_Producto=""}
                            };
                            // Items are bound to the anonymous shape by property name. A property
                            // missing from an item leaves 0 for numbers and null for strings, and
                            // a value of the wrong kind, such as text in Activo, makes the call
                            // throw.
                            _Locker = JsonConvert.DeserializeAnonymousType(xDatos, _Locker);

                            // Paso a Lista
                            foreach (var oLocker in _Locker)
                            {
                                // Traigo el/los Lockers
                                CapaEntidad_Lockers objLocker = new CapaEntidad_Lockers();
                                // Only 1 maps to true, the same rule TraerLockerXId_Producto uses
                                // when reading the stored column.
                                if (oLocker.Activo == 1)
                                {
                                    objLocker.Activo = true;
                                }
                                else
                                {
                                    objLocker.Activo = false;
                                }
                                // An empty string leaves the entity's own default date. Other text
                                // is parsed with the current culture, so the server's format must
                                // be one that culture accepts. A missing property arrives as null,
                                // which differs from "", and Convert.ToDateTime returns
                                // DateTime.MinValue for it.
                                if (oLocker.Fecha_Alta != "") { objLocker.Fecha_Alta = Convert.ToDateTime(oLocker.Fecha_Alta); }
                                if (oLocker.Fecha_Baja != "") { objLocker.Fecha_Baja = Convert.ToDateTime(oLocker.Fecha_Baja); }
                                objLocker.Descripcion = oLocker.Descripcion;
                                objLocker.Nro_Serie = oLocker.Nro_Serie;
                                objLocker.PSerial_Nro = oLocker.PSerial_Nro;
                                objLocker.PSerial_Veloc = oLocker.PSerial_Veloc;
                                objLocker.PSerial_Paridad = oLocker.PSerial_Paridad;
                                objLocker.PSerial_BitsDatos = oLocker.PSerial_BitsDatos;
                                objLocker.PSerial_ControlFlujo = oLocker.PSerial_ControlFlujo;
                                objLocker.PSerial_BitsParada = oLocker.PSerial_BitsParada;
                                objLocker.IP_Local = oLocker.IP_Local;
                                objLocker.PC_Nombre = oLocker.PC_Nombre;
                                objLocker.IP_Publico = oLocker.IP_Publico;
                                objLocker.Host_Publico = oLocker.Host_Publico;
                                objLocker.Observacion = oLocker.Observacion;
                                objLocker.Id_Producto = oLocker.Id_Producto;

                                // Id_Cliente_Ubicacion
                                CapaDatos_Ubicaciones objDatosU = new CapaDatos_Ubicaciones();
                                CapaEntidad_Ubicaciones objEnt_U = new CapaEntidad_Ubicaciones();
                                // Id_Cliente_Ubicacion arrives as text. A non-numeric value throws
                                // FormatException, which the outer catch rewraps, so one bad item
                                // aborts the whole list. A null converts to 0. The lookup maps the
                                // server's client id to the local Id_Ubicacion.
                                objEnt_U = objDatosU.TraerUbicacionesXId_Cliente(Convert.ToInt32(oLocker.Id_Cliente_Ubicacion));
                                objLocker.Id_Ubicacion = objEnt_U.Id_Ubicacion;

                                // Busco el Id_Locker de este Id_Producto
                                CapaEntidad_Lockers oE_Locker = new CapaEntidad_Lockers();
                                // The local row with the same Id_Producto supplies Id_Locker, the
                                // key Actualizar_Locker matches on. When no local row exists, the
                                // value is whatever the empty result of TraerLockerXId_Producto
                                // holds.
                                oE_Locker = TraerLockerXId_Producto(objLocker.Id_Producto);
                                objLocker.Id_Locker = oE_Locker.Id_Locker;

                                // Agrego a la LISTA
                                xLista_Lockers.Add(objLocker);
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("Clase: CapaDatos_Lockers. Metodo: TraerLockers_Actualizados_API. Excepción Rta POST. Detalle: Status: " + oStatuses.status + " - Mensaje: " + oStatuses.message);
                    }
                }

            }
            catch (Exception ex)
            {
                // Every failure inside the try is rewrapped here, including the status exception
                // above and errors from the lookups. Messages can therefore be nested two or three
                // levels deep.
                throw new Exception("Clase: CapaDatos_Lockers. Metodo: TraerLockers_Actualizados_API. Excepción General. Detalle: " + ex.Message);
            }
            finally
            {
                // Runs on success and on failure alike, so the WebClient is released before the
                // list is returned or the exception propagates.
                httpClient.Dispose();
            }

            // Devuelvo la lista
            return xLista_Lockers;
        }
        //----------------------------------------------------------------------------------//
        public void Actualizar_Locker(CapaEntidad_Lockers pObjEntidad_Locker)
        {
            // Creo la sentencia de actualizacion
            string xComando = "UPDATE Lockers ";
            xComando += "SET ";
            xComando += "Activo = @Activo, ";
            xComando += "Fecha_Alta = @Fecha_Alta, ";
            xComando += "Fecha_Baja = @Fecha_Baja, ";
            xComando += "Descripcion = @Descripcion, ";
            xComando += "Nro_Serie = @Nro_Serie, ";
            xComando += "PSerial_Nro = @PSerial_Nro, ";
            xComando += "PSerial_Veloc = @PSerial_Veloc, ";
            xComando += "PSerial_Paridad = @PSerial_Paridad, ";
            xComando += "PSerial_BitsDatos = @PSerial_BitsDatos, ";
            xComando += "PSerial_ControlFlujo = @PSerial_ControlFlujo, ";
            xComando += "PSerial_BitsParada = @PSerial_BitsParada, ";
            xComando += "IP_Local = @IP_Local, ";
            xComando += "PC_Nombre = @PC_Nombre, ";
            xComando += "IP_Publico = @IP_Publico, ";
            xComando += "Host_Publico = @Host_Publico, ";
            xComando += "Observacion = @Observacion, ";
            xComando += "Id_Ubicacion = @Id_Ubicacion, ";
            xComando += "Id_Producto = @Id_Producto ";
            xComando += "WHERE ";
            // Id_Locker is the only match key. An entity whose Id_Locker matches no row updates
            // nothing and raises no error, because the row count from ExecuteNonQuery is not
            // checked.
            xComando += "Id_Locker = @Id_Locker";

            // Conectar a la Base de Datos: string con "Provider, Source Server, Initial Catalog, User Id y Password"
            SqlConnection cnx = new SqlConnection(Conexion.strConexion);
            
            // Crear el comando
            SqlCommand comando = new SqlCommand(xComando, cnx);
            
            // Referenciar los campos para que oCommand traiga valores desde afuera
            comando.Parameters.AddWithValue("@Activo", Convert.ToInt32(pObjEntidad_Locker.Activo));
            // Dates go as DateTime and keep their time part. As in the insert, null strings become
            // "", since a parameter with a null value is not sent and the command would fail.
            comando.Parameters.AddWithValue("@Fecha_Alta", pObjEntidad_Locker.Fecha_Alta);
            comando.Parameters.AddWithValue("@Fecha_Baja", pObjEntidad_Locker.Fecha_Baja);
            comando.Parameters.AddWithValue("@Descripcion", pObjEntidad_Locker.Descripcion ?? "");
            comando.Parameters.AddWithValue("@Nro_Serie", pObjEntidad_Locker.Nro_Serie ?? "");
            comando.Parameters.AddWithValue("@PSerial_Nro", pObjEntidad_Locker.PSerial_Nro);
            comando.Parameters.AddWithValue("@PSerial_Veloc", pObjEntidad_Locker.PSerial_Veloc);
            comando.Parameters.AddWithValue("@PSerial_Paridad", pObjEntidad_Locker.PSerial_Paridad ?? "");
            comando.Parameters.AddWithValue("@PSerial_BitsDatos", pObjEntidad_Locker.PSerial_BitsDatos);
            comando.Parameters.AddWithValue("@PSerial_ControlFlujo", pObjEntidad_Locker.PSerial_ControlFlujo ?? "");
            comando.Parameters.AddWithValue("@PSerial_BitsParada", pObjEntidad_Locker.PSerial_BitsParada);
            comando.Parameters.AddWithValue("@IP_Local", pObjEntidad_Locker.IP_Local ?? "");
            comando.Parameters.AddWithValue("@PC_Nombre", pObjEntidad_Locker.PC_Nombre ?? "");
            comando.Parameters.AddWithValue("@IP_Publico", pObjEntidad_Locker.IP_Publico ?? "");
            comando.Parameters.AddWithValue("@Host_Publico", pObjEntidad_Locker.Host_Publico ?? "");
            comando.Parameters.AddWithValue("@Observacion", pObjEntidad_Locker.Observacion ?? "");
            comando.Parameters.AddWithValue("@Id_Ubicacion", pObjEntidad_Locker.Id_Ubicacion);
            comando.Parameters.AddWithValue("@Id_Producto", pObjEntidad_Locker.Id_Producto ?? "");
            // SqlClient binds parameters by name, so adding the WHERE key last does not affect how
            // it is matched.
            comando.Parameters.AddWithValue("@Id_Locker", pObjEntidad_Locker.Id_Locker);

            // Abrir la conexión
            try
            {
                // The finally block closes the connection whether the statement succeeds or
                // throws. If Open itself fails, the state is not Open and Close is skipped.
                cnx.Open();       //abro la base de datos
                comando.ExecuteNonQuery(); //ejecuto el SQL
            }
            catch (SqlException ex)
            {
                throw new System.Exception("Clase: CapaDatos_Lockers. Metodo: Actualizar_Locker. Excepcion SQL. Detalle: " + ex.Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Clase: CapaDatos_Lockers. Metodo: Actualizar_Locker. Excepcion GRAL. Detalle: " + ex.Message);
            }
            finally
            {
                if (cnx.State == ConnectionState.Open)
                    cnx.Close();
            }
        }
        //----------------------------------------------------------------------------------//
        public void Agregar_Locker(CapaEntidad_Lockers pObjEntidad_Locker)
        {
            // Creo la sentencia de inserción
            string xComando = "INSERT INTO Lockers";
            // Id_Locker is not in the column list, so its value comes from the table definition
            // and not from the entity.
            xComando += " (Activo, Fecha_Alta, Fecha_Baja, Descripcion, Nro_Serie, PSerial_Nro, PSerial_Veloc, PSerial_Paridad, PSerial_BitsDatos, PSerial_ControlFlujo, PSerial_BitsParada, IP_Local, PC_Nombre, IP_Publico, Host_Publico, Observacion, Id_Ubicacion, Id_Producto)";
            xComando += " VALUES";
            xComando += " ( ";

            xComando += "@Activo, ";
            xComando += "@Fecha_Alta, ";
            xComando += "@Fecha_Baja, ";
            xComando += "@Descripcion, ";
            xComando += "@Nro_Serie, ";
            xComando += "@PSerial_Nro, ";
            xComando += "@PSerial_Veloc, ";
            xComando += "@PSerial_Paridad, ";
            xComando += "@PSerial_BitsDatos, ";
            xComando += "@PSerial_ControlFlujo, ";
            xComando += "@PSerial_BitsParada, ";
            xComando += "@IP_Local, ";
            xComando += "@PC_Nombre, ";
            xComando += "@IP_Publico, ";
            xComando += "@Host_Publico, ";
            xComando += "@Observacion, ";
            xComando += "@Id_Ubicacion, ";
            xComando += "@Id_Producto ";

            xComando += ")";

            // Conectar a la Base de Datos: string con "Provider, Source Server, Initial Catalog, User Id y Password"
            SqlConnection cnx = new SqlConnection(Conexion.strConexion);

            // Crear el comando
            SqlCommand comando = new SqlCommand(xComando, cnx);

            // Referenciar los campos para que oCommand traiga valores desde afuera
            comando.Parameters.AddWithValue("@Activo", Convert.ToInt32(pObjEntidad_Locker.Activo).ToString());
            // Dates are sent as yyyyMMdd text, so the time part is dropped: 14:30 on a day is
            // stored as 00:00 on that day. Actualizar_Locker differs, since it sends the full
            // DateTime. SQL Server reads this eight-digit form the same way under any language
            // setting.
            comando.Parameters.AddWithValue("@Fecha_Alta", pObjEntidad_Locker.Fecha_Alta.ToString("yyyyMMdd"));
            comando.Parameters.AddWithValue("@Fecha_Baja", pObjEntidad_Locker.Fecha_Baja.ToString("yyyyMMdd"));
            comando.Parameters.AddWithValue("@Descripcion", pObjEntidad_Locker.Descripcion ?? "");
            comando.Parameters.AddWithValue("@Nro_Serie", pObjEntidad_Locker.Nro_Serie ?? "");
            // Numbers and Activo are sent as strings, for example "42" or "1", and SQL Server
            // converts them to the column types. A value the column can't hold fails there as a
            // SqlException.
            comando.Parameters.AddWithValue("@PSerial_Nro", pObjEntidad_Locker.PSerial_Nro.ToString());
            comando.Parameters.AddWithValue("@PSerial_Veloc", pObjEntidad_Locker.PSerial_Veloc.ToString());
            comando.Parameters.AddWithValue("@PSerial_Paridad", pObjEntidad_Locker.PSerial_Paridad ?? "");
            comando.Parameters.AddWithValue("@PSerial_BitsDatos", pObjEntidad_Locker.PSerial_BitsDatos.ToString());
            comando.Parameters.AddWithValue("@PSerial_ControlFlujo", pObjEntidad_Locker.PSerial_ControlFlujo ?? "");
            comando.Parameters.AddWithValue("@PSerial_BitsParada", pObjEntidad_Locker.PSerial_BitsParada.ToString());
            comando.Parameters.AddWithValue("@IP_Local", pObjEntidad_Locker.IP_Local ?? "");
            comando.Parameters.AddWithValue("@PC_Nombre", pObjEntidad_Locker.PC_Nombre ?? "");
            comando.Parameters.AddWithValue("@IP_Publico", pObjEntidad_Locker.IP_Publico ?? "");
            comando.Parameters.AddWithValue("@Host_Publico", pObjEntidad_Locker.Host_Publico ?? "");
            comando.Parameters.AddWithValue("@Observacion", pObjEntidad_Locker.Observacion ?? "");
            comando.Parameters.AddWithValue("@Id_Ubicacion", pObjEntidad_Locker.Id_Ubicacion.ToString());
            comando.Parameters.AddWithValue("@Id_Producto", pObjEntidad_Locker.Id_Producto ?? "");

            // Abrir la conexión
            try
            {
                cnx.Open();       //abro la base de datos
                // The new row's Id_Locker is not read back. TraerLockerXId_Producto can find it
                // later by Id_Producto.
                comando.ExecuteNonQuery(); //ejecuto el SQL
            }
            catch (SqlException ex)
            {
                // In this method the message starts with the exception kind and then the class
                // name, the reverse of the other methods, which matters when searching logs.
                throw new System.Exception("Excepcion SQL. Clase: CapaDatos_Lockers. Metodo: Agregar_Locker. Detalle: " + ex.Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Excepcion GRAL. Clase: CapaDatos_Lockers. Metodo: Agregar_Locker. Detalle: " + ex.Message);
            }
            finally
            {
                if (cnx.State == ConnectionState.Open)
                    cnx.Close();
            }
        }
        //----------------------------------------------------------------------------------//
    }
}
