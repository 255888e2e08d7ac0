/*
 * Reads, writes and pulls remote updates for people in the Personas table. The two lookups, by
 * Id_Persona and by Id_Cliente, each fill one entity and then fetch its functional unit by id
 * through CapaDatos_Unidad_Funcional. The API method requests people changed since the last
 * processing logged for Personas. For each one it resolves the functional unit by client reference
 * and the local Id_Persona through the Id_Cliente lookup, then returns the entities without saving
 * them. The update keys on Id_Persona, the insert leaves that id to the table, and each writer
 * opens and closes its own connection.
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
    /// <summary>Clase de operaciones de Personas</summary>
    /// <remarks>La idea de esta clase es que solo contenga/maneje funciones. Nada de Campos o Propiedades</remarks>

    public class CapaDatos_Personas
    {
        /// <summary>
        /// Returns the person with the given Id_Persona together with its Unidad_Funcional. When no
        /// row matches, the entity is returned as freshly constructed and no unit is fetched.
        /// Failures, including those of the unit lookup, are rethrown as Exception with this class
        /// and method in the message.
        /// </summary>
        public CapaEntidad_Personas TraerPersona(int pId_Persona)
        {
            // Declaración de objetaos de las clases correspondientes (Entidades y Datos)
            // --------------------------------------------------------------------------

            CapaEntidad_Personas PersonasEntidad = new CapaEntidad_Personas();

            CapaEntidad_Unidad_Funcional unidadFuncionalEnt = new CapaEntidad_Unidad_Funcional();
            CapaDatos_Unidad_Funcional unidadFuncionalMan = new CapaDatos_Unidad_Funcional();

            // Declaracion de variables locales
            // --------------------------------

            DataTable miDataTable = new DataTable();

            // Obtenemos la QUERY que ejecutaremos
            // -----------------------------------

            string pQUERY = "SELECT";
            // ISNULL gives every column a fallback, 0 for numbers and an empty string for texts,
            // so the conversions below never receive DBNull.
            pQUERY += " ISNULL(PE.Id_Persona, 0) AS Id_Persona,";
            pQUERY += " ISNULL(PE.Activo, 0) AS Activo,";
            // Dates are converted to text with style 120 and cut to 10 characters, giving
            // yyyy-mm-dd. A NULL date becomes 1900-01-01 through the '19000101' fallback.
            pQUERY += " CONVERT(VARCHAR(10), ISNULL(PE.Fecha_Alta, '19000101'), 120) AS Fecha_Alta,";
            pQUERY += " CONVERT(VARCHAR(10), ISNULL(PE.Fecha_Baja, '19000101'), 120) AS Fecha_Baja,";
            pQUERY += " ISNULL(PE.Apellido, '') AS Apellido,";
            pQUERY += " ISNULL(PE.Nombre, '') AS Nombre,";
            pQUERY += " ISNULL(PE.Email_Web, '') AS Email_Web,";
            pQUERY += " ISNULL(PE.Clave_Web, '') AS Clave_Web,";
            pQUERY += " ISNULL(PE.Observacion, '') AS Observacion,";
            // The column is aliased Id_Unid_Funcional, but it is read by position below, so only
            // its place in the list matters.
            pQUERY += " ISNULL(PE.Id_Unidad_Funcional, 0) AS Id_Unid_Funcional,";
            pQUERY += " ISNULL(PE.Id_Cliente, 0) AS Id_Cliente";
            pQUERY += " FROM Personas PE";
            pQUERY += " WHERE";
            pQUERY += " PE.Id_Persona = @Id_Persona";


            try
            {
                SqlDataAdapter miAdapter = new SqlDataAdapter(pQUERY, Conexion.strConexion);
                miAdapter.SelectCommand.Parameters.AddWithValue("@Id_Persona", pId_Persona);
                miAdapter.Fill(miDataTable);

                foreach (DataRow fila in miDataTable.Rows)
                {
                    // Columns are read by index, so these positions must match the SELECT order
                    // above.
                    PersonasEntidad.Id_Persona = System.Convert.ToInt32(fila[0]);

                    // Only an Activo of exactly 1 counts as true.
                    if (System.Convert.ToInt32(fila[1]) == 1)
                    {
                        PersonasEntidad.Activo = true;
                    }
                    else
                    {
                        PersonasEntidad.Activo = false;
                    }

                    // Convert.ToDateTime parses the yyyy-mm-dd text with the current culture. A
                    // NULL date therefore arrives as midnight, 1900-01-01.
                    PersonasEntidad.Fecha_Alta = System.Convert.ToDateTime(fila[2]);
                    PersonasEntidad.Fecha_Baja = System.Convert.ToDateTime(fila[3]);
                    PersonasEntidad.Apellido = fila[4].ToString();
                    PersonasEntidad.Nombre = fila[5].ToString();
                    PersonasEntidad.Email_Web = fila[6].ToString();
                    PersonasEntidad.Clave_Web = fila[7].ToString();
                    PersonasEntidad.Observacion = fila[8].ToString();
                    PersonasEntidad.Id_Unidad_Funcional = System.Convert.ToInt32(fila[9]);
                    PersonasEntidad.Id_Cliente = System.Convert.ToInt32(fila[10]);

                    // A second query fetches the functional unit by id for each row. With the
                    // ISNULL fallback, a missing unit id is still looked up as 0.
                    unidadFuncionalEnt = unidadFuncionalMan.TraerUnidad_Funcional(System.Convert.ToInt32(fila[9]));
                    PersonasEntidad.Unidad_Funcional = unidadFuncionalEnt;


                }//foreach (DataRow fila in miDataTable.Rows)

                // Retornamos el objeto con la información correspondiente
                // -------------------------------------------------------
            }
            catch (SqlException sqlex)
            {
                // Envio de EXCEPTION a la capa de LogicaNegocio
                // ---------------------------------------------

                throw new Exception("Clase: CapaDatos_Personas. Metodo: TraerPersona. Excepcion SQL. Descripcion: " + sqlex.Message);

            }
            catch (Exception gral)
            {
                // Envio de EXCEPTION a la capa de LogicaNegocio
                // ---------------------------------------------

                throw new Exception("Clase: CapaDatos_Personas. Metodo: TraerPersona. Excepcion GRAL. Descripcion: " + gral.Message);
            }

            return PersonasEntidad;


        }//TraerPersona

        /// <summary>
        /// Reads a person the same way as TraerPersona but filters by Id_Cliente. If several people
        /// share the client id, each row overwrites the same entity, and the last one read is
        /// returned together with that row's unit.
        /// </summary>
        public CapaEntidad_Personas TraerPersonaXId_Cliente(int pId_Cliente)
        {
            // Declaración de objetaos de las clases correspondientes (Entidades y Datos)
            // --------------------------------------------------------------------------

            CapaEntidad_Personas PersonasEntidad = new CapaEntidad_Personas();

            CapaEntidad_Unidad_Funcional unidadFuncionalEnt = new CapaEntidad_Unidad_Funcional();
            CapaDatos_Unidad_Funcional unidadFuncionalMan = new CapaDatos_Unidad_Funcional();

            // Declaracion de variables locales
            // --------------------------------

            DataTable miDataTable = new DataTable();

            // Obtenemos la QUERY que ejecutaremos
            // -----------------------------------

            string pQUERY = "SELECT";
            pQUERY += " ISNULL(PE.Id_Persona, 0) AS Id_Persona,";
            pQUERY += " ISNULL(PE.Activo, 0) AS Activo,";
            pQUERY += " CONVERT(VARCHAR(10), ISNULL(PE.Fecha_Alta, '19000101'), 120) AS Fecha_Alta,";
            pQUERY += " CONVERT(VARCHAR(10), ISNULL(PE.Fecha_Baja, '19000101'), 120) AS Fecha_Baja,";
            pQUERY += " ISNULL(PE.Apellido, '') AS Apellido,";
            pQUERY += " ISNULL(PE.Nombre, '') AS Nombre,";
            pQUERY += " ISNULL(PE.Email_Web, '') AS Email_Web,";
            pQUERY += " ISNULL(PE.Clave_Web, '') AS Clave_Web,";
            pQUERY += " ISNULL(PE.Observacion, '') AS Observacion,";
            pQUERY += " ISNULL(PE.Id_Unidad_Funcional, 0) AS Id_Unid_Funcional,";
            pQUERY += " ISNULL(PE.Id_Cliente, 0) AS Id_Cliente";
            pQUERY += " FROM Personas PE";
            pQUERY += " WHERE";
            // The filter compares Id_Cliente directly, so rows with a NULL Id_Cliente never match,
            // even for an argument of 0.
            pQUERY += " PE.Id_Cliente = @Id_Cliente";


            try
            {
                SqlDataAdapter miAdapter = new SqlDataAdapter(pQUERY, Conexion.strConexion);
                miAdapter.SelectCommand.Parameters.AddWithValue("@Id_Cliente", pId_Cliente);
                miAdapter.Fill(miDataTable);

                foreach (DataRow fila in miDataTable.Rows)
                {
                    PersonasEntidad.Id_Persona = System.Convert.ToInt32(fila[0]);

                    // Only an Activo of exactly 1 counts as true.
                    if (System.Convert.ToInt32(fila[1]) == 1)
                    {
                        PersonasEntidad.Activo = true;
                    }
                    else
                    {
                        PersonasEntidad.Activo = false;
                    }

                    PersonasEntidad.Fecha_Alta = System.Convert.ToDateTime(fila[2]);
                    PersonasEntidad.Fecha_Baja = System.Convert.ToDateTime(fila[3]);
                    PersonasEntidad.Apellido = fila[4].ToString();
                    PersonasEntidad.Nombre = fila[5].ToString();
                    PersonasEntidad.Email_Web = fila[6].ToString();
                    PersonasEntidad.Clave_Web = fila[7].ToString();
                    PersonasEntidad.Observacion = fila[8].ToString();
                    PersonasEntidad.Id_Unidad_Funcional = System.Convert.ToInt32(fila[9]);
                    PersonasEntidad.Id_Cliente = System.Convert.ToInt32(fila[10]);

                    // The unit lookup runs inside the try, so its failures come back wrapped with
                    // this method's name.
                    unidadFuncionalEnt = unidadFuncionalMan.TraerUnidad_Funcional(System.Convert.ToInt32(fila[9]));
                    PersonasEntidad.Unidad_Funcional = unidadFuncionalEnt;


                }//foreach (DataRow fila in miDataTable.Rows)

                // Retornamos el objeto con la información correspondiente
                // -------------------------------------------------------
            }
            catch (SqlException sqlex)
            {
                // Envio de EXCEPTION a la capa de LogicaNegocio
                // ---------------------------------------------

                throw new Exception("Clase: CapaDatos_Personas. Metodo: TraerPersonaXId_Cliente. Excepcion SQL. Descripcion: " + sqlex.Message);

            }
            catch (Exception gral)
            {
                // Envio de EXCEPTION a la capa de LogicaNegocio
                // ---------------------------------------------

                throw new Exception("Clase: CapaDatos_Personas. Metodo: TraerPersonaXId_Cliente. Excepcion GRAL. Descripcion: " + gral.Message);
            }

            return PersonasEntidad;


        }//TraerPersonaXId_Cliente

        /// <summary>
        /// Asks the API for people modified since the last processing logged for the Personas table
        /// and maps each record to an entity, without saving anything. The request follows the same
        /// shape as the box version but carries the smb_personas flag. A non-200 status, or any
        /// parse, conversion or lookup failure, ends the call with an Exception. A 200 reply of 39
        /// bytes or fewer yields an empty list.
        /// </summary>
        public List<CapaEntidad_Personas> TraerPersonas_Actualizadas_API(CapaEntidad_ConfiguracionesApp pObjConfigApp)
        {
            List<CapaEntidad_Personas> lstRetorno = new List<CapaEntidad_Personas>();

            // Obtenemos los datos de la API
            string pApi_URL = pObjConfigApp.Api_URL;

            string pApi_Token = pObjConfigApp.Api_Token;

            // Obtenemos el nombre de la máquina
            string pMaquina_Nombre = Environment.MachineName;
            // A non-empty Debug_PC_Nombre overrides the machine name sent as pPC_Locker.
            if (pObjConfigApp.Debug_PC_Nombre != "")
            {
                pMaquina_Nombre = pObjConfigApp.Debug_PC_Nombre;
            }

            // Traemos la última Actualización
            CapaDatos_Actualizaciones personasActualizacionesMAN = new CapaDatos_Actualizaciones();
            CapaEntidad_Actualizaciones personasActualizacionesEnt = new CapaEntidad_Actualizaciones();
            // The cutoff time is taken from the last update logged for the Personas table and sent
            // in the data field as pFecha_Modif_Desde.
            personasActualizacionesEnt = personasActualizacionesMAN.TraerUltimaActualizacion_x_Tabla("Personas");

            // Obtenemos la Fecha/Hora de la útlima actualización
            string pFecha_Modif_Desde = personasActualizacionesEnt.Fecha_Procesamiento.ToString("yyyy-MM-ddTHH:mm:ss");

            // Obtenemos los Personas Actualizadas desde la API
            // ------------------------------------------------
            WebClient wClient = new WebClient();
            System.Collections.Specialized.NameValueCollection POSTRequest = new System.Collections.Specialized.NameValueCollection();
            byte[] bResponse = new byte[5000];
            string pResponse = "";
            string pResponseEst = "";
            POSTRequest["token"] = pApi_Token;
            POSTRequest["smb_personas"] = "1";
            // The data field is a JSON object built by concatenation that carries the machine name
            // and the cutoff.
            POSTRequest["data"] = "{\"pPC_Locker\":\"" + pMaquina_Nombre + "\",\"pFecha_Modif_Desde\":\"" + pFecha_Modif_Desde + "\"}";

            try
            {
                // The POST is form-encoded; the returned bytes are decoded as UTF-8 and trimmed
                // before parsing.
                bResponse = wClient.UploadValues(pApi_URL, "POST", POSTRequest);
                pResponse = System.Text.Encoding.UTF8.GetString(bResponse);
                pResponse = pResponse.Trim();
                // Brackets turn the single reply object into a one-element array so it fits the
                // anonymous template. Only status and message are read at this step.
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
                    // Any status other than 200 throws with the API's message, and the outer catch
                    // wraps that exception again.
                    if (datosEst.status == 200)
                    {
                        // The threshold is checked on the untrimmed byte count. Shorter successful
                        // replies are treated as having no records.
                        if (bResponse.Length > 39)
                        {
                            pResponseEst = System.Text.Encoding.UTF8.GetString(bResponse);
                            pResponseEst = pResponseEst.Trim();

                            //Extraemos el bloque correspondiente
                            pResponseEst = pResponseEst.Remove(0, 8);
                            // The first 8 characters of the trimmed reply are dropped and the JSON
                            // value that follows is reparsed. DateParseHandling.None keeps
                            // Fecha_Alta and Fecha_Baja as raw strings instead of letting Json.NET
                            // turn them into dates.
                            pResponseEst = JToken.ReadFrom(new JsonTextReader(new StringReader(pResponseEst)) { DateParseHandling = DateParseHandling.None }).ToString();

                            var dataResponseAPI = new[]
                            {
                                new
                                {
                                    // Field names here must match the API's keys. A field absent
                                    // from a record arrives as null for strings and 0 for numbers.
                                    Apellido = "",
                                    Nombre = "",
                                    Activo = 0,
                                    Fecha_Alta = "",
                                    Fecha_Baja = "",
                                    Observacion = "",
                                    Id_Cliente = 0,
                                    Email_Web = "",
                                    Clave_Web = "",
                                    Id_Cliente_Ref_Unidad_Funcional = 0,
                                }
                            };
                            // Deserialización Anónima
                            var responseAPIDatos = JsonConvert.DeserializeAnonymousType(pResponseEst, dataResponseAPI);

                            foreach (var datos in responseAPIDatos)
                            {
                                // Cargamos los datos del Persona actualizado
                                CapaEntidad_Personas itemPersona = new CapaEntidad_Personas();

                                itemPersona.Apellido = datos.Apellido;
                                itemPersona.Nombre = datos.Nombre;
                                // Activo is true only when the API sends exactly 1.
                                if (datos.Activo == 1)
                                {
                                    itemPersona.Activo = true;
                                }
                                else
                                {
                                    itemPersona.Activo = false;
                                }

                                // A date is set only when the API sends a non-empty string; an
                                // empty date leaves the entity's own default. A null date is not
                                // equal to "", and Convert.ToDateTime of a null string returns
                                // DateTime.MinValue. Non-empty strings are parsed with the current
                                // culture.
                                if (datos.Fecha_Alta != "")
                                {
                                    itemPersona.Fecha_Alta = System.Convert.ToDateTime(datos.Fecha_Alta);
                                }

                                if (datos.Fecha_Baja != "")
                                {
                                    itemPersona.Fecha_Baja = System.Convert.ToDateTime(datos.Fecha_Baja);
                                }

                                itemPersona.Observacion = datos.Observacion;
                                // Id_Cliente is later used to match this record to a local person.
                                itemPersona.Id_Cliente = datos.Id_Cliente;
                                itemPersona.Email_Web = datos.Email_Web;
                                itemPersona.Clave_Web = datos.Clave_Web;

                                // Traemos la Unidad Funcional
                                CapaEntidad_Unidad_Funcional itemUniFuncional = new CapaEntidad_Unidad_Funcional();
                                CapaDatos_Unidad_Funcional unidadFuncionalMAN = new CapaDatos_Unidad_Funcional();
                                // The functional unit is found by the client reference the API
                                // sends, not by a unit id, and its Id_Unidad_Funcional is copied
                                // onto the person.
                                itemUniFuncional = unidadFuncionalMAN.TraerUnidad_FuncionalXId_Cliente(datos.Id_Cliente_Ref_Unidad_Funcional);
                                // Cargamos datos de la Unidad Funcional en la misma Persona
                                itemPersona.Unidad_Funcional = itemUniFuncional;
                                itemPersona.Id_Unidad_Funcional = itemUniFuncional.Id_Unidad_Funcional;

                                CapaEntidad_Personas itemPer = new CapaEntidad_Personas();
                                // Id_Persona comes from the local person with the same Id_Cliente,
                                // at one query per record. With no local match, it is whatever a
                                // freshly constructed entity holds.
                                itemPer = TraerPersonaXId_Cliente(itemPersona.Id_Cliente);

                                itemPersona.Id_Persona = itemPer.Id_Persona;

                                lstRetorno.Add(itemPersona);

                            }//foreach (var datos in responseAPIDatos)
                        }//if (bResponse.Length > 39)
                    }//if (responseAPIEst.status.ToString() == "200")
                    else
                    {
                        // Envio de EXCEPTION a la capa de LogicaNegocio
                        // ---------------------------------------------
                        throw new Exception("Clase: CapaDatos_Ubicaciones. Metodo: TraePersonas_Actualizadas_API. Excepción Rta POST. Detalle: Status: " + datosEst.status + " - Mensaje: " + datosEst.message);
                    }//else de if (responseAPIEst.status.ToString() == "200")
                }//foreach (var datosEst in responseAPIEst)

            }//Fin Try POST
            catch (Exception gral)
            {
                // Envio de EXCEPTION a la capa de LogicaNegocio
                // ---------------------------------------------

                throw new Exception("Clase: CapaDatos_Ubicaciones. Metodo: TraePersonas_Actualizadas_API. Excepción General. Detalle: " + gral.Message);
            }//Fin CATCH POST
            finally
            {
                // The web client is disposed on both the success and the failure path.
                wClient.Dispose();
            }

            return lstRetorno;

        }//TraerPersonas_Actualizadas_API

        /// <summary>
        /// Overwrites all mapped columns of the row whose Id_Persona matches. Unlike
        /// Agregar_Persona, the dates are sent with their time of day intact. Activo becomes 1 or 0
        /// and null texts become empty strings. An Id_Persona with no row changes nothing and
        /// raises no error.
        /// </summary>
        public void Actualizar_Persona(CapaEntidad_Personas pObjEntidad_Personas)
        {


            // SCRIPT
            // ------

            string strScript = "UPDATE Personas ";
            strScript += "SET ";
            strScript += "Activo = @Activo, ";
            strScript += "Fecha_Alta = @Fecha_Alta, ";
            strScript += "Fecha_Baja = @Fecha_Baja, ";
            strScript += "Apellido = @Apellido, ";
            strScript += "Nombre = @Nombre, ";
            strScript += "Email_Web = @Email_Web, ";
            strScript += "Clave_Web = @Clave_Web, ";
            strScript += "Observacion = @Observacion, ";
            strScript += "Id_Unidad_Funcional = @Id_Unidad_Funcional, ";
            strScript += "Id_Cliente = @Id_Cliente ";
            strScript += "WHERE ";
            strScript += "Id_Persona = @Id_Persona";



            SqlConnection conn = new SqlConnection(Conexion.strConexion);
            SqlCommand cmd = new SqlCommand(strScript, conn);
            cmd.Parameters.AddWithValue("@Activo", System.Convert.ToInt32(pObjEntidad_Personas.Activo));
            cmd.Parameters.AddWithValue("@Fecha_Alta", pObjEntidad_Personas.Fecha_Alta);
            cmd.Parameters.AddWithValue("@Fecha_Baja", pObjEntidad_Personas.Fecha_Baja);
            cmd.Parameters.AddWithValue("@Apellido", pObjEntidad_Personas.Apellido ?? "");
            cmd.Parameters.AddWithValue("@Nombre", pObjEntidad_Personas.Nombre ?? "");
            cmd.Parameters.AddWithValue("@Email_Web", pObjEntidad_Personas.Email_Web ?? "");
            cmd.Parameters.AddWithValue("@Clave_Web", pObjEntidad_Personas.Clave_Web ?? "");
            cmd.Parameters.AddWithValue("@Observacion", pObjEntidad_Personas.Observacion ?? "");
            cmd.Parameters.AddWithValue("@Id_Unidad_Funcional", pObjEntidad_Personas.Id_Unidad_Funcional);
            cmd.Parameters.AddWithValue("@Id_Cliente", pObjEntidad_Personas.Id_Cliente);
            cmd.Parameters.AddWithValue("@Id_Persona", pObjEntidad_Personas.Id_Persona);

            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (SqlException sqlex)
            {
                // Envio de EXCEPTION a la capa de LogicaNegocio
                // ---------------------------------------------

                throw new Exception("Clase: CapaDatos_Entregas. Metodo: Actualizar_Personas. Excepcion SQL. Detalle: " + sqlex.Message);
            }
            catch (Exception gral)
            {
                // Envio de EXCEPTION a la capa de LogicaNegocio
                // ---------------------------------------------

                throw new Exception("Clase: CapaDatos_Entregas. Metodo: Actualizar_Personas. Excepcion GRAL. Detalle: " + gral.Message);
            }
            finally
            {
                // The connection is released in finally, with the state check skipping it when
                // Open never succeeded.
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }//public void Actualizar_Persona(CapaEntidad_Personas pObjEntidad_Personas)

        /// <summary>
        /// Inserts a person from the entity. Id_Persona is not in the column list, so its value is
        /// left to the table's definition. Activo is stored as 1 or 0, and null texts are written
        /// as empty strings.
        /// </summary>
        public void Agregar_Persona(CapaEntidad_Personas pObjEntidad_Personas)
        {

            // SCRIPT
            // ------
            string strScript = "INSERT INTO Personas";
            strScript += " (Activo, Fecha_Alta, Fecha_Baja, Apellido, Nombre, Email_Web, Clave_Web, Observacion, Id_Unidad_Funcional, Id_Cliente)";
            strScript += " VALUES";
            strScript += " ( ";
            strScript += "@Activo, ";
            strScript += "@Fecha_Alta, ";
            strScript += "@Fecha_Baja, ";
            strScript += "@Apellido, ";
            strScript += "@Nombre, ";
            strScript += "@Email_Web, ";
            strScript += "@Clave_Web, ";
            strScript += "@Observacion, ";
            strScript += "@Id_Unidad_Funcional, ";
            strScript += "@Id_Cliente ";
            strScript += ")";

            SqlConnection conn = new SqlConnection(Conexion.strConexion);
            SqlCommand cmd = new SqlCommand(strScript, conn);
            cmd.Parameters.AddWithValue("@Activo", System.Convert.ToInt32(pObjEntidad_Personas.Activo));
            // Date drops the time of day, so a value at 14:30 is stored as midnight of the same
            // day; the update method does not do this.
            cmd.Parameters.AddWithValue("@Fecha_Alta", pObjEntidad_Personas.Fecha_Alta.Date);
            cmd.Parameters.AddWithValue("@Fecha_Baja", pObjEntidad_Personas.Fecha_Baja.Date);
            cmd.Parameters.AddWithValue("@Apellido", pObjEntidad_Personas.Apellido ?? "");
            cmd.Parameters.AddWithValue("@Nombre", pObjEntidad_Personas.Nombre ?? "");
            cmd.Parameters.AddWithValue("@Email_Web", pObjEntidad_Personas.Email_Web ?? "");
            cmd.Parameters.AddWithValue("@Clave_Web", pObjEntidad_Personas.Clave_Web ?? "");
            cmd.Parameters.AddWithValue("@Observacion", pObjEntidad_Personas.Observacion ?? "");
            cmd.Parameters.AddWithValue("@Id_Unidad_Funcional", pObjEntidad_Personas.Id_Unidad_Funcional);
            cmd.Parameters.AddWithValue("@Id_Cliente", pObjEntidad_Personas.Id_Cliente);

            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (SqlException sqlex)
            {
                // Envio de EXCEPTION a la capa de LogicaNegocio
                // ---------------------------------------------

                throw new Exception("Excepcion SQL. Clase: CapaDatos_Personas. Metodo: Agregar_Persona. Detalle: " + sqlex.Message);
            }
            catch (Exception gral)
            {
                // Envio de EXCEPTION a la capa de LogicaNegocio
                // ---------------------------------------------

                throw new Exception("Excepcion GRAL. Clase: CapaDatos_Personas. Metodo: Agregar_Persona. Detalle: " + gral.Message);

            }
            finally
            {
                // The connection closes here whether the insert succeeded or threw, but only if
                // Open succeeded.
                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
            }
        }//public void Agregar_Persona(CapaEntidad_Personas pObjEntidad_Personas)
    }
}
