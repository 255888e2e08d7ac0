/*
 * Reads and writes rows of the Lockers_Modulos table and turns a module list returned by the
 * remote API into module entities. TraerLockers_Modulos_Actualizados_API posts this machine's name
 * and the table's last processing date, checks the status in the reply and parses the module
 * array. For each module it resolves Id_Locker through CapaDatos_Lockers.TraerLockerXId_Producto
 * from the parent's product id, and Id_Modulo from the local module row with the same Id_Producto.
 * Because of this, a parent locker only yields its real key once it is stored in the local Lockers
 * table. Each method rethrows any failure as a plain Exception whose message names the class and
 * method.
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
    /// Has no fields. Each method works only from its arguments and Conexion.strConexion, so
    /// instances can be created for every call.
    /// </summary>
    public class CapaDatos_Lockers_Modulos
    {
        //----------------------------------------------------------------------------------//
        public CapaEntidad_Lockers_Modulos TraerLocker_ModuloXId_Producto(string pId_Producto)
        {
            // This entity is returned unchanged when no row matches, so a missing module gives the
            // entity's default Id_Modulo instead of null.
            CapaEntidad_Lockers_Modulos oL_Locker_Modulo = new CapaEntidad_Lockers_Modulos();
            DataTable dt = new DataTable();

            // ISNULL keeps DBNull away from Convert. The order of this list fixes the indexes
            // dr[0] to dr[8] read in the loop below.
            string xComando = "SELECT";
            xComando += " ISNULL(Id_Modulo, 0) AS Id_Modulo,";
            xComando += " ISNULL(Nro_Modulo, 0) AS Nro_Modulo,";
            xComando += " ISNULL(Activo, 0) AS Activo,";
            xComando += " ISNULL(Descripcion, '') AS Descripcion,";
            xComando += " ISNULL(Observacion, '') AS Observacion,";
            xComando += " ISNULL(Descrip_Corta, '') AS Descrip_Corta,";
            xComando += " ISNULL(Cmd_Estado, '') AS Cmd_Estado,";
            xComando += " ISNULL(Id_Locker, 0) AS Id_Locker,";
            xComando += " ISNULL(Id_Producto, '') AS Id_Producto";
            xComando += " FROM Lockers_Modulos";
            xComando += " WHERE";
            // A null argument is sent as "" and therefore matches rows whose Id_Producto is null
            // or empty.
            xComando += " ISNULL(Id_Producto, '') = @Id_Producto";

            try
            {
                SqlDataAdapter da = new SqlDataAdapter(xComando, Conexion.strConexion);
                da.SelectCommand.Parameters.AddWithValue("@Id_Producto", pId_Producto ?? "");
                da.Fill(dt);
                // Each matching row overwrites every field, so with duplicate Id_Producto values
                // the last row returned wins.
                foreach (DataRow dr in dt.Rows)
                {
                    oL_Locker_Modulo.Id_Modulo = Convert.ToInt32(dr[0]);
                    oL_Locker_Modulo.Nro_Modulo = Convert.ToInt32(dr[1]);
                    // Only a stored 1 is active. Any other number gives false.
                    if (Convert.ToInt32(dr[2]) == 1)
                    {
                        oL_Locker_Modulo.Activo = true;
                    }
                    else
                    {
                        oL_Locker_Modulo.Activo = false;
                    }
                    oL_Locker_Modulo.Descripcion = dr[3].ToString();
                    oL_Locker_Modulo.Observacion = dr[4].ToString();
                    oL_Locker_Modulo.Descrip_Corta = dr[5].ToString();
                    oL_Locker_Modulo.Cmd_Estado = dr[6].ToString();
                    oL_Locker_Modulo.Id_Locker = Convert.ToInt32(dr[7]);
                    oL_Locker_Modulo.Id_Producto = dr[8].ToString();
                }
            }
            catch (SqlException ex)
            {
                // SqlException is caught first so that database errors are labelled SQL. Only the
                // inner message is kept.
                throw new Exception("Clase: CapaDatos_Lockers_Modulos. Metodo: TraerLocker_ModuloXId_Producto. Excepcion SQL. Descripcion: " + ex.Message);
            }
            catch (Exception ex)
            {
                throw new Exception("Clase: CapaDatos_Lockers_Modulos. Metodo: TraerLocker_ModuloXId_Producto. Excepcion GRAL. Descripcion: " + ex.Message);
            }

            return oL_Locker_Modulo;
        }
        //----------------------------------------------------------------------------------//
        public List<CapaEntidad_Lockers_Modulos> TraerLockers_Modulos_Actualizados_API(CapaEntidad_ConfiguracionesApp pObjConfigApp)
        {
            // En este metodo se traen los MODULOS de un determinado PC de Locker
            // Se envia un objeto json a la API y trae info en formato json

            List<CapaEntidad_Lockers_Modulos> xLista_Lockers_Modulos = new List<CapaEntidad_Lockers_Modulos>();

            // API a la que le hago POST
            string xApi_URL = pObjConfigApp.Api_URL;
            string xApi_Token = pObjConfigApp.Api_Token;

            // PC_Nombre de esta Maquina/Locker
            string xPC_Locker = System.Environment.MachineName;
            // Any value other than "" replaces the machine name, so the API answers as if for that
            // locker PC.
            if (pObjConfigApp.Debug_PC_Nombre != "")
            {
                xPC_Locker = pObjConfigApp.Debug_PC_Nombre;
            }

            // Busco la fecha de ultima actualizacion para esta tabla
            CapaDatos_Actualizaciones objDatosAct = new CapaDatos_Actualizaciones();
            CapaEntidad_Actualizaciones objEntidadAct = new CapaEntidad_Actualizaciones();
            // The date is read from the "Lockers_Modulos" entry, which is kept apart from the
            // "Lockers" entry, so the two syncs can send different lower bounds.
            objEntidadAct = objDatosAct.TraerUltimaActualizacion_x_Tabla("Lockers_Modulos");
            string f_Procesam = objEntidadAct.Fecha_Procesamiento.ToString("yyyy-MM-ddTHH:mm:ss");

            //{"pPC_Locker":"1","pFecha_Modif_Desde":"2021-09-29T00:00:01"}
            WebClient httpClient = new WebClient();
            NameValueCollection parametersNVC = new NameValueCollection();

            byte[] xBytes = new Byte[5000];
            string json_results = "";
            string xDatos = "";
            parametersNVC["token"] = xApi_Token;
            // The marker field smb_lockers_modulos takes the place of smb_lockers. The token and
            // data fields are built exactly as in the locker sync.
            parametersNVC["smb_lockers_modulos"] = "1";
            parametersNVC["data"] = "{\"pPC_Locker\":\"" + xPC_Locker + "\",\"pFecha_Modif_Desde\":\"" + f_Procesam + "\"}";
            try
            {
                xBytes = httpClient.UploadValues(xApi_URL, "POST", parametersNVC);
                json_results = Encoding.UTF8.GetString(xBytes);
                json_results = json_results.Trim();
                // The brackets let a single reply object deserialize as a one-element array of
                // status and message.
                json_results = "[" + json_results + "]"; // Para convertirlo a LISTA

                // Control de los Status Obtenidos
                var objStatuses = new[] { new { status = 0, message = "" } };
                objStatuses = JsonConvert.DeserializeAnonymousType(json_results, objStatuses);

                // A non-200 status throws inside the try, so the caller sees it nested inside the
                // General message from the outer catch.
                foreach (var oStatuses in objStatuses)
                {
                    if (oStatuses.status == 200)
                    {
                        // The byte count is taken before trimming. A reply of 39 bytes or fewer
                        // yields an empty list.
                        if (xBytes.Length > 39)
                        // Solo si trajo mas de... caracteres, puedo tomar los datos necesarios, caso contrario solo "status"
                        {
                            xDatos = Encoding.UTF8.GetString(xBytes); // Guardo todos los VALORES que trajo el WS
                            xDatos = xDatos.Trim(); // Quito Espacios
                            // The module array must begin after the first 8 characters of the
                            // trimmed body. It is read as JSON up to its own closing ']', so a
                            // value may contain ']'.
                            xDatos = xDatos.Remove(0, 8); // Quito el inicio de la respuesta
                            // This shape has no date fields, so DateParseHandling.None only keeps
                            // date-looking strings, such as a Descripcion that resembles a date,
                            // as their original text.
                            xDatos = JToken.ReadFrom(new JsonTextReader(new StringReader(xDatos)) { DateParseHandling = DateParseHandling.None }).ToString(); // Solo la Lista, con su CORCHETE de CIERRE

                            // Datos a tomar de la API
                            var myLocker_Modulo = new[] {new {Id_Modulo = 0, Nro_Modulo=0,
                                                              Activo=0, Descripcion="", Observacion="", Descrip_Corta="", Cmd_Estado="",
                                                              Id_Producto_Locker="", Id_Producto=""}
                            };
                            // Items are bound by property name. A missing property leaves 0 or
                            // null, and a value of the wrong kind makes the call throw, which
                            // aborts the whole list.
                            myLocker_Modulo = JsonConvert.DeserializeAnonymousType(xDatos, myLocker_Modulo);

                            // Paso a Lista
                            foreach (var oLocker_Modulo in myLocker_Modulo)
                            {
                                // Traigo el/los Modulos
                                CapaEntidad_Lockers_Modulos objLocker_Modulo = new CapaEntidad_Lockers_Modulos();
                                // Nro_Modulo is copied as given. The two keys of the entity are
                                // filled further down from local lookups.
                                objLocker_Modulo.Nro_Modulo = oLocker_Modulo.Nro_Modulo;
                                if (oLocker_Modulo.Activo == 1)
                                {
                                    objLocker_Modulo.Activo = true;
                                }
                                else
                                {
                                    objLocker_Modulo.Activo = false;
                                }
                                objLocker_Modulo.Descripcion = oLocker_Modulo.Descripcion;
                                objLocker_Modulo.Observacion = oLocker_Modulo.Observacion;
                                objLocker_Modulo.Descrip_Corta = oLocker_Modulo.Descrip_Corta;
                                objLocker_Modulo.Cmd_Estado = oLocker_Modulo.Cmd_Estado;

                                // Id_Locker
                                CapaEntidad_Lockers objE_L = new CapaEntidad_Lockers();
                                CapaDatos_Lockers objD_L = new CapaDatos_Lockers();
                                // Id_Producto_Locker names the parent locker by its product id. If
                                // that locker is not yet in the local Lockers table, the module
                                // gets the default Id_Locker of an empty lookup, so the locker row
                                // must be stored first for the module to get the real key.
                                objE_L = objD_L.TraerLockerXId_Producto(oLocker_Modulo.Id_Producto_Locker);
                                objLocker_Modulo.Id_Locker = objE_L.Id_Locker;

                                objLocker_Modulo.Id_Producto = oLocker_Modulo.Id_Producto;

                                // Busco el Id_Modulo de este Id_Producto
                                CapaEntidad_Lockers_Modulos oE_LM = new CapaEntidad_Lockers_Modulos();
                                // The local module with the same Id_Producto supplies Id_Modulo,
                                // the key that Actualizar_Locker_Modulo matches on. With no local
                                // row, the value is the default of an empty lookup.
                                oE_LM = TraerLocker_ModuloXId_Producto(objLocker_Modulo.Id_Producto);
                                objLocker_Modulo.Id_Modulo = oE_LM.Id_Modulo;

                                // Agrego a la LISTA
                                xLista_Lockers_Modulos.Add(objLocker_Modulo);
                            }
                        }
                    }
                    else
                    {
                        throw new Exception("Clase: CapaDatos_Lockers_Modulos. Metodo: TraerLockers_Modulos_Actualizados_API. Excepción Rta POST. Detalle: Status: " + oStatuses.status + " - Mensaje: " + oStatuses.message);
                    }
                }

            }
            catch (Exception ex)
            {
                // Status errors, lookup errors and parse errors all end here and are wrapped once
                // more.
                throw new Exception("Clase: CapaDatos_Lockers_Modulos. Metodo: TraerLockers_Modulos_Actualizados_API. Excepción General. Detalle: " + ex.Message);
            }
            finally
            {
                // Runs on every path, so the WebClient is released before the list is returned or
                // the exception propagates.
                httpClient.Dispose();
            }

            // Devuelvo la lista
            return xLista_Lockers_Modulos;
        }
        //----------------------------------------------------------------------------------//
        public void Actualizar_Locker_Modulo(CapaEntidad_Lockers_Modulos pObjEntidad_Locker_Modulo)
        {
            // Creo la sentencia de actualizacion
            string xComando = "UPDATE Lockers_Modulos ";
            xComando += "SET ";
            xComando += "Nro_Modulo = @Nro_Modulo, ";
            xComando += "Activo = @Activo, ";
            xComando += "Descripcion = @Descripcion, ";
            xComando += "Observacion = @Observacion, ";
            xComando += "Descrip_Corta = @Descrip_Corta, ";
            xComando += "Cmd_Estado = @Cmd_Estado, ";
            xComando += "Id_Locker = @Id_Locker, ";
            xComando += "Id_Producto = @Id_Producto ";
            xComando += "WHERE ";
            // Id_Modulo is the only match key. A value that matches no row updates nothing and
            // raises no error.
            xComando += "Id_Modulo = @Id_Modulo";

            // Conectar a la Base de Datos: string con "Provider, Source Server, Initial Catalog, User Id y Password"
            SqlConnection cnx = new SqlConnection(Conexion.strConexion);

            // Crear el comando
            SqlCommand comando = new SqlCommand(xComando, cnx);

            // Referenciar los campos para que oCommand traiga valores desde afuera
            comando.Parameters.AddWithValue("@Nro_Modulo", pObjEntidad_Locker_Modulo.Nro_Modulo);
            // As in the insert, null strings become "", since a parameter with a null value is not
            // sent and the command would fail.
            comando.Parameters.AddWithValue("@Activo", Convert.ToInt32(pObjEntidad_Locker_Modulo.Activo));
            comando.Parameters.AddWithValue("@Descripcion", pObjEntidad_Locker_Modulo.Descripcion ?? "");
            comando.Parameters.AddWithValue("@Observacion", pObjEntidad_Locker_Modulo.Observacion ?? "");
            comando.Parameters.AddWithValue("@Descrip_Corta", pObjEntidad_Locker_Modulo.Descrip_Corta ?? "");
            comando.Parameters.AddWithValue("@Cmd_Estado", pObjEntidad_Locker_Modulo.Cmd_Estado ?? "");
            comando.Parameters.AddWithValue("@Id_Locker", pObjEntidad_Locker_Modulo.Id_Locker);
            comando.Parameters.AddWithValue("@Id_Producto", pObjEntidad_Locker_Modulo.Id_Producto ?? "");
            // SqlClient binds parameters by name, so the order in which they are added does not
            // matter.
            comando.Parameters.AddWithValue("@Id_Modulo", pObjEntidad_Locker_Modulo.Id_Modulo);

            // Abrir la conexión
            try
            {
                // Close in the finally block runs only when Open succeeded.
                cnx.Open();       //abro la base de datos
                comando.ExecuteNonQuery(); //ejecuto el SQL
            }
            catch (SqlException ex)
            {
                throw new System.Exception("Clase: CapaDatos_Lockers_Modulos. Metodo: Actualizar_Locker_Modulo. Excepcion SQL. Detalle: " + ex.Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Clase: CapaDatos_Lockers_Modulos. Metodo: Actualizar_Locker_Modulo. Excepcion GRAL. Detalle: " + ex.Message);
            }
            finally
            {
                if (cnx.State == ConnectionState.Open)
                    cnx.Close();
            }
        }
        //----------------------------------------------------------------------------------//    
        public void Agregar_Locker_Modulo(CapaEntidad_Lockers_Modulos pObjEntidad_Locker_Modulo)
        {
            // Creo la sentencia de inserción
            string xComando = "INSERT INTO Lockers_Modulos";
            // Id_Modulo is not inserted, so its value comes from the table definition.
            xComando += " (Nro_Modulo, Activo, Descripcion, Observacion, Descrip_Corta, Cmd_Estado, Id_Locker, Id_Producto)";
            xComando += " VALUES";
            xComando += " ( ";

            xComando += "@Nro_Modulo, ";
            xComando += "@Activo, ";
            xComando += "@Descripcion, ";
            xComando += "@Observacion, ";
            xComando += "@Descrip_Corta, ";
            xComando += "@Cmd_Estado, ";
            xComando += "@Id_Locker, ";
            xComando += "@Id_Producto ";

            xComando += ")";

            // Conectar a la Base de Datos: string con "Provider, Source Server, Initial Catalog, User Id y Password"
            SqlConnection cnx = new SqlConnection(Conexion.strConexion);

            // Crear el comando
            SqlCommand comando = new SqlCommand(xComando, cnx);

            // Referenciar los campos para que oCommand traiga valores desde afuera
            comando.Parameters.AddWithValue("@Nro_Modulo", pObjEntidad_Locker_Modulo.Nro_Modulo.ToString());
            // Numbers and Activo go as strings, for example "1" or "0", and SQL Server converts
            // them to the column types. A value a column can't hold fails as a SqlException.
            comando.Parameters.AddWithValue("@Activo", Convert.ToInt32(pObjEntidad_Locker_Modulo.Activo).ToString());
            comando.Parameters.AddWithValue("@Descripcion", pObjEntidad_Locker_Modulo.Descripcion ?? "");
            comando.Parameters.AddWithValue("@Observacion", pObjEntidad_Locker_Modulo.Observacion ?? "");
            comando.Parameters.AddWithValue("@Descrip_Corta", pObjEntidad_Locker_Modulo.Descrip_Corta ?? "");
            comando.Parameters.AddWithValue("@Cmd_Estado", pObjEntidad_Locker_Modulo.Cmd_Estado ?? "");
            comando.Parameters.AddWithValue("@Id_Locker", pObjEntidad_Locker_Modulo.Id_Locker.ToString());
            comando.Parameters.AddWithValue("@Id_Producto", pObjEntidad_Locker_Modulo.Id_Producto ?? "");

            // Abrir la conexión
            try
            {
                cnx.Open();       //abro la base de datos
                // The new Id_Modulo is not read back. TraerLocker_ModuloXId_Producto finds it
                // later by Id_Producto.
                comando.ExecuteNonQuery(); //ejecuto el SQL
            }
            catch (SqlException ex)
            {
                // Here the message begins with the exception kind, the reverse of the update and
                // lookup methods.
                throw new System.Exception("Excepcion SQL. Clase: CapaDatos_Lockers_Modulos. Metodo: Agregar_Locker_Modulo. Detalle: " + ex.Message);
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Excepcion GRAL. Clase: CapaDatos_Lockers_Modulos. Metodo: Agregar_Locker_Modulo. Detalle: " + ex.Message);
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
