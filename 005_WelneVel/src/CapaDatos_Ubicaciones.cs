/*
 * Reads, fetches and writes location rows of the Ubicaciones table in SQL Server, using the shared
 * connection string in Conexion.strConexion. The two readers build the same SELECT with ISNULL
 * defaults and differ only in the WHERE column. TraerUbicaciones_Actualizadas_API first gets the
 * last processing date recorded for "Ubicaciones", posts it with the machine name to the
 * configured API, and turns the returned records into entities. It fills each entity's local
 * Id_Ubicacion by calling TraerUbicacionesXId_Cliente with the record's client id.
 * Actualizar_Ubicacion and Agregar_Ubicacion write one entity back through parameterized commands,
 * and each method's catch blocks rethrow failures as a plain Exception that keeps only the
 * original message text.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;
using System.Collections.Specialized;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net;

namespace WelneVel
{
    public class CapaDatos_Ubicaciones
    {
        /// <summary>
        /// Loads one location by its key into a new entity. If no row matches, the loop never runs
        /// and the freshly constructed entity is returned untouched rather than null. If several
        /// rows matched, each pass overwrites the same object, so the last row read would win.
        /// </summary>
        public CapaEntidad_Ubicaciones TraerUbicaciones(int pId_Ubicacion)
        {
            CapaEntidad_Ubicaciones vObjEntidadUbicacion = new CapaEntidad_Ubicaciones();
            DataTable vDatatable = new DataTable();
            string vSQL = "SELECT";
            vSQL = vSQL + " ISNULL(UB.Id_Ubicacion, 0) AS Id_Ubicacion,";
            vSQL = vSQL + " ISNULL(UB.Activo, 0) AS Activo,";
            // Style 120 cut to VARCHAR(10) yields the date as 'yyyy-mm-dd' with no time part, so a
            // stored value with a time of day comes back as midnight of the same day. A null date
            // becomes the fallback literal, which Convert.ToDateTime later parses like any other
            // date.
            vSQL = vSQL + " CONVERT(VARCHAR(10), ISNULL(UB.Fecha_Alta, '19000101'), 120) AS Fecha_Alta,";
            vSQL = vSQL + " CONVERT(VARCHAR(10), ISNULL(UB.Fecha_Baja, '19000101'), 120) AS Fecha_Baja,";
            vSQL = vSQL + " ISNULL(UB.Razon_Social, '') AS Razon_Social,";
            vSQL = vSQL + " ISNULL(UB.Direccion_Calle, '') AS Direccion_Calle,";
            // The column is returned as read and later passed through Convert.ToInt32. A null
            // becomes the text '0' and reads as 0. A value that is not a whole number throws a
            // FormatException, which surfaces through the general catch.
            vSQL = vSQL + " ISNULL(UB.Direccion_Nro, '0') AS Direccion_Nro,";
            vSQL = vSQL + " ISNULL(UB.Direccion_CP, '') AS Direccion_CP,";
            vSQL = vSQL + " ISNULL(UB.Localidad_Descrip, '') AS Localidad_Descrip,";
            vSQL = vSQL + " ISNULL(UB.Provincia_Descrip, '') AS Provincia_Descrip,";
            vSQL = vSQL + " ISNULL(UB.Pais_Descrip, '') AS Pais_Descrip,";
            // Observacion is converted to VARCHAR(8000) before the null check, so any longer text
            // comes back truncated to 8000 characters.
            vSQL = vSQL + " ISNULL(CONVERT(VARCHAR(8000), UB.Observacion), '') AS Observacion,";
            vSQL = vSQL + " ISNULL(UB.Id_Cliente, 0) AS Id_Cliente";
            vSQL = vSQL + " FROM Ubicaciones UB";
            vSQL = vSQL + " WHERE";
            // The id is an int, so the appended text holds only an optional sign and digits.
            vSQL = vSQL + " UB.Id_Ubicacion = " + pId_Ubicacion.ToString();

            try
            {
                SqlDataAdapter vDataAdapter = new SqlDataAdapter(vSQL, Conexion.strConexion);
                // Fill opens and closes the connection itself when it is not already open, so no
                // explicit Open or Close is needed here.
                vDataAdapter.Fill(vDatatable);

                // Columns are read by ordinal, so the order of the SELECT list must stay aligned
                // with indexes 0 to 12 below.
                foreach (DataRow vDr in vDatatable.Rows)
                {
                    vObjEntidadUbicacion.Id_Ubicacion = Convert.ToInt32(vDr[0]);
                    // Only a stored 1 maps to true. Zero, the ISNULL default and any other number
                    // all give false.
                    if (Convert.ToInt32(vDr[1]) == 1)
                    {
                        vObjEntidadUbicacion.Activo = true;
                    }
                    else
                    {
                        vObjEntidadUbicacion.Activo = false;
                    }
                    vObjEntidadUbicacion.Fecha_Alta = Convert.ToDateTime(vDr[2]);
                    vObjEntidadUbicacion.Fecha_Baja = Convert.ToDateTime(vDr[3]);
                    vObjEntidadUbicacion.Razon_Social = vDr[4].ToString();
                    vObjEntidadUbicacion.Direccion_Calle = vDr[5].ToString();
                    vObjEntidadUbicacion.Direccion_Nro = Convert.ToInt32(vDr[6]);
                    vObjEntidadUbicacion.Direccion_CP = vDr[7].ToString();
                    vObjEntidadUbicacion.Localidad_Descrip = vDr[8].ToString();
                    vObjEntidadUbicacion.Provincia_Descrip = vDr[9].ToString();
                    vObjEntidadUbicacion.Pais_Descrip = vDr[10].ToString();
                    vObjEntidadUbicacion.Observacion = vDr[11].ToString();
                    vObjEntidadUbicacion.Id_Cliente = Convert.ToInt32(vDr[12]);
                }
            }
            catch (SqlException ex)
            {
                // SqlException is caught before the general handler. Only its message text
                // survives; the original exception and its stack are not attached.
                throw new Exception("Clase: CapaDatos_Ubicaciones. Metodo: TraerUbicaciones. Excepcion SQL. Descripcion: " + ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("Clase: CapaDatos_Ubicaciones. Metodo: TraerUbicaciones. Excepcion GRAL. Descripcion: " + ex.Message);
            }

            return vObjEntidadUbicacion;
        }

        /// <summary>
        /// Runs the same query filtered by client instead of by location. There is no ORDER BY, so
        /// when a client has several locations the returned entity holds whichever row the server
        /// sends last. When the client has none, the returned entity is the untouched new instance.
        /// </summary>
        public CapaEntidad_Ubicaciones TraerUbicacionesXId_Cliente(int pId_Cliente)
        {
            CapaEntidad_Ubicaciones vObjEntidadUbicacion = new CapaEntidad_Ubicaciones();
            DataTable vDatatable = new DataTable();
            string vSQL = "SELECT";
            vSQL = vSQL + " ISNULL(UB.Id_Ubicacion, 0) AS Id_Ubicacion,";
            vSQL = vSQL + " ISNULL(UB.Activo, 0) AS Activo,";
            vSQL = vSQL + " CONVERT(VARCHAR(10), ISNULL(UB.Fecha_Alta, '19000101'), 120) AS Fecha_Alta,";
            vSQL = vSQL + " CONVERT(VARCHAR(10), ISNULL(UB.Fecha_Baja, '19000101'), 120) AS Fecha_Baja,";
            vSQL = vSQL + " ISNULL(UB.Razon_Social, '') AS Razon_Social,";
            vSQL = vSQL + " ISNULL(UB.Direccion_Calle, '') AS Direccion_Calle,";
            vSQL = vSQL + " ISNULL(UB.Direccion_Nro, '0') AS Direccion_Nro,";
            vSQL = vSQL + " ISNULL(UB.Direccion_CP, '') AS Direccion_CP,";
            vSQL = vSQL + " ISNULL(UB.Localidad_Descrip, '') AS Localidad_Descrip,";
            vSQL = vSQL + " ISNULL(UB.Provincia_Descrip, '') AS Provincia_Descrip,";
            vSQL = vSQL + " ISNULL(UB.Pais_Descrip, '') AS Pais_Descrip,";
            vSQL = vSQL + " ISNULL(CONVERT(VARCHAR(8000), UB.Observacion), '') AS Observacion,";
            vSQL = vSQL + " ISNULL(UB.Id_Cliente, 0) AS Id_Cliente";
            vSQL = vSQL + " FROM Ubicaciones UB";
            vSQL = vSQL + " WHERE";
            vSQL = vSQL + " UB.Id_Cliente = " + pId_Cliente.ToString();

            try
            {
                SqlDataAdapter vDataAdapter = new SqlDataAdapter(vSQL, Conexion.strConexion);
                vDataAdapter.Fill(vDatatable);

                foreach (DataRow vDr in vDatatable.Rows)
                {
                    vObjEntidadUbicacion.Id_Ubicacion = Convert.ToInt32(vDr[0]);
                    if (Convert.ToInt32(vDr[1]) == 1)
                    {
                        vObjEntidadUbicacion.Activo = true;
                    }
                    else
                    {
                        vObjEntidadUbicacion.Activo = false;
                    }
                    vObjEntidadUbicacion.Fecha_Alta = Convert.ToDateTime(vDr[2]);
                    vObjEntidadUbicacion.Fecha_Baja = Convert.ToDateTime(vDr[3]);
                    vObjEntidadUbicacion.Razon_Social = vDr[4].ToString();
                    vObjEntidadUbicacion.Direccion_Calle = vDr[5].ToString();
                    vObjEntidadUbicacion.Direccion_Nro = Convert.ToInt32(vDr[6]);
                    vObjEntidadUbicacion.Direccion_CP = vDr[7].ToString();
                    vObjEntidadUbicacion.Localidad_Descrip = vDr[8].ToString();
                    vObjEntidadUbicacion.Provincia_Descrip = vDr[9].ToString();
                    vObjEntidadUbicacion.Pais_Descrip = vDr[10].ToString();
                    vObjEntidadUbicacion.Observacion = vDr[11].ToString();
                    vObjEntidadUbicacion.Id_Cliente = Convert.ToInt32(vDr[12]);
                }
            }
            catch (SqlException ex)
            {
                throw new Exception("Clase: CapaDatos_Ubicaciones. Metodo: TraerUbicacionesXId_Cliente. Excepcion SQL. Descripcion: " + ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("Clase: CapaDatos_Ubicaciones. Metodo: TraerUbicacionesXId_Cliente. Excepcion GRAL. Descripcion: " + ex.Message);
            }

            return vObjEntidadUbicacion;
        }

        /// <summary>
        /// Returns the remote location records changed since the last recorded processing of
        /// "Ubicaciones". Each record is turned into an entity whose Id_Ubicacion comes from the
        /// local database. The result can be an empty list, and any failure along the way is
        /// rethrown with the stage's text.
        /// </summary>
        public List<CapaEntidad_Ubicaciones> TraerUbicaciones_Actualizadas_API(CapaEntidad_ConfiguracionesApp pObjConfigApp)
        {
            //Me armo un objeto Lista a devolver.-
            List<CapaEntidad_Ubicaciones> vListEntidadUbicaciones = new List<CapaEntidad_Ubicaciones>();

            string vStr_Api_URL = pObjConfigApp.Api_URL;
            string vStr_API_Token = pObjConfigApp.Api_Token;
            string vStrPC_Locker = Environment.MachineName;
            // A non-empty Debug_PC_Nombre replaces the real machine name in the request, so a
            // development machine can post as another PC.
            if (pObjConfigApp.Debug_PC_Nombre != "")
            {
                vStrPC_Locker = pObjConfigApp.Debug_PC_Nombre;
            }

            CapaDatos_Actualizaciones vDatosActualizacion = new CapaDatos_Actualizaciones();
            CapaEntidad_Actualizaciones vEntidadActualizacion = new CapaEntidad_Actualizaciones();
            vEntidadActualizacion = vDatosActualizacion.TraerUltimaActualizacion_x_Tabla("Ubicaciones");
            // The literal T is not a format specifier and is copied as is. For example, a
            // processing time of 14:05:09 ends the text in "T14:05:09", with the date part ahead
            // of it.
            string vStrFecha_Procesamiento = vEntidadActualizacion.Fecha_Procesamiento.ToString("yyyy-MM-ddTHH:mm:ss");

            //Llamada API
            WebClient vWC = new WebClient();
            NameValueCollection vNamepost = new NameValueCollection();

            byte[] vByteResponse = new byte[5000];
            string vStrResponse = "";
            string vStrResult_Data = "";

            //Preparo el Envio.-
            vNamepost["token"] = vStr_API_Token;
            // The form carries three fields: the token, this flag field and a JSON text built by
            // hand from the PC name and the since-date.
            vNamepost["smb_ubicaciones"] = "1";
            vNamepost["data"] =  "{\"pPC_Locker\":\"" + vStrPC_Locker + 
                                 "\",\"pFecha_Modif_Desde\":\"" + vStrFecha_Procesamiento + "\"}";

            try
            {
                // UploadValues sends the collection as a form-urlencoded POST and returns the raw
                // response body. An HTTP error status raises a WebException, which reaches the
                // general catch below.
                vByteResponse = vWC.UploadValues(vStr_Api_URL, "POST", vNamepost);

                //Devuelve en string la respuesta JSON
                vStrResponse = System.Text.Encoding.UTF8.GetString(vByteResponse);
                vStrResponse = vStrResponse.Trim();
                // Wrapping the trimmed body in brackets lets a single top-level object be read as
                // a one-element array of the status template. Properties in the body that the
                // template lacks are ignored by Json.NET, so the records do not disturb this first
                // pass.
                vStrResponse = "[" + vStrResponse + "]";

                //Transformo STRING en OBJECT
                var vObjResult = new[] { new { status = 0, message = "" } };
                // The template's field names and types (status as int, message as string) decide
                // which JSON properties are read.
                vObjResult = JsonConvert.DeserializeAnonymousType(vStrResponse, vObjResult);

                foreach (var rObj in vObjResult)
                {
                    // Any status other than 200 throws here. The outer catch then wraps that
                    // exception again, so its message ends up nested inside the general one.
                    if (rObj.status == 200)
                    {
                        // Records are parsed only when the raw body is longer than 39 bytes. A
                        // status 200 response at or under that size returns an empty list without
                        // error.
                        if (vByteResponse.Length > 39)
                        {
                            vStrResult_Data = System.Text.Encoding.UTF8.GetString(vByteResponse);
                            vStrResult_Data = vStrResult_Data.Trim();
                            // The trimmed response must start with an 8-character prefix that is
                            // followed at once by the record array. The array is read as JSON up
                            // to its own closing ']', so a text value such as Observacion may
                            // contain ']'.
                            vStrResult_Data = vStrResult_Data.Remove(0, 8);
                            // DateParseHandling.None keeps date values as the exact strings sent,
                            // so they reach the string Fecha_Alta and Fecha_Baja fields unchanged
                            // instead of being re-serialized in another date format.
                            vStrResult_Data = JToken.ReadFrom(new JsonTextReader(new StringReader(vStrResult_Data)) { DateParseHandling = DateParseHandling.None }).ToString();

                            //Transformo STRING en ARRAY
                            var vJsonResult = new[] { new {
                                                            // The template's property names must match the keys
                                                            // in each record. The street number arrives as Nro
                                                            // and is copied into Direccion_Nro further down. A
                                                            // key missing from a record leaves that field at its
                                                            // default: null for strings, 0 for numbers.
                                                            Razon_Social = "",
                                                            Activo = 0,
                                                            Fecha_Alta = "",
                                                            Fecha_Baja = "",
                                                            Direccion_Calle = "",
                                                            Nro = 0,
                                                            Direccion_CP = "",
                                                            Localidad_Descrip = "",
                                                            Provincia_Descrip = "",
                                                            Pais_Descrip = "",
                                                            Observacion = "",
                                                            Id_Cliente = 0
                            } };
                            // The extracted array text is bound to an array of the template type,
                            // one element per record.
                            vJsonResult = JsonConvert.DeserializeAnonymousType(vStrResult_Data, vJsonResult);

                            foreach (var robj in vJsonResult)
                            {
                                //Me armo el Objeto Entidad y recupero el Id_Ubicacion desde la Base de Datos.-
                                CapaEntidad_Ubicaciones vObjEntidadUbicacion = new CapaEntidad_Ubicaciones();
                                vObjEntidadUbicacion.Razon_Social = robj.Razon_Social;
                                // As in the database readers, only 1 counts as active.
                                if (robj.Activo == 1)
                                {
                                    vObjEntidadUbicacion.Activo = true;
                                }
                                else
                                {
                                    vObjEntidadUbicacion.Activo = false;
                                }
                                // An empty date leaves the entity's own default in place. A
                                // non-empty one is parsed with the current culture, and an
                                // unparsable value throws, which drops the whole batch through the
                                // outer catch.
                                if (robj.Fecha_Alta != "")
                                {
                                    vObjEntidadUbicacion.Fecha_Alta = Convert.ToDateTime(robj.Fecha_Alta);
                                }
                                if (robj.Fecha_Baja != "")
                                {
                                    vObjEntidadUbicacion.Fecha_Baja = Convert.ToDateTime(robj.Fecha_Baja);
                                }
                                vObjEntidadUbicacion.Direccion_Calle = robj.Direccion_Calle;
                                vObjEntidadUbicacion.Direccion_Nro = robj.Nro;
                                vObjEntidadUbicacion.Direccion_CP = robj.Direccion_CP;
                                vObjEntidadUbicacion.Localidad_Descrip = robj.Localidad_Descrip;
                                vObjEntidadUbicacion.Provincia_Descrip = robj.Provincia_Descrip;
                                vObjEntidadUbicacion.Pais_Descrip = robj.Pais_Descrip;
                                vObjEntidadUbicacion.Observacion = robj.Observacion;
                                vObjEntidadUbicacion.Id_Cliente = robj.Id_Cliente;
                                CapaEntidad_Ubicaciones vObjEntidad_Ubicacion_Aux = new CapaEntidad_Ubicaciones();
                                // Each record costs one database query. The local id is taken from
                                // whichever location the client lookup returns. A client with no
                                // local row gives the id held by a freshly constructed entity.
                                vObjEntidad_Ubicacion_Aux = this.TraerUbicacionesXId_Cliente(vObjEntidadUbicacion.Id_Cliente);
                                vObjEntidadUbicacion.Id_Ubicacion = vObjEntidad_Ubicacion_Aux.Id_Ubicacion;

                                //Agregar a la Lista
                                vListEntidadUbicaciones.Add(vObjEntidadUbicacion);
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("Clase: CapaDatos_Ubicaciones. Metodo: TraerUbicaciones_Actualizadas_API. Excepción Rta POST. Detalle: Status: " + rObj.status + " - Mensaje: " + rObj.message);
                    }
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Clase: CapaDatos_Ubicaciones. Metodo: TraerUbicaciones_Actualizadas_API. Excepción General. Detalle: " + ex.Message);
            }
            finally
            {
                // Dispose runs after both success and failure, so the WebClient is released even
                // when an exception is being rethrown.
                vWC.Dispose();
            }

            // The list is empty when the response was too short to hold records, or when it held
            // no records.
            return vListEntidadUbicaciones;
        }

        /// <summary>
        /// Matches on Id_Ubicacion, and the affected-row count is not checked, so an unknown Id
        /// changes nothing and raises no error. Null strings are sent as "", because AddWithValue
        /// with a null value sends no value and the command would fail.
        /// </summary>
        public void Actualizar_Ubicacion(CapaEntidad_Ubicaciones pObjEntidad_Ubicacion)
        {
            string vSQL = "UPDATE Ubicaciones ";
            vSQL = vSQL + "SET ";
            vSQL = vSQL + "Razon_Social = @Razon_Social, ";
            vSQL = vSQL + "Activo = @Activo, ";
            vSQL = vSQL + "Fecha_Alta = @Fecha_Alta, ";
            vSQL = vSQL + "Fecha_Baja = @Fecha_Baja, ";
            vSQL = vSQL + "Direccion_Calle = @Direccion_Calle, ";
            vSQL = vSQL + "Direccion_Nro = @Direccion_Nro, ";
            vSQL = vSQL + "Direccion_CP = @Direccion_CP, ";
            vSQL = vSQL + "Localidad_Descrip = @Localidad_Descrip, ";
            vSQL = vSQL + "Provincia_Descrip = @Provincia_Descrip, ";
            vSQL = vSQL + "Pais_Descrip = @Pais_Descrip, ";
            vSQL = vSQL + "Observacion = @Observacion, ";
            vSQL = vSQL + "Id_Cliente = @Id_Cliente ";
            vSQL = vSQL + "WHERE ";
            vSQL = vSQL + "Id_Ubicacion = @Id_Ubicacion";

            // The connection is opened only inside the try, and the finally block closes it only
            // if Open succeeded.
            SqlConnection vConexion = new SqlConnection(Conexion.strConexion);
            SqlCommand vSQL_Command = new SqlCommand(vSQL, vConexion);

            vSQL_Command.Parameters.AddWithValue("@Razon_Social", pObjEntidad_Ubicacion.Razon_Social ?? "");
            // The bool is sent as 1 or 0, matching how the readers turn only 1 back into true.
            vSQL_Command.Parameters.AddWithValue("@Activo", Convert.ToInt32(pObjEntidad_Ubicacion.Activo));
            // Dates go as DateTime values, so the parameter type is inferred from them and no
            // string format is involved, unlike in Agregar_Ubicacion.
            vSQL_Command.Parameters.AddWithValue("@Fecha_Alta", pObjEntidad_Ubicacion.Fecha_Alta);
            vSQL_Command.Parameters.AddWithValue("@Fecha_Baja", pObjEntidad_Ubicacion.Fecha_Baja);
            vSQL_Command.Parameters.AddWithValue("@Direccion_Calle", pObjEntidad_Ubicacion.Direccion_Calle ?? "");
            vSQL_Command.Parameters.AddWithValue("@Direccion_Nro", pObjEntidad_Ubicacion.Direccion_Nro);
            vSQL_Command.Parameters.AddWithValue("@Direccion_CP", pObjEntidad_Ubicacion.Direccion_CP ?? "");
            vSQL_Command.Parameters.AddWithValue("@Localidad_Descrip", pObjEntidad_Ubicacion.Localidad_Descrip ?? "");
            vSQL_Command.Parameters.AddWithValue("@Provincia_Descrip", pObjEntidad_Ubicacion.Provincia_Descrip ?? "");
            vSQL_Command.Parameters.AddWithValue("@Pais_Descrip", pObjEntidad_Ubicacion.Pais_Descrip ?? "");
            vSQL_Command.Parameters.AddWithValue("@Observacion", pObjEntidad_Ubicacion.Observacion ?? "");
            vSQL_Command.Parameters.AddWithValue("@Id_Cliente", pObjEntidad_Ubicacion.Id_Cliente);
            vSQL_Command.Parameters.AddWithValue("@Id_Ubicacion", pObjEntidad_Ubicacion.Id_Ubicacion);

            try
            {
                vConexion.Open();
                // The affected-row count returned here is discarded.
                vSQL_Command.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                throw new Exception("Clase: CapaDatos_Entregas. Metodo: Actualizar_Ubicacion. Excepcion SQL. Detalle: " + ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("Clase: CapaDatos_Entregas. Metodo: Actualizar_Ubicacion. Excepcion GRAL. Detalle: " + ex.Message);
            }
            finally
            {
                if (vConexion.State == ConnectionState.Open)
                {
                    vConexion.Close();
                }
            }
        }

        /// <summary>
        /// Inserts a new row from the entity. The column list leaves out Id_Ubicacion, so that
        /// value comes from the database and is not returned to the caller. Null strings are sent
        /// as "" for the same reason as in Actualizar_Ubicacion.
        /// </summary>
        public void Agregar_Ubicacion(CapaEntidad_Ubicaciones pObjEntidad_Ubicacion)
        {
            string vSQL = "INSERT INTO Ubicaciones";
            vSQL = vSQL + " (Razon_Social, Activo, Fecha_Alta, Fecha_Baja, Direccion_Calle, Direccion_Nro, Direccion_CP, Localidad_Descrip, Provincia_Descrip, Pais_Descrip, Observacion, Id_Cliente)";
            vSQL = vSQL + " VALUES";
            vSQL = vSQL + " ( "; 
            vSQL = vSQL + "@Razon_Social, ";
            vSQL = vSQL + "@Activo, ";
            vSQL = vSQL + "@Fecha_Alta, ";
            vSQL = vSQL + "@Fecha_Baja, ";
            vSQL = vSQL + "@Direccion_Calle, ";
            vSQL = vSQL + "@Direccion_Nro, ";
            vSQL = vSQL + "@Direccion_CP, ";
            vSQL = vSQL + "@Localidad_Descrip, ";
            vSQL = vSQL + "@Provincia_Descrip, ";
            vSQL = vSQL + "@Pais_Descrip, ";
            vSQL = vSQL + "@Observacion, ";
            vSQL = vSQL + "@Id_Cliente ";
            vSQL = vSQL + ")";

            SqlConnection vConexion = new SqlConnection(Conexion.strConexion);
            SqlCommand vCommandSql = new SqlCommand(vSQL, vConexion);

            vCommandSql.Parameters.AddWithValue("@Razon_Social", pObjEntidad_Ubicacion.Razon_Social ?? "");
            // Numeric values are passed as strings, so they become text parameters and SQL Server
            // converts them to the column types on insert. For example, true gives "1" and a
            // street number of 250 gives "250".
            vCommandSql.Parameters.AddWithValue("@Activo", Convert.ToInt32(pObjEntidad_Ubicacion.Activo).ToString());
            // The unseparated yyyyMMdd form is read by SQL Server the same way under any language
            // or date-format setting. It drops the time of day, so only the calendar date is
            // stored.
            vCommandSql.Parameters.AddWithValue("@Fecha_Alta", pObjEntidad_Ubicacion.Fecha_Alta.ToString("yyyyMMdd"));
            vCommandSql.Parameters.AddWithValue("@Fecha_Baja", pObjEntidad_Ubicacion.Fecha_Baja.ToString("yyyyMMdd"));
            vCommandSql.Parameters.AddWithValue("@Direccion_Calle", pObjEntidad_Ubicacion.Direccion_Calle ?? "");
            vCommandSql.Parameters.AddWithValue("@Direccion_Nro", pObjEntidad_Ubicacion.Direccion_Nro.ToString());
            vCommandSql.Parameters.AddWithValue("@Direccion_CP", pObjEntidad_Ubicacion.Direccion_CP ?? "");
            vCommandSql.Parameters.AddWithValue("@Localidad_Descrip", pObjEntidad_Ubicacion.Localidad_Descrip ?? "");
            vCommandSql.Parameters.AddWithValue("@Provincia_Descrip", pObjEntidad_Ubicacion.Provincia_Descrip ?? "");
            vCommandSql.Parameters.AddWithValue("@Pais_Descrip", pObjEntidad_Ubicacion.Pais_Descrip ?? "");
            vCommandSql.Parameters.AddWithValue("@Observacion", pObjEntidad_Ubicacion.Observacion ?? "");
            // Id_Cliente is stored as sent. Nothing here checks that the client exists or that it
            // has no other location.
            vCommandSql.Parameters.AddWithValue("@Id_Cliente", pObjEntidad_Ubicacion.Id_Cliente.ToString());

            try
            {
                vConexion.Open();
                // As in the update, the row count is not read, so a successful call gives no
                // confirmation beyond the absence of an exception.
                vCommandSql.ExecuteNonQuery();
            }
            catch (SqlException ex)
            {
                throw new Exception("Excepcion SQL. Clase: CapaDatos_Ubicaciones. Metodo: Agregar_Ubicacion. Detalle: " + ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("Excepcion GRAL. Clase: CapaDatos_Ubicaciones. Metodo: Agregar_Ubicacion. Detalle: " + ex.Message);
            }
            finally
            {
                // The connection is closed only when Open succeeded, so a failure to open does not
                // trigger a second error from Close.
                if (vConexion.State == ConnectionState.Open)
                {
                    vConexion.Close();
                }
            }
        }

    }
}
