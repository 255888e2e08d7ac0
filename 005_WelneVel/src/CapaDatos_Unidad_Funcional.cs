/*
 * Reads, inserts and updates rows of the Unidad_Funcional table in SQL Server, and pulls changed
 * units from a remote HTTP API. The two read methods run the same SELECT and differ only in the
 * WHERE filter. For each result row they also query CapaDatos_Ubicaciones to fill the Ubicacion
 * property. The API method posts the token and the last processing time recorded for this table,
 * parses the JSON reply, and calls TraerUnidad_FuncionalXId_Cliente for each item to copy the id
 * of the local unit with the same client. Each method rethrows failures as a plain Exception whose
 * message carries a class name, a method name and the inner message.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Specialized;

namespace WelneVel
{
    /// <summary>
    /// Keeps no state between calls. Each method builds its own adapter or connection from
    /// Conexion.strConexion, so instances can be created freely.
    /// </summary>
    public class CapaDatos_Unidad_Funcional
    {
        // TRAER UNIDAD FUNCIONAL ----------------------------------------------------------------
        public CapaEntidad_Unidad_Funcional TraerUnidad_Funcional(int pId_Unidad_Funcional)
        {
            // Returns a new entity filled from the row whose Id_Unidad_Funcional matches. If no
            // row matches, the freshly constructed entity comes back with none of its fields
            // assigned here.
            CapaEntidad_Unidad_Funcional wObjTraerUnidad_Funcional = new CapaEntidad_Unidad_Funcional();

            // The location is loaded through its own data class, once for each row read below.
            CapaDatos_Ubicaciones wobjDtUbicaciones = new CapaDatos_Ubicaciones();
            CapaEntidad_Ubicaciones wObjEntUbicaciones = new CapaEntidad_Ubicaciones();

            DataTable wDataTable = new DataTable();

            // Every column is wrapped in ISNULL so the conversions below never receive DBNull.
            // Rows are read by ordinal, so the SELECT order must stay aligned with indexes 0 to
            // 12.
            string wQuery = "SELECT";
            wQuery += " ISNULL(UF.Id_Unidad_Funcional, 0) AS Id_Unidad_Funcional,";
            wQuery += " ISNULL(UF.Activo, 0) AS Activo,";
            // Style 120 yields 'yyyy-mm-dd hh:mi:ss', and VARCHAR(10) keeps only the date part.
            // Any time of day is therefore dropped before Convert.ToDateTime, and a null becomes
            // the fallback day in the literal.
            wQuery += " CONVERT(VARCHAR(10), ISNULL(UF.Fecha_Alta, '19000101'), 120) AS Fecha_Alta,";
            wQuery += " CONVERT(VARCHAR(10), ISNULL(UF.Fecha_Baja, '19000101'), 120) AS Fecha_Baja,";
            
            wQuery += " ISNULL(UF.Razon_Social, '') AS Razon_Social,";
            wQuery += " ISNULL(UF.Email_Web, '') AS Email_Web,";
            wQuery += " ISNULL(UF.Clave_Web, '') AS Clave_Web,";

            wQuery += " ISNULL(UF.Direccion_Calle, '') AS Direccion_Calle,";
            // The default '0' keeps Convert.ToInt32 below working when the column is null. A
            // stored value that is not numeric makes that conversion throw, and the error surfaces
            // through the general catch.
            wQuery += " ISNULL(UF.Direccion_Nro, '0') AS Direccion_Nro,";
            wQuery += " ISNULL(UF.Direccion_CP, '') AS Direccion_CP,";

            // Observacion is converted to VARCHAR(8000) before ISNULL, so longer text is cut at
            // 8000 characters.
            wQuery += " ISNULL(CONVERT(VARCHAR(8000), UF.Observacion), '') AS Observacion,";

            wQuery += " ISNULL(UF.Id_Ubicacion, 0) AS Id_Ubicacion,";
            wQuery += " ISNULL(UF.Id_Cliente, 0) AS Id_Cliente";

            wQuery += " FROM Unidad_Funcional UF";

            wQuery += " WHERE";
            // The parameter is an int, so only an integer literal is appended to the filter.
            wQuery += " UF.Id_Unidad_Funcional = " + pId_Unidad_Funcional;

            try
            {
                // Creo DataAdapter con la query anterior
                SqlDataAdapter wDataAdapter = new SqlDataAdapter(wQuery, Conexion.strConexion);

                // Lleno DataTable con el resultado del query
                wDataAdapter.Fill(wDataTable);

                // Cargo Datos override a PlantillaEntidad
                foreach (DataRow filaActual in wDataTable.Rows)
                {
                    // Every row writes into the same entity, so if several rows arrive, the last
                    // one's values win.
                    wObjTraerUnidad_Funcional.Id_Unidad_Funcional = Convert.ToInt32(filaActual[0]);

                    // Only 1 counts as active. The ISNULL default 0, or any other value, gives
                    // false.
                    if (Convert.ToInt32(filaActual[1]) == 1)
                    {
                        wObjTraerUnidad_Funcional.Activo = true;
                    }
                    else
                    {
                        wObjTraerUnidad_Funcional.Activo = false;
                    }

                    wObjTraerUnidad_Funcional.Fecha_Alta = Convert.ToDateTime(filaActual[2]);
                    wObjTraerUnidad_Funcional.Fecha_Baja = Convert.ToDateTime(filaActual[3]);

                    wObjTraerUnidad_Funcional.Razon_Social = filaActual[4].ToString();
                    wObjTraerUnidad_Funcional.Email_Web = filaActual[5].ToString();
                    wObjTraerUnidad_Funcional.Clave_Web = filaActual[6].ToString();

                    wObjTraerUnidad_Funcional.Direccion_Calle = filaActual[7].ToString();
                    wObjTraerUnidad_Funcional.Direccion_Nro = Convert.ToInt32(filaActual[8]);
                    wObjTraerUnidad_Funcional.Direccion_CP = filaActual[9].ToString();

                    wObjTraerUnidad_Funcional.Observacion = filaActual[10].ToString();

                    wObjTraerUnidad_Funcional.Id_Ubicacion = Convert.ToInt32(filaActual[11]);
                    wObjTraerUnidad_Funcional.Id_Cliente = Convert.ToInt32(filaActual[12]);

                    // Column 11 is Id_Ubicacion. When it was null, the lookup still runs, with id
                    // 0.
                    wObjEntUbicaciones = wobjDtUbicaciones.TraerUbicaciones(Convert.ToInt32(filaActual[11]));
                    wObjTraerUnidad_Funcional.Ubicacion = wObjEntUbicaciones;

                }
            }
            catch (SqlException eSQL)
            {
                // Only the inner message is kept; the caught exception is not attached as
                // InnerException.
                throw new Exception("Clase: CapaDatos_Unidad_Funcional. Metodo: TraerUnidad_Funcional. Excepcion SQL. Descripcion: " + eSQL.Message);
            }
            catch (Exception eGral)
            {
                throw new Exception("Clase: CapaDatos_Unidad_Funcional. Metodo: TraerUnidad_Funcional. Excepcion GRAL. Descripcion: " + eGral.Message);
            }

            return wObjTraerUnidad_Funcional;
        }
        // TRAER UNIDAD FUNCIONAL X CLIENTE ----------------------------------------------------------------
        public CapaEntidad_Unidad_Funcional TraerUnidad_FuncionalXId_Cliente(int pId_Cliente)
        {
            // Uses the same mapping as TraerUnidad_Funcional, filtered by client instead of unit
            // id. A client with several units yields only the last row's values, and a client with
            // none yields a fresh entity.
            CapaEntidad_Unidad_Funcional wObjTraerUnidad_Funcional = new CapaEntidad_Unidad_Funcional();

            CapaDatos_Ubicaciones wobjDtUbicaciones = new CapaDatos_Ubicaciones();
            CapaEntidad_Ubicaciones wObjEntUbicaciones = new CapaEntidad_Ubicaciones();

            DataTable wDataTable = new DataTable();

            string wQuery = "SELECT";
            wQuery += " ISNULL(UF.Id_Unidad_Funcional, 0) AS Id_Unidad_Funcional,";
            wQuery += " ISNULL(UF.Activo, 0) AS Activo,";
            wQuery += " CONVERT(VARCHAR(10), ISNULL(UF.Fecha_Alta, '19000101'), 120) AS Fecha_Alta,";
            wQuery += " CONVERT(VARCHAR(10), ISNULL(UF.Fecha_Baja, '19000101'), 120) AS Fecha_Baja,";

            wQuery += " ISNULL(UF.Razon_Social, '') AS Razon_Social,";
            wQuery += " ISNULL(UF.Email_Web, '') AS Email_Web,";
            wQuery += " ISNULL(UF.Clave_Web, '') AS Clave_Web,";

            wQuery += " ISNULL(UF.Direccion_Calle, '') AS Direccion_Calle,";
            wQuery += " ISNULL(UF.Direccion_Nro, '0') AS Direccion_Nro,";
            wQuery += " ISNULL(UF.Direccion_CP, '') AS Direccion_CP,";

            wQuery += " ISNULL(CONVERT(VARCHAR(8000), UF.Observacion), '') AS Observacion,";

            wQuery += " ISNULL(UF.Id_Ubicacion, 0) AS Id_Ubicacion,";
            wQuery += " ISNULL(UF.Id_Cliente, 0) AS Id_Cliente";

            wQuery += " FROM Unidad_Funcional UF";

            wQuery += " WHERE";
            // pId_Cliente is an int, so only an integer literal is appended.
            wQuery += " UF.Id_Cliente = " + pId_Cliente;

            try
            {
                // Creo DataAdapter con la query anterior
                SqlDataAdapter wDataAdapter = new SqlDataAdapter(wQuery, Conexion.strConexion);

                // Lleno DataTable con el resultado del query
                wDataAdapter.Fill(wDataTable);

                // Cargo Datos override a PlantillaEntidad
                foreach (DataRow filaActual in wDataTable.Rows)
                {
                    wObjTraerUnidad_Funcional.Id_Unidad_Funcional = Convert.ToInt32(filaActual[0]);

                    if (Convert.ToInt32(filaActual[1]) == 1)
                    {
                        wObjTraerUnidad_Funcional.Activo = true;
                    }
                    else
                    {
                        wObjTraerUnidad_Funcional.Activo = false;
                    }

                    wObjTraerUnidad_Funcional.Fecha_Alta = Convert.ToDateTime(filaActual[2]);
                    wObjTraerUnidad_Funcional.Fecha_Baja = Convert.ToDateTime(filaActual[3]);

                    wObjTraerUnidad_Funcional.Razon_Social = filaActual[4].ToString();
                    wObjTraerUnidad_Funcional.Email_Web = filaActual[5].ToString();
                    wObjTraerUnidad_Funcional.Clave_Web = filaActual[6].ToString();

                    wObjTraerUnidad_Funcional.Direccion_Calle = filaActual[7].ToString();
                    wObjTraerUnidad_Funcional.Direccion_Nro = Convert.ToInt32(filaActual[8]);
                    wObjTraerUnidad_Funcional.Direccion_CP = filaActual[9].ToString();

                    wObjTraerUnidad_Funcional.Observacion = filaActual[10].ToString();

                    wObjTraerUnidad_Funcional.Id_Ubicacion = Convert.ToInt32(filaActual[11]);
                    wObjTraerUnidad_Funcional.Id_Cliente = Convert.ToInt32(filaActual[12]);

                    // Each matched row runs its own location query, even though only the last
                    // row's result survives.
                    wObjEntUbicaciones = wobjDtUbicaciones.TraerUbicaciones(Convert.ToInt32(filaActual[11]));
                    wObjTraerUnidad_Funcional.Ubicacion = wObjEntUbicaciones;

                }
            }
            catch (SqlException eSQL)
            {
                throw new Exception("Clase: CapaDatos_Unidad_Funcional. Metodo: TraerUnidad_FuncionalXId_Cliente. Excepcion SQL. Descripcion: " + eSQL.Message);
            }
            catch (Exception eGral)
            {
                throw new Exception("Clase: CapaDatos_Unidad_Funcional. Metodo: TraerUnidad_FuncionalXId_Cliente. Excepcion GRAL. Descripcion: " + eGral.Message);
            }

            return wObjTraerUnidad_Funcional;
        }
        // TRAER UNIDAD FUNCIONAL ACTUALIZADAS -----------------------------------------------------------
        public List<CapaEntidad_Unidad_Funcional> TraerUnidad_Funcional_Actualizadas_API(CapaEntidad_ConfiguracionesApp pObjConfigApp)
        {
            // Returns one entity per item in the API reply. The list is empty when the reply is
            // short or carries no items. Any failure is rethrown, so a partial list is never
            // returned.
            List<CapaEntidad_Unidad_Funcional> wListEntidad_Unidad_Funcional = new List<CapaEntidad_Unidad_Funcional>();

            string wStrApiURL = pObjConfigApp.Api_URL;
            string wStrApiToken = pObjConfigApp.Api_Token;

            // The request names the machine. A non-empty Debug_PC_Nombre from the configuration
            // replaces the real machine name.
            string wStrPCName = Environment.MachineName;
            if (pObjConfigApp.Debug_PC_Nombre != "")
            {
                wStrPCName = pObjConfigApp.Debug_PC_Nombre;
            }

            CapaDatos_Actualizaciones wObjDatosActualizaciones = new CapaDatos_Actualizaciones();
            CapaEntidad_Actualizaciones wObjEntidadActualizacion = new CapaEntidad_Actualizaciones();

            // The since-timestamp comes from the last update record stored for the
            // Unidad_Funcional table. Its Fecha_Procesamiento is formatted to whole seconds, with
            // a literal T and no offset.
            wObjEntidadActualizacion = wObjDatosActualizaciones.TraerUltimaActualizacion_x_Tabla("Unidad_Funcional");

            string wParFecha_Desde = wObjEntidadActualizacion.Fecha_Procesamiento.ToString("yyyy-MM-ddTHH:mm:ss");

            WebClient client = new WebClient();
            NameValueCollection wPostData = new NameValueCollection();
            Byte[] wResponse2Byte = new Byte[5000];
            string wResponseString = "";
            string wResponseStringFinal = "";

            // Three form fields are sent: the token, smb_unidades_funcionales set to "1", and
            // data, a small JSON object built by concatenating the PC name and the
            // since-timestamp.
            wPostData["token"] = wStrApiToken;
            wPostData["smb_unidades_funcionales"] = "1";
            wPostData["data"] = @"{""pPC_Locker"":""" + wStrPCName + @""",""pFecha_Modif_Desde"":""" + wParFecha_Desde + @"""}";

            try
            {
                // UploadValues sends the fields as a form-encoded POST and returns the raw body.
                // An HTTP error status raises a WebException, which the general catch below wraps.
                wResponse2Byte = client.UploadValues(wStrApiURL, "POST", wPostData);

                wResponseString = System.Text.Encoding.UTF8.GetString(wResponse2Byte);

                wResponseString = wResponseString.Trim();
                // The reply is a single object. Wrapping it in brackets lets it deserialize as a
                // one-element array of the status template.
                wResponseString = "[" + wResponseString + "]";

                // The template only fixes the property names and types. status and message are
                // read from the reply, other properties are ignored, and 1000 and "..." only serve
                // to give the types.
                var wObjDTStatus =
                new[] { new { status = 1000, message = "..." } };

                var wObjDTStatusResult = JsonConvert.DeserializeAnonymousType(wResponseString, wObjDTStatus);

                foreach (var wResultItem in wObjDTStatusResult)
                {
                    // Any status other than 200 throws. The array holds the one wrapped object, so
                    // a single non-200 reply aborts the whole call.
                    if (wResultItem.status == 200)
                    {
                        // A body of 39 bytes or fewer skips item parsing, so a 200 reply that
                        // short returns an empty list.
                        if (wResponse2Byte.Length > 39)
                        {
                            wResponseStringFinal = System.Text.Encoding.UTF8.GetString(wResponse2Byte);
                            wResponseStringFinal = wResponseStringFinal.Trim();

                            // Drops the first eight characters of the trimmed body. The remaining
                            // text must start with the JSON array of items for the read and
                            // deserialization below to succeed.
                            wResponseStringFinal = wResponseStringFinal.Remove(0, 8);

                            // Keeps the array as JSON up to its own closing ']', so a string
                            // value may contain ']'.
                            wResponseStringFinal = JToken.ReadFrom(new JsonTextReader(new StringReader(wResponseStringFinal)) { DateParseHandling = DateParseHandling.None }).ToString();

                            // Item template. Nro feeds Direccion_Nro, and Id_Cliente_Ubicacion is
                            // used only to look up the location. Activo, Nro, Id_Cliente and
                            // Id_Cliente_Ubicacion must convert to int, or deserialization aborts
                            // the call.
                            var wObjDTItem = new[] {new{ Razon_Social = "", Activo = 1, Fecha_Alta = "", Fecha_Baja = ""
                                , Direccion_Calle = "", Nro = 1234, Direccion_CP = "", Observacion = "", Id_Cliente = 1234
                                , Email_Web = "", Clave_Web = ""
                                , Id_Cliente_Ubicacion = 1}};

                            var wObjDataTableResult = JsonConvert.DeserializeAnonymousType(wResponseStringFinal, wObjDTItem);

                            foreach (var wResultItem2 in wObjDataTableResult)
                            {
                                CapaEntidad_Unidad_Funcional wEntidad_Unidad_Funcional = new CapaEntidad_Unidad_Funcional();

                                wEntidad_Unidad_Funcional.Razon_Social = wResultItem2.Razon_Social;

                                // Only 1 means active; any other number gives false.
                                if (wResultItem2.Activo == 1)
                                {
                                    wEntidad_Unidad_Funcional.Activo = true;
                                }
                                else
                                {
                                    wEntidad_Unidad_Funcional.Activo = false;
                                }

                                // An empty date string leaves the entity's own default date. A
                                // non-empty one is parsed by Convert.ToDateTime under the current
                                // culture, and a value it cannot parse aborts the whole call.
                                if (wResultItem2.Fecha_Alta != "")
                                { wEntidad_Unidad_Funcional.Fecha_Alta = Convert.ToDateTime(wResultItem2.Fecha_Alta); }
                                
                                if (wResultItem2.Fecha_Baja != "")
                                { wEntidad_Unidad_Funcional.Fecha_Baja = Convert.ToDateTime(wResultItem2.Fecha_Baja); }

                                wEntidad_Unidad_Funcional.Direccion_Calle = wResultItem2.Direccion_Calle;
                                wEntidad_Unidad_Funcional.Direccion_Nro = wResultItem2.Nro;
                                wEntidad_Unidad_Funcional.Direccion_CP = wResultItem2.Direccion_CP;
                                wEntidad_Unidad_Funcional.Observacion = wResultItem2.Observacion;
                                wEntidad_Unidad_Funcional.Id_Cliente = wResultItem2.Id_Cliente;
                                wEntidad_Unidad_Funcional.Email_Web = wResultItem2.Email_Web;
                                wEntidad_Unidad_Funcional.Clave_Web = wResultItem2.Clave_Web;

                                CapaEntidad_Ubicaciones pObjEntidad_Ubicaciones = new CapaEntidad_Ubicaciones();
                                CapaDatos_Ubicaciones objCapaDatosUbicaciones = new CapaDatos_Ubicaciones();
                                // The location is found by the client id in Id_Cliente_Ubicacion.
                                // Id_Ubicacion is then copied from whatever that lookup returns.
                                pObjEntidad_Ubicaciones = objCapaDatosUbicaciones.TraerUbicacionesXId_Cliente(wResultItem2.Id_Cliente_Ubicacion);
                                wEntidad_Unidad_Funcional.Ubicacion = pObjEntidad_Ubicaciones;
                                wEntidad_Unidad_Funcional.Id_Ubicacion = pObjEntidad_Ubicaciones.Id_Ubicacion;

                                CapaEntidad_Unidad_Funcional wObjEntidad_UnidadFuncional = new CapaEntidad_Unidad_Funcional();
                                // Looks up the local unit for the same client and copies its
                                // Id_Unidad_Funcional. A client with no local unit leaves the id
                                // of a freshly constructed entity. This adds one SQL query plus
                                // one location query per item.
                                wObjEntidad_UnidadFuncional = TraerUnidad_FuncionalXId_Cliente(wEntidad_Unidad_Funcional.Id_Cliente);
                                wEntidad_Unidad_Funcional.Id_Unidad_Funcional = wObjEntidad_UnidadFuncional.Id_Unidad_Funcional;

                                wListEntidad_Unidad_Funcional.Add(wEntidad_Unidad_Funcional);

                            }
                        }
                    }
                    else
                    {
                        // This exception is thrown inside the try, so the general catch below
                        // wraps it again and its message ends up behind a second prefix.
                        throw new Exception("Clase: CapaDatos_Ubicaciones. Metodo: TraerUnidad_Funcional_Actualizadas_API. Excepción Rta POST. Detalle: Status: " + wResultItem.status + " - Mensaje: " + wResultItem.message);
                    }
                }

            }
            catch (Exception eGral)
            {
                // Every failure arrives here as one general exception carrying only the message:
                // HTTP, JSON, date parsing, or the already wrapped errors from the nested lookups.
                throw new Exception("Clase: CapaDatos_Ubicaciones. Metodo: TraerUnidad_Funcional_Actualizadas_API. Excepción General. Detalle: " + eGral.Message);
            }
            finally
            {
                // The WebClient is disposed on every path, whether the call succeeds or fails.
                client.Dispose();
            }

            return wListEntidad_Unidad_Funcional;

        }
        // ACTUALIZAR -----------------------------------------------------------------
        public void Actualizar_Unidad_Funcional(CapaEntidad_Unidad_Funcional pObjEntidad_Unidad_Funcional)
        {
            // Overwrites every column of the row whose Id_Unidad_Funcional matches the entity's
            // id. With no matching row, ExecuteNonQuery changes nothing and no error is raised.
            String query = "UPDATE Unidad_Funcional ";
            query += "SET ";

            query += "Activo = @Activo, ";
            query += "Fecha_Alta = @Fecha_Alta, ";
            query += "Fecha_Baja = @Fecha_Baja, ";

            query += "Razon_Social = @Razon_Social, ";
            query += "Email_Web = @Email_Web, ";
            query += "Clave_Web = @Clave_Web, ";

            query += "Direccion_Calle = @Direccion_Calle, ";
            query += "Direccion_Nro = @Direccion_Nro, ";
            query += "Direccion_CP = @Direccion_CP, ";

            query += "Observacion = @Observacion, ";

            query += "Id_Ubicacion = @Id_Ubicacion, ";
            query += "Id_Cliente = @Id_Cliente ";

            query += "WHERE ";
            query += "Id_Unidad_Funcional = @Id_Unidad_Funcional";

            SqlConnection conection = new SqlConnection(Conexion.strConexion);
            SqlCommand command = new SqlCommand(query, conection);

            // Convert.ToInt32 turns the bool into 1 or 0. The dates are sent with their time of
            // day, whereas the insert below keeps only the date part.
            command.Parameters.AddWithValue("@Activo", Convert.ToInt32(pObjEntidad_Unidad_Funcional.Activo));
            command.Parameters.AddWithValue("@Fecha_Alta", pObjEntidad_Unidad_Funcional.Fecha_Alta);
            command.Parameters.AddWithValue("@Fecha_Baja", pObjEntidad_Unidad_Funcional.Fecha_Baja);

            // Null strings are sent as "": a parameter with a null value is not sent, and the
            // command would fail.
            command.Parameters.AddWithValue("@Razon_Social", pObjEntidad_Unidad_Funcional.Razon_Social ?? "");
            command.Parameters.AddWithValue("@Email_Web", pObjEntidad_Unidad_Funcional.Email_Web ?? "");
            command.Parameters.AddWithValue("@Clave_Web", pObjEntidad_Unidad_Funcional.Clave_Web ?? "");

            command.Parameters.AddWithValue("@Direccion_Calle", pObjEntidad_Unidad_Funcional.Direccion_Calle ?? "");
            command.Parameters.AddWithValue("@Direccion_Nro", pObjEntidad_Unidad_Funcional.Direccion_Nro);
            command.Parameters.AddWithValue("@Direccion_CP", pObjEntidad_Unidad_Funcional.Direccion_CP ?? "");

            command.Parameters.AddWithValue("@Observacion", pObjEntidad_Unidad_Funcional.Observacion ?? "");

            command.Parameters.AddWithValue("@Id_Ubicacion", pObjEntidad_Unidad_Funcional.Id_Ubicacion);
            command.Parameters.AddWithValue("@Id_Cliente", pObjEntidad_Unidad_Funcional.Id_Cliente);

            command.Parameters.AddWithValue("@Id_Unidad_Funcional", pObjEntidad_Unidad_Funcional.Id_Unidad_Funcional);

            try
            {
                // Open sits inside the try, so a connection failure also goes through the
                // SqlException wrapping.
                conection.Open();
                command.ExecuteNonQuery();

            }
            catch (SqlException eSQL)
            {
                throw new Exception("Clase: CapaDatos_Entregas. Metodo: Actualizar_Unidad_Funcional. Excepcion SQL. Detalle: " + eSQL.Message);
            }
            catch (Exception eGra)
            {
                throw new Exception("Clase: CapaDatos_Entregas. Metodo: Actualizar_Unidad_Funcional. Excepcion GRAL. Detalle: " + eGra.Message);
            }
            finally
            {
                // Closes the connection only if it was opened. This finally also runs after a
                // catch rethrows.
                if (conection.State == ConnectionState.Open)
                {
                    conection.Close();
                }
            }

        }
        // AGREGAR -----------------------------------------------------------------
        public void Agregar_Unidad_Funcional(CapaEntidad_Unidad_Funcional pObjEntidad_Unidad_Funcional)
        {

            // Inserts one new row from the entity. Id_Unidad_Funcional is not in the column list,
            // so the entity's own id is never sent and the new row's id is left to the database.
            string wQuery = "INSERT INTO Unidad_Funcional";
            wQuery += " (Activo, Fecha_Alta, Fecha_Baja, Razon_Social, Email_Web, Clave_Web, Direccion_Calle, Direccion_Nro, Direccion_CP, Observacion, Id_Ubicacion, Id_Cliente)";
            wQuery += " VALUES";
            wQuery += " ( ";
            wQuery += "@Activo, ";
            wQuery += "@Fecha_Alta, ";
            wQuery += "@Fecha_Baja, ";
            wQuery += "@Razon_Social, ";
            wQuery += "@Email_Web, ";
            wQuery += "@Clave_Web, ";
            wQuery += "@Direccion_Calle, ";
            wQuery += "@Direccion_Nro, ";
            wQuery += "@Direccion_CP, ";
            wQuery += "@Observacion, ";
            wQuery += "@Id_Ubicacion, ";
            wQuery += "@Id_Cliente ";
            wQuery += ")";

            SqlConnection conection = new SqlConnection(Conexion.strConexion);
            SqlCommand command = new SqlCommand(wQuery, conection);

            command.Parameters.AddWithValue("@Activo", Convert.ToInt32(pObjEntidad_Unidad_Funcional.Activo));
            // .Date truncates to midnight, so only the day is stored. The update above sends the
            // full DateTime instead.
            command.Parameters.AddWithValue("@Fecha_Alta", pObjEntidad_Unidad_Funcional.Fecha_Alta.Date);
            command.Parameters.AddWithValue("@Fecha_Baja", pObjEntidad_Unidad_Funcional.Fecha_Baja.Date);
            // Null strings go in as "", as in the update, so these text columns receive empty
            // strings rather than NULL.
            command.Parameters.AddWithValue("@Razon_Social", pObjEntidad_Unidad_Funcional.Razon_Social ?? "");
            command.Parameters.AddWithValue("@Email_Web", pObjEntidad_Unidad_Funcional.Email_Web ?? "");
            command.Parameters.AddWithValue("@Clave_Web", pObjEntidad_Unidad_Funcional.Clave_Web ?? "");
            command.Parameters.AddWithValue("@Direccion_Calle", pObjEntidad_Unidad_Funcional.Direccion_Calle ?? "");
            command.Parameters.AddWithValue("@Direccion_Nro", pObjEntidad_Unidad_Funcional.Direccion_Nro);
            command.Parameters.AddWithValue("@Direccion_CP", pObjEntidad_Unidad_Funcional.Direccion_CP ?? "");
            command.Parameters.AddWithValue("@Observacion", pObjEntidad_Unidad_Funcional.Observacion ?? "");
            command.Parameters.AddWithValue("@Id_Ubicacion", pObjEntidad_Unidad_Funcional.Id_Ubicacion);
            command.Parameters.AddWithValue("@Id_Cliente", pObjEntidad_Unidad_Funcional.Id_Cliente);

            try
            {
                conection.Open();
                command.ExecuteNonQuery();
            }
            catch (SqlException eSQL)
            {
                // Here the exception kind comes first in the message, before the class and method
                // names.
                throw new System.Exception("Excepcion SQL. Clase: CapaDatos_Unidad_Funcional. Metodo: Agregar_Unidad_Funcional. Detalle: " + eSQL.Message);
            }
            catch (Exception eGra)
            {
                throw new System.Exception("Excepcion GRAL. Clase: CapaDatos_Unidad_Funcional. Metodo: Agregar_Unidad_Funcional. Detalle: " + eGra.Message);
            }
            finally
            {
                if (conection.State == ConnectionState.Open)
                {
                    conection.Close();
                }
            }

        }
    }
}
