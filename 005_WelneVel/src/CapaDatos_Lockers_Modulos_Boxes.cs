/*
 * Reads, writes and pulls remote updates for locker box rows in the Lockers_Modulos_Boxes table.
 * The lookup by product id turns one SQL row into an entity. The API method calls that lookup for
 * each box it receives, so each returned entity carries whatever Id_Box the local table holds for
 * that product. A module lookup in CapaDatos_Lockers_Modulos supplies Id_Modulo. The API request
 * only asks for changes since the last processing time that CapaDatos_Actualizaciones records for
 * this table. The update (keyed by Id_Box) and the insert write an entity back, and each opens and
 * closes its own connection from Conexion.strConexion.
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

namespace WelneVel
{
    /// <summary>Clase de operaciones de CapaEntidad_Lockers_Modulos_Boxes</summary>
    /// <remarks>La idea de esta clase es que solo contenga/maneje funciones. Nada de Campos o Propiedades</remarks>

    public class CapaDatos_Lockers_Modulos_Boxes
    {
        /// <summary>
        /// Returns the box whose Id_Producto equals pId_Producto, filled from a single query. If no
        /// row matches, the entity comes back as freshly constructed with nothing assigned. If
        /// several rows match, each one overwrites the same object, so the last row read wins. Any
        /// failure is rethrown as a plain Exception whose message names this class and method and
        /// keeps only the original message text.
        /// </summary>
        public CapaEntidad_Lockers_Modulos_Boxes TraerLocker_Modulo_BoxXId_Producto(string pId_Producto)
        {
            // Declaración de objetaos de las clases correspondientes (Entidades y Datos)
            // --------------------------------------------------------------------------

            CapaEntidad_Lockers_Modulos_Boxes LockModBoxEntidad = new CapaEntidad_Lockers_Modulos_Boxes();

            // Declaracion de variables locales
            // --------------------------------

            DataTable miDataTable = new DataTable();

            // Obtenemos la QUERY que ejecutaremos
            // -----------------------------------

            string pQUERY = "SELECT";
            // Every column is wrapped in ISNULL so the conversions below never meet DBNull:
            // numbers fall back to 0 and texts to an empty string.
            pQUERY += " ISNULL(Id_Box, 0) AS Id_Box,";
            pQUERY += " ISNULL(Bornera_Nro, 0) AS Bornera_Nro,";
            pQUERY += " ISNULL(Activo, 0) AS Activo,";
            pQUERY += " ISNULL(Descripcion, '') AS Descripcion,";
            pQUERY += " ISNULL(Estado, '') AS Estado,";
            pQUERY += " ISNULL(Alto, 0) AS Alto,";
            pQUERY += " ISNULL(Largo, 0) AS Largo,";
            pQUERY += " ISNULL(Ancho, 0) AS Ancho,";
            pQUERY += " ISNULL(Descrip_Corta, '') AS Descrip_Corta,";
            pQUERY += " ISNULL(Cmd_Apertura, '') AS Cmd_Apertura,";
            pQUERY += " ISNULL(Id_Modulo, 0) AS Id_Modulo,";
            pQUERY += " ISNULL(Id_Producto, '') AS Id_Producto";
            pQUERY += " FROM Lockers_Modulos_Boxes";
            pQUERY += " WHERE";
            // Comparing ISNULL(Id_Producto, '') lets rows with a NULL product id match an empty
            // search value, which is what a null argument becomes below.
            pQUERY += " ISNULL(Id_Producto, '') = @Id_Producto";

            try
            {
                SqlDataAdapter miAdapter = new SqlDataAdapter(pQUERY, Conexion.strConexion);
                // A null pId_Producto is sent as an empty string, because a parameter whose value
                // is null is not sent as SQL NULL and the query would fail for lack of a value.
                miAdapter.SelectCommand.Parameters.AddWithValue("@Id_Producto", pId_Producto ?? "");
                miAdapter.Fill(miDataTable);

                foreach (DataRow fila in miDataTable.Rows)
                {
                    // Columns are read by position, so the order of the SELECT list above must
                    // stay in step with these indexes.
                    LockModBoxEntidad.Id_Box = System.Convert.ToInt32(fila[0]);
                    LockModBoxEntidad.Bornera_Nro = System.Convert.ToInt32(fila[1]);

                    // Activo maps to true only for exactly 1; 0 or any other number gives false.
                    if (System.Convert.ToInt32(fila[2]) == 1)
                    {
                        LockModBoxEntidad.Activo = true;
                    }
                    else
                    {
                        LockModBoxEntidad.Activo = false;
                    }

                    LockModBoxEntidad.Descripcion = fila[3].ToString();
                    LockModBoxEntidad.Estado = fila[4].ToString();
                    // Alto, Largo and Ancho are read as decimals, and the ISNULL fallback of 0
                    // becomes 0m.
                    LockModBoxEntidad.Alto = System.Convert.ToDecimal(fila[5]);
                    LockModBoxEntidad.Largo = System.Convert.ToDecimal(fila[6]);
                    LockModBoxEntidad.Ancho = System.Convert.ToDecimal(fila[7]);
                    LockModBoxEntidad.Descrip_Corta = fila[8].ToString();
                    LockModBoxEntidad.Cmd_Apertura = fila[9].ToString();
                    LockModBoxEntidad.Id_Modulo = System.Convert.ToInt32(fila[10]);
                    LockModBoxEntidad.Id_Producto = fila[11].ToString();

                }//foreach (DataRow fila in miDataTable.Rows)

                // Retornamos el objeto con la información correspondiente
                // -------------------------------------------------------
            }
            catch (SqlException sqlex)
            {
                // Envio de EXCEPTION a la capa de LogicaNegocio
                // ---------------------------------------------

                throw new Exception("Clase: CapaDatos_Lockers_Modulos_Boxes. Metodo: TraerLocker_Modulo_BoxXId_Producto. Excepcion SQL. Descripcion: " + sqlex.Message);

            }
            catch (Exception gral)
            {
                // Envio de EXCEPTION a la capa de LogicaNegocio
                // ---------------------------------------------

                throw new Exception("Clase: CapaDatos_Lockers_Modulos_Boxes. Metodo: TraerLocker_Modulo_BoxXId_Producto. Excepcion GRAL. Descripcion: " + gral.Message);
            }

            return LockModBoxEntidad;

        }//public CapaEntidad_Lockers_Modulos_Boxes TraerLocker_Modulo_BoxXId_Producto(string pId_Producto)

        /// <summary>
        /// Asks the remote API for boxes changed since the last recorded processing of
        /// Lockers_Modulos_Boxes and returns them as entities, without writing anything to the
        /// database. The POST carries the token, the smb_lockers_modulos_boxs flag and a JSON data
        /// field. A status other than 200, or any parse, conversion or lookup error, is rethrown as
        /// an Exception naming this method. A status-200 reply of 39 bytes or fewer returns an
        /// empty list.
        /// </summary>
        public List<CapaEntidad_Lockers_Modulos_Boxes> TraerLockers_Modulos_Boxes_Actualizados_API(CapaEntidad_ConfiguracionesApp pObjConfigApp)
        {
            List<CapaEntidad_Lockers_Modulos_Boxes> lstRetorno = new List<CapaEntidad_Lockers_Modulos_Boxes>();

            // Obtenemos los datos de la API
            string pApi_URL = pObjConfigApp.Api_URL;
            string pApi_Token = pObjConfigApp.Api_Token;

            // Obtenemos el nombre de la máquina
            string pMaquina_Nombre = Environment.MachineName;
            // A non-empty Debug_PC_Nombre in the configuration replaces the real machine name, and
            // that name is what the request sends as pPC_Locker.
            if (pObjConfigApp.Debug_PC_Nombre != "")
            {
                pMaquina_Nombre = pObjConfigApp.Debug_PC_Nombre;
            }

            // Traemos la última Actualización
            CapaDatos_Actualizaciones lockActualizacionesMAN = new CapaDatos_Actualizaciones();
            CapaEntidad_Actualizaciones lockActualizacionesEnt = new CapaEntidad_Actualizaciones();
            // The cutoff comes from the last update logged for this table. Its Fecha_Procesamiento
            // is formatted below as year-month-dayThour:minute:second, with no offset or time zone
            // attached.
            lockActualizacionesEnt = lockActualizacionesMAN.TraerUltimaActualizacion_x_Tabla("Lockers_Modulos_Boxes");

            // Obtenemos la Fecha/Hora de la útlima actualización
            string pFecha_Modif_Desde = lockActualizacionesEnt.Fecha_Procesamiento.ToString("yyyy-MM-ddTHH:mm:ss");

            // Obtenemos los Lockers Actualizados desde la API
            // -----------------------------------------------
            WebClient wClient = new WebClient();
            System.Collections.Specialized.NameValueCollection POSTRequest = new System.Collections.Specialized.NameValueCollection();
            // This preallocated buffer is replaced by the array that UploadValues returns, so its
            // size plays no part in the length test below.
            byte[] bResponse = new byte[5000];
            string pResponse = "";
            string pResponseEst = "";
            POSTRequest["token"] = pApi_Token;
            POSTRequest["smb_lockers_modulos_boxs"] = "1";
            // The data field is a JSON object built by string concatenation, holding pPC_Locker
            // and pFecha_Modif_Desde as strings.
            POSTRequest["data"] = "{\"pPC_Locker\":\"" + pMaquina_Nombre + "\",\"pFecha_Modif_Desde\":\"" + pFecha_Modif_Desde + "\"}";

            try
            {
                // UploadValues sends the collection as a form-encoded POST and returns the raw
                // response bytes, which are then decoded as UTF-8 and trimmed.
                bResponse = wClient.UploadValues(pApi_URL, "POST", POSTRequest);
                pResponse = System.Text.Encoding.UTF8.GetString(bResponse);
                pResponse = pResponse.Trim();
                // Wrapping the reply in brackets turns a single JSON object into a one-element
                // array that matches the anonymous array template below. Only status and message
                // are bound at this step; any other properties, including the data block, are
                // ignored here.
                pResponse = "[" + pResponse + "]";

                var dataReponseAPI_Est = new[]
                {
                    new
                    {
                        status = 0,
                        message = "",
                    }
                };
                // Deserialización Anónima
                var responseAPIEst = JsonConvert.DeserializeAnonymousType(pResponse, dataReponseAPI_Est);

                foreach (var datosEst in responseAPIEst)
                {
                    // Only status 200 goes on to read data. Any other status throws with the API's
                    // message, and the outer catch wraps that exception again, so the final
                    // message carries both prefixes.
                    if (datosEst.status == 200)
                    {
                        // The length test uses the raw response bytes, before trimming. Replies of
                        // 39 bytes or fewer are treated as carrying no records and add nothing to
                        // the list.
                        if (bResponse.Length > 39)
                        {
                            pResponseEst = System.Text.Encoding.UTF8.GetString(bResponse);
                            pResponseEst = pResponseEst.Trim();

                            //Extraemos el bloque correspondiente
                            pResponseEst = pResponseEst.Remove(0, 8);
                            // After the first 8 characters of the trimmed reply are dropped, the
                            // reader parses the JSON value that starts there, and ToString writes
                            // it back as indented text. DateParseHandling.None keeps date-like
                            // strings as plain strings, so they pass through unchanged.
                            pResponseEst = JToken.ReadFrom(new JsonTextReader(new StringReader(pResponseEst)) { DateParseHandling = DateParseHandling.None }).ToString();

                            var dataResponseAPI = new[]
                            {
                                new
                                {
                                    // The template fixes the expected field names and types:
                                    // Bornera_Nro and Activo as numbers, the dimensions and both
                                    // product ids as strings. A field absent from a record arrives
                                    // as 0 for numbers and null for strings.
                                    Bornera_Nro = 0,
                                    Activo = 0,
                                    Descripcion = "",
                                    Alto = "",
                                    Largo = "",
                                    Ancho = "",
                                    Descrip_Corta = "",
                                    Cmd_Estado = "",
                                    Id_Producto_Modulo = "",
                                    Id_Producto = "",
                                }
                            };
                            // Deserialización Anónima
                            var responseAPIDatos = JsonConvert.DeserializeAnonymousType(pResponseEst, dataResponseAPI);

                            foreach (var datos in responseAPIDatos)
                            {
                                // Cargamos los datos del locker actualizado
                                CapaEntidad_Lockers_Modulos_Boxes itemLockerModuloBox = new CapaEntidad_Lockers_Modulos_Boxes();
                                itemLockerModuloBox.Bornera_Nro = datos.Bornera_Nro;

                                // Activo is true only when the API sends exactly 1.
                                if (datos.Activo == 1)
                                {
                                    itemLockerModuloBox.Activo = true;
                                }
                                else
                                {
                                    itemLockerModuloBox.Activo = false;
                                }

                                itemLockerModuloBox.Descripcion = datos.Descripcion;
                                // Dimensions arrive as strings and are parsed with the invariant
                                // culture, so "12.5" becomes 12.5 whatever the PC's decimal
                                // separator is. A null string gives 0, while an empty or
                                // non-numeric string throws FormatException, which ends the whole
                                // call through the outer catch.
                                itemLockerModuloBox.Alto = System.Convert.ToDecimal(datos.Alto, System.Globalization.CultureInfo.InvariantCulture);
                                itemLockerModuloBox.Largo = System.Convert.ToDecimal(datos.Largo, System.Globalization.CultureInfo.InvariantCulture);
                                itemLockerModuloBox.Ancho = System.Convert.ToDecimal(datos.Ancho, System.Globalization.CultureInfo.InvariantCulture);
                                itemLockerModuloBox.Descrip_Corta = datos.Descrip_Corta;
                                // The API's Cmd_Estado value is stored in Cmd_Apertura. Estado
                                // itself is not taken from the reply and stays at the entity's
                                // default.
                                itemLockerModuloBox.Cmd_Apertura = datos.Cmd_Estado;

                                CapaEntidad_Lockers_Modulos item_LockMod = new CapaEntidad_Lockers_Modulos();
                                CapaDatos_Lockers_Modulos datosItem_LockMod = new CapaDatos_Lockers_Modulos();

                                // Id_Modulo is resolved locally from the module's product id,
                                // which costs one database query per record.
                                item_LockMod = datosItem_LockMod.TraerLocker_ModuloXId_Producto(datos.Id_Producto_Modulo);

                                itemLockerModuloBox.Id_Modulo = item_LockMod.Id_Modulo;

                                CapaEntidad_Lockers_Modulos_Boxes item_LockModBox = new CapaEntidad_Lockers_Modulos_Boxes();
                                // Id_Box is looked up locally by the box's product id; when no
                                // local row matches, it is whatever a freshly constructed entity
                                // holds. A SQL error here arrives already wrapped by that method,
                                // inside this method's own prefix.
                                item_LockModBox = TraerLocker_Modulo_BoxXId_Producto(datos.Id_Producto);
                                itemLockerModuloBox.Id_Box = item_LockModBox.Id_Box;

                                itemLockerModuloBox.Id_Producto = datos.Id_Producto;

                                lstRetorno.Add(itemLockerModuloBox);

                            }//foreach (var datos in responseAPIDatos)
                        }//if (bResponse.Length > 39)
                    }//if (responseAPIEst.status.ToString() == "200")
                    else
                    {
                        // Envio de EXCEPTION a la capa de LogicaNegocio
                        // ---------------------------------------------
                        throw new Exception("Clase: CapaDatos_Lockers_Modulos. Metodo: TraerLockers_Modulos_Boxes_Actualizados_API. Excepción Rta POST. Detalle: Status: " + datosEst.status + " - Mensaje: " + datosEst.message);
                    }//else de if (responseAPIEst.status.ToString() == "200")
                }//foreach (var datosEst in responseAPIEst)

            }//Fin Try POST
            catch (Exception gral)
            {
                // Envio de EXCEPTION a la capa de LogicaNegocio
                // ---------------------------------------------

                throw new Exception("Clase: CapaDatos_Lockers_Modulos. Metodo: TraerLockers_Modulos_Boxes_Actualizados_API. Excepción General. Detalle: " + gral.Message);
            }//Fin CATCH POST
            finally
            {
                // The web client is disposed whether the request succeeded or threw.
                wClient.Dispose();
            }

            return lstRetorno;

        }//TraerLockers_Modulos_Boxes_Actualizados_API

        /// <summary>
        /// Overwrites every mapped column of the row whose Id_Box matches the entity, except
        /// Estado, which this statement leaves as it is. Activo is stored as 1 or 0, and null texts
        /// are written as empty strings. If no row has that Id_Box, nothing changes and no error is
        /// raised.
        /// </summary>
        public void Actualizar_Locker_Modulo_Box(CapaEntidad_Lockers_Modulos_Boxes pObjEntidad_Locker_Modulo_Box)
        {
            // SCRIPT
            // ------

            string strScript = "UPDATE Lockers_Modulos_Boxes ";
            strScript += "SET ";
            strScript += "Bornera_Nro = @Bornera_Nro, ";
            strScript += "Activo = @Activo, ";
            strScript += "Descripcion = @Descripcion, ";
            strScript += "Alto = @Alto, ";
            strScript += "Largo = @Largo, ";
            strScript += "Ancho = @Ancho, ";
            strScript += "Descrip_Corta = @Descrip_Corta, ";
            strScript += "Cmd_Apertura = @Cmd_Apertura, ";
            strScript += "Id_Modulo = @Id_Modulo, ";
            strScript += "Id_Producto = @Id_Producto ";
            strScript += "WHERE ";
            strScript += "Id_Box = @Id_Box";



            SqlConnection conn = new SqlConnection(Conexion.strConexion);
            SqlCommand cmd = new SqlCommand(strScript, conn);
            cmd.Parameters.AddWithValue("@Bornera_Nro", pObjEntidad_Locker_Modulo_Box.Bornera_Nro);
            cmd.Parameters.AddWithValue("@Activo", System.Convert.ToInt32(pObjEntidad_Locker_Modulo_Box.Activo));
            cmd.Parameters.AddWithValue("@Descripcion", pObjEntidad_Locker_Modulo_Box.Descripcion ?? "");
            cmd.Parameters.AddWithValue("@Alto", pObjEntidad_Locker_Modulo_Box.Alto);
            cmd.Parameters.AddWithValue("@Largo", pObjEntidad_Locker_Modulo_Box.Largo);
            cmd.Parameters.AddWithValue("@Ancho", pObjEntidad_Locker_Modulo_Box.Ancho);
            cmd.Parameters.AddWithValue("@Descrip_Corta", pObjEntidad_Locker_Modulo_Box.Descrip_Corta ?? "");
            cmd.Parameters.AddWithValue("@Cmd_Apertura", pObjEntidad_Locker_Modulo_Box.Cmd_Apertura ?? "");
            cmd.Parameters.AddWithValue("@Id_Modulo", pObjEntidad_Locker_Modulo_Box.Id_Modulo);
            cmd.Parameters.AddWithValue("@Id_Producto", pObjEntidad_Locker_Modulo_Box.Id_Producto ?? "");
            cmd.Parameters.AddWithValue("@Id_Box", pObjEntidad_Locker_Modulo_Box.Id_Box);

            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (SqlException sqlex)
            {
                // Envio de EXCEPTION a la capa de LogicaNegocio
                // ---------------------------------------------

                throw new Exception("Clase: CapaDatos_Lockers_Modulos_Boxes. Metodo: Actualizar_Locker_Modulo_Box. Excepcion SQL. Detalle: " + sqlex.Message);
            }
            catch (Exception gral)
            {
                // Envio de EXCEPTION a la capa de LogicaNegocio
                // ---------------------------------------------

                throw new Exception("Clase: CapaDatos_Lockers_Modulos_Boxes. Metodo: Actualizar_Locker_Modulo_Box. Excepcion GRAL. Detalle: " + gral.Message);
            }
            finally
            {
                // Close runs in finally so the connection is released whether the command
                // succeeded or threw. The state check skips it when Open itself failed.
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }

        }//public void Actualizar_Locker_Modulo_Box(CapaEntidad_Lockers_Modulos_Boxes pObjEntidad_Locker_Modulo_Box)

        /// <summary>
        /// Inserts a new box row from the entity. Id_Box is not in the column list, so its value is
        /// left to the table's definition. Estado is always written as the literal 'C' rather than
        /// taken from the entity. Activo is stored as 1 or 0, and null texts are written as empty
        /// strings.
        /// </summary>
        public void Agregar_Locker_Modulo_Box(CapaEntidad_Lockers_Modulos_Boxes pObjEntidad_Locker_Modulo_Box)
        {

            // SCRIPT
            // ------
            string strScript = "INSERT INTO Lockers_Modulos_Boxes";
            strScript += " (Bornera_Nro, Activo, Descripcion, Estado, Alto, Largo, Ancho, Descrip_Corta, Cmd_Apertura, Id_Modulo, Id_Producto)";
            strScript += " VALUES";
            strScript += " ( ";
            strScript += "@Bornera_Nro, ";
            strScript += "@Activo, ";
            strScript += "@Descripcion, ";
            strScript += "'C', ";
            strScript += "@Alto, ";
            strScript += "@Largo, ";
            strScript += "@Ancho, ";
            strScript += "@Descrip_Corta, ";
            strScript += "@Cmd_Apertura, ";
            strScript += "@Id_Modulo, ";
            strScript += "@Id_Producto ";
            strScript += ")";

            SqlConnection conn = new SqlConnection(Conexion.strConexion);
            SqlCommand cmd = new SqlCommand(strScript, conn);
            cmd.Parameters.AddWithValue("@Bornera_Nro", pObjEntidad_Locker_Modulo_Box.Bornera_Nro);
            cmd.Parameters.AddWithValue("@Activo", System.Convert.ToInt32(pObjEntidad_Locker_Modulo_Box.Activo));
            cmd.Parameters.AddWithValue("@Descripcion", pObjEntidad_Locker_Modulo_Box.Descripcion ?? "");
            cmd.Parameters.AddWithValue("@Alto", pObjEntidad_Locker_Modulo_Box.Alto);
            cmd.Parameters.AddWithValue("@Largo", pObjEntidad_Locker_Modulo_Box.Largo);
            cmd.Parameters.AddWithValue("@Ancho", pObjEntidad_Locker_Modulo_Box.Ancho);
            cmd.Parameters.AddWithValue("@Descrip_Corta", pObjEntidad_Locker_Modulo_Box.Descrip_Corta ?? "");
            cmd.Parameters.AddWithValue("@Cmd_Apertura", pObjEntidad_Locker_Modulo_Box.Cmd_Apertura ?? "");
            cmd.Parameters.AddWithValue("@Id_Modulo", pObjEntidad_Locker_Modulo_Box.Id_Modulo);
            cmd.Parameters.AddWithValue("@Id_Producto", pObjEntidad_Locker_Modulo_Box.Id_Producto ?? "");

            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (SqlException sqlex)
            {
                // Envio de EXCEPTION a la capa de LogicaNegocio
                // ---------------------------------------------

                throw new Exception("Excepcion SQL. Clase: CapaDatos_Lockers_Modulos_Boxes. Metodo: Agregar_Locker_Modulo_Box. Detalle: " + sqlex.Message);
            }
            catch (Exception gral)
            {
                // Envio de EXCEPTION a la capa de LogicaNegocio
                // ---------------------------------------------

                throw new Exception("Excepcion GRAL. Clase: CapaDatos_Lockers_Modulos_Boxes. Metodo: Agregar_Locker_Modulo_Box. Detalle: " + gral.Message);

            }
            finally
            {
                // The connection is closed here on success or failure, but only if Open got as far
                // as opening it.
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }

        }//public void Agregar_Locker_Modulo_Box(CapaEntidad_Lockers_Modulos_Boxes pObjEntidad_Locker_Modulo_Box)

    }
}
