/*
 * Moves pending locker deliveries between the SQL Server database and a remote HTTP API. Two
 * queries pick Entregas rows that are linked to Actualizaciones records. TraerPendientesEmail
 * finds deliveries not yet sent (Tabla 'ENTREGAS', no Id_Trans_Rem).
 * TraerRetiradas_PendientesInforme finds withdrawn deliveries not yet reported (Tabla
 * 'ENTREGAS_RETIRADAS', Actualizaciones.Estado not 'S'). Each returned entity goes to the matching
 * Informar method, which POSTs it using the URL and token from CapaEntidad_ConfiguracionesApp and,
 * unless an exception occurs, writes the outcome back through the private actualizar methods.
 * Those writes are what remove a delivery from the next run of its query.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using Newtonsoft.Json;
using System.Collections.Specialized;
using System.Net;
using System.Text;

namespace WelneVel
{
    public class CapaDatos_Entregas
    {

        /// <summary>
        /// Builds one entity per joined row. An Entrega linked to several 'ENTREGAS'
        /// Actualizaciones rows is returned once per link, each time with its own Id_Actualizacion.
        /// Person data is loaded with a separate TraerPersona call for each row. Returns an empty
        /// list when nothing matches.
        /// </summary>
        public List<CapaEntidad_Entregas> TraerPendientesEmail()
        {
            List<CapaEntidad_Entregas> objLstEntidad_Entregas = new List<CapaEntidad_Entregas>();
            CapaDatos_Personas objDatos_Personas = new CapaDatos_Personas();
            CapaEntidad_Personas objPersonas = new CapaEntidad_Personas();
            DataTable dt_Datos = new DataTable();
            string strConsultaSQL = "SELECT";
            strConsultaSQL += " ISNULL(EN.Id_Entrega, 0) AS Id_Entrega,";
            strConsultaSQL += " ISNULL(EN.Estado, 0) AS Estado,";
            strConsultaSQL += " ISNULL(EN.Clave, '') AS Clave,";
            // NULL dates are replaced by 19000101 before formatting, so Convert.ToDateTime below
            // yields 1900-01-01 00:00:00 instead of failing on DBNull. That value marks a missing
            // date in the entity.
            strConsultaSQL += " CONVERT(VARCHAR(20), ISNULL(EN.Fecha_Generacion, '19000101'), 120) AS Fecha_Generacion,";
            strConsultaSQL += " CONVERT(VARCHAR(20), ISNULL(EN.Fecha_Retiro, '19000101'), 120) AS Fecha_Retiro,";
            strConsultaSQL += " CONVERT(VARCHAR(20), ISNULL(EN.Fecha_Venc, '19000101'), 120) AS Fecha_Venc,";
            strConsultaSQL += " CONVERT(VARCHAR(20), ISNULL(EN.Fecha_Anulacion, '19000101'), 120) AS Fecha_Anulacion,";
            strConsultaSQL += " ISNULL(EN.Email, '') AS Email,";
            strConsultaSQL += " ISNULL(EN.Id_Box, 0) AS Id_Box,";
            strConsultaSQL += " ISNULL(EN.Id_Persona, 0) AS Id_Persona,";
            strConsultaSQL += " ISNULL(EN.Id_Unidad_Funcional, 0) AS Id_Unidad_Funcional,";
            strConsultaSQL += " ISNULL(EN.Id_Trans_Rem, 0) AS Id_Trans_Rem,";
            strConsultaSQL += " ISNULL(AC.Id_Actualizacion, 0) AS Id_Actualizacion,";
            strConsultaSQL += " ISNULL(PE.Id_Cliente, 0) AS Id_Cliente,";
            strConsultaSQL += " ISNULL(LMB.Id_Producto, '') AS Id_Producto";
            // This is an implicit inner join. A delivery with no matching Personas or
            // Lockers_Modulos_Boxes row is left out entirely.
            strConsultaSQL += " FROM Actualizaciones AC, Entregas EN, Personas PE, Lockers_Modulos_Boxes LMB";
            strConsultaSQL += " WHERE";
            strConsultaSQL += " AC.Id_Entrega = EN.Id_Entrega";
            strConsultaSQL += " AND EN.Id_Persona = PE.Id_Persona";
            strConsultaSQL += " AND EN.Id_Box = LMB.Id_Box";
            strConsultaSQL += " AND AC.Tabla = 'ENTREGAS'";
            // Only deliveries with Estado 1 and no remote transaction, withdrawal or cancellation
            // qualify. Once actualizarMailInformado_Entregas stores a non-zero Id_Trans_Rem, the
            // delivery drops out of this query.
            strConsultaSQL += " AND ISNULL(EN.Id_Trans_Rem, 0) = 0";
            strConsultaSQL += " AND ISNULL(EN.Estado, 0) = 1";
            strConsultaSQL += " AND EN.Fecha_Retiro IS NULL";
            strConsultaSQL += " AND EN.Fecha_Anulacion IS NULL";

            try
            {

                // The query takes no parameters. Fill opens and closes the connection by itself.
                SqlDataAdapter objDataAdapter_Datos = new SqlDataAdapter(strConsultaSQL, Conexion.strConexion);
                objDataAdapter_Datos.Fill(dt_Datos);

                foreach (DataRow dR_Row in dt_Datos.Rows)
                {
                    // Arma cada objeto Entidad
                    CapaEntidad_Entregas objEntidad_Entregas = new CapaEntidad_Entregas();
                    // Columns are read by position: index 0 is Id_Entrega and index 14 is
                    // Id_Producto. Any change to the SELECT order must be matched here.
                    objEntidad_Entregas.Id_Entrega = System.Convert.ToInt32(dR_Row[0]);
                    objEntidad_Entregas.Estado = System.Convert.ToInt32(dR_Row[1]);
                    objEntidad_Entregas.Clave = dR_Row[2].ToString();
                    objEntidad_Entregas.Fecha_Generacion = System.Convert.ToDateTime(dR_Row[3]);
                    objEntidad_Entregas.Fecha_Retiro = System.Convert.ToDateTime(dR_Row[4]);
                    objEntidad_Entregas.Fecha_Venc = System.Convert.ToDateTime(dR_Row[5]);
                    objEntidad_Entregas.Fecha_Anulacion = System.Convert.ToDateTime(dR_Row[6]);
                    objEntidad_Entregas.Email = dR_Row[7].ToString();
                    objEntidad_Entregas.Id_Box = System.Convert.ToInt32(dR_Row[8]);
                    objEntidad_Entregas.Id_Persona = System.Convert.ToInt32(dR_Row[9]);
                    objEntidad_Entregas.Id_Unidad_Funcional = System.Convert.ToInt32(dR_Row[10]);
                    objEntidad_Entregas.Id_Trans_Rem = System.Convert.ToInt32(dR_Row[11]);
                    objEntidad_Entregas.Id_Actualizacion = System.Convert.ToInt32(dR_Row[12]);
                    objEntidad_Entregas.Id_Cliente = System.Convert.ToInt32(dR_Row[13]);
                    objEntidad_Entregas.Id_Producto = dR_Row[14].ToString();

                    // Trae Datos Personas
                    objPersonas = objDatos_Personas.TraerPersona(System.Convert.ToInt32(dR_Row[9]));
                    objEntidad_Entregas.Persona = objPersonas;

                    // Agrega a la Lista
                    objLstEntidad_Entregas.Add(objEntidad_Entregas);
                }
            }
            catch (SqlException exSQL)
            {
                throw new System.Exception("Clase: CapaDatos_Entregas. Metodo: TraerPendientesEmail. Excepcion SQL. Descripcion: " + exSQL.Message);
            }
            catch (System.Exception exSys)
            {
                throw new System.Exception("Clase: CapaDatos_Entregas. Metodo: TraerPendientesEmail. Excepcion GRAL. Descripcion: " + exSys.Message);
            }

            return objLstEntidad_Entregas;
        }

        /// <summary>
        /// Uses the same column list and row mapping as TraerPendientesEmail. It selects deliveries
        /// already withdrawn (Estado 2, Fecha_Retiro set) that carry a remote transaction id and
        /// whose 'ENTREGAS_RETIRADAS' record has not been marked 'S'.
        /// </summary>
        public List<CapaEntidad_Entregas> TraerRetiradas_PendientesInforme()
        {
            List<CapaEntidad_Entregas> objLstEntidad_Entregas = new List<CapaEntidad_Entregas>();
            CapaDatos_Personas objDatos_Personas = new CapaDatos_Personas();
            CapaEntidad_Personas objPersonas = new CapaEntidad_Personas();
            DataTable dt_Datos = new DataTable();
            string strConsultaSQL = "SELECT";
            strConsultaSQL += " ISNULL(EN.Id_Entrega, 0) AS Id_Entrega,";
            strConsultaSQL += " ISNULL(EN.Estado, 0) AS Estado,";
            strConsultaSQL += " ISNULL(EN.Clave, '') AS Clave,";
            strConsultaSQL += " CONVERT(VARCHAR(20), ISNULL(EN.Fecha_Generacion, '19000101'), 120) AS Fecha_Generacion,";
            strConsultaSQL += " CONVERT(VARCHAR(20), ISNULL(EN.Fecha_Retiro, '19000101'), 120) AS Fecha_Retiro,";
            strConsultaSQL += " CONVERT(VARCHAR(20), ISNULL(EN.Fecha_Venc, '19000101'), 120) AS Fecha_Venc,";
            strConsultaSQL += " CONVERT(VARCHAR(20), ISNULL(EN.Fecha_Anulacion, '19000101'), 120) AS Fecha_Anulacion,";
            strConsultaSQL += " ISNULL(EN.Email, '') AS Email,";
            strConsultaSQL += " ISNULL(EN.Id_Box, 0) AS Id_Box,";
            strConsultaSQL += " ISNULL(EN.Id_Persona, 0) AS Id_Persona,";
            strConsultaSQL += " ISNULL(EN.Id_Unidad_Funcional, 0) AS Id_Unidad_Funcional,";
            strConsultaSQL += " ISNULL(EN.Id_Trans_Rem, 0) AS Id_Trans_Rem,";
            strConsultaSQL += " ISNULL(AC.Id_Actualizacion, 0) AS Id_Actualizacion,";
            strConsultaSQL += " ISNULL(PE.Id_Cliente, 0) AS Id_Cliente,";
            strConsultaSQL += " ISNULL(LMB.Id_Producto, '') AS Id_Producto";
            strConsultaSQL += " FROM Actualizaciones AC, Entregas EN, Personas PE, Lockers_Modulos_Boxes LMB";
            strConsultaSQL += " WHERE";
            strConsultaSQL += " AC.Id_Entrega = EN.Id_Entrega";
            strConsultaSQL += " AND EN.Id_Persona = PE.Id_Persona";
            strConsultaSQL += " AND EN.Id_Box = LMB.Id_Box";
            strConsultaSQL += " AND AC.Tabla = 'ENTREGAS_RETIRADAS'";
            strConsultaSQL += " AND ISNULL(EN.Id_Trans_Rem, 0) <> 0";
            strConsultaSQL += " AND ISNULL(EN.Estado, 0) = 2";
            // 'S' is written by actualizarRetirado_Informado_Actualizaciones after a report
            // succeeds. A record stays selectable while its Estado is NULL, 'E' or any other
            // value.
            strConsultaSQL += " AND ISNULL(AC.Estado, '') <> 'S'";
            strConsultaSQL += " AND EN.Fecha_Retiro IS NOT NULL";
            strConsultaSQL += " AND EN.Fecha_Anulacion IS NULL";

            try
            {

                SqlDataAdapter objDataAdapter_Datos = new SqlDataAdapter(strConsultaSQL, Conexion.strConexion);
                objDataAdapter_Datos.Fill(dt_Datos);

                foreach (DataRow dR_Row in dt_Datos.Rows)
                {
                    // Arma cada objeto Entidad
                    CapaEntidad_Entregas objEntidad_Entregas = new CapaEntidad_Entregas();
                    objEntidad_Entregas.Id_Entrega = System.Convert.ToInt32(dR_Row[0]);
                    objEntidad_Entregas.Estado = System.Convert.ToInt32(dR_Row[1]);
                    objEntidad_Entregas.Clave = dR_Row[2].ToString();
                    objEntidad_Entregas.Fecha_Generacion = System.Convert.ToDateTime(dR_Row[3]);
                    objEntidad_Entregas.Fecha_Retiro = System.Convert.ToDateTime(dR_Row[4]);
                    objEntidad_Entregas.Fecha_Venc = System.Convert.ToDateTime(dR_Row[5]);
                    objEntidad_Entregas.Fecha_Anulacion = System.Convert.ToDateTime(dR_Row[6]);
                    objEntidad_Entregas.Email = dR_Row[7].ToString();
                    objEntidad_Entregas.Id_Box = System.Convert.ToInt32(dR_Row[8]);
                    objEntidad_Entregas.Id_Persona = System.Convert.ToInt32(dR_Row[9]);
                    objEntidad_Entregas.Id_Unidad_Funcional = System.Convert.ToInt32(dR_Row[10]);
                    objEntidad_Entregas.Id_Trans_Rem = System.Convert.ToInt32(dR_Row[11]);
                    objEntidad_Entregas.Id_Actualizacion = System.Convert.ToInt32(dR_Row[12]);
                    objEntidad_Entregas.Id_Cliente = System.Convert.ToInt32(dR_Row[13]);
                    objEntidad_Entregas.Id_Producto = dR_Row[14].ToString();

                    // Trae Datos Personas
                    objPersonas = objDatos_Personas.TraerPersona(System.Convert.ToInt32(dR_Row[9]));
                    objEntidad_Entregas.Persona = objPersonas;

                    // Agrega a la Lista
                    objLstEntidad_Entregas.Add(objEntidad_Entregas);
                }
            }
            catch (SqlException exSQL)
            {
                throw new System.Exception("Clase: CapaDatos_Entregas. Metodo: TraerRetiradas_PendientesInforme. Excepcion SQL. Descripcion: " + exSQL.Message);
            }
            catch (System.Exception exSys)
            {
                throw new System.Exception("Clase: CapaDatos_Entregas. Metodo: TraerRetiradas_PendientesInforme. Excepcion GRAL. Descripcion: " + exSys.Message);
            }

            return objLstEntidad_Entregas;
        }

        /// <summary>
        /// Sends one delivery to the API to request the pick-up email, then stores the result.
        /// Estado starts as 'E' and becomes 'S' once a status 200 reply has been parsed. The
        /// processing time recorded is taken before the request, not after it. Any failure is
        /// rethrown, including a non-200 status, and in that case no database update happens, so
        /// the record is selected again on the next run.
        /// </summary>
        public void InformarEntregaPendienteEmail(CapaEntidad_Entregas pObjEntidad_Entrega, CapaEntidad_ConfiguracionesApp pObjConfigApp)
        {
            // Variables
            string strRespuesta = "E";
            DateTime dtFechaActualizacionDB = DateTime.Now;
            int intId_Trans_Rem = 0;

            // Variables del request
            string strURl = pObjConfigApp.Api_URL;
            string strAPIToken = pObjConfigApp.Api_Token;

            // Crea el objeto HTTP
            var client = new WebClient();

            // Crea el objeto para definir los valores a enviar en el POST
            var Parameters = new NameValueCollection();

            // POST data
            byte[] responsebytes = new byte[5000];   // variable de respuesta
            string strRespuestaSrv = ""; // respuesta como string
            string strRespuestaSrvFinal = ""; // string ya cortado para dejar disponible

            // Agrega parámetros al objeto Request del webclient
            Parameters["token"] = strAPIToken;
            Parameters["smb_enviarmailretiro"] = "1";
            
            // Parámetros como Json
            Parameters["data"] = "{\"id_entrega\":\"" + pObjEntidad_Entrega.Id_Entrega.ToString() + "\","
                                + "\"clave\":\"" + pObjEntidad_Entrega.Clave + "\","
                                + "\"fecha\":\"" + pObjEntidad_Entrega.Fecha_Generacion.ToString("yyyy-MM-ddTHH:mm:ss") + "\","
                                + "\"fecha_venc\":\"" + pObjEntidad_Entrega.Fecha_Venc.ToString("yyyyMMdd") + "\","
                                + "\"id_cliente\":\"" + pObjEntidad_Entrega.Id_Cliente + "\","
                                + "\"productos\":[{\"id_producto\":\"" + pObjEntidad_Entrega.Id_Producto + "\"}]}";

            try
            {
                // Realiza POST a Locker_API
                responsebytes = client.UploadValues(strURl, "POST", Parameters);

                // Convierte la respuesta en string y la formatea
                strRespuestaSrv = System.Text.Encoding.UTF8.GetString(responsebytes);
                strRespuestaSrv = strRespuestaSrv.Trim();
                // Wrapping the body in brackets lets it be read as an array of {status, message}.
                // An empty body becomes "[]", so the loop does not run and the record is updated
                // with 'E' and a transaction id of 0.
                strRespuestaSrv = "[" + strRespuestaSrv + "]";

                // Predeterminados Http Status Code y Message
                var defAPI_Status = new { status = 0, message = "" };
                // The anonymous-type template only fixes the shape for DeserializeAnonymousType. A
                // field missing from the reply comes back as 0 or null.
                var defAPI_Response_Status = new[] { defAPI_Status };

                // Deserializa la respuesta en su tipo respectivo, del tipo predeterminado 
                var objstrAPI_Response_Status = JsonConvert.DeserializeAnonymousType(strRespuestaSrv, defAPI_Response_Status);

                foreach (var itemStatus in objstrAPI_Response_Status)
                {

                    // The status checked here is the field inside the JSON body, not the HTTP
                    // status line.
                    if (itemStatus.status == 200)
                    {

                        // Convierte la respuesta en string y la formatea
                        strRespuestaSrvFinal = System.Text.Encoding.UTF8.GetString(responsebytes);
                        strRespuestaSrvFinal = strRespuestaSrvFinal.Trim();
                        // Deja solo la parte necesaria
                        strRespuestaSrvFinal = strRespuestaSrvFinal.Remove(0, 8);
                        strRespuestaSrvFinal = strRespuestaSrvFinal.Split('}')[0];
                        strRespuestaSrvFinal += "}";
                        strRespuestaSrvFinal = strRespuestaSrvFinal.Replace("[", "");
                        strRespuestaSrvFinal = strRespuestaSrvFinal.Replace("]", "");
                        strRespuestaSrvFinal = "[" + strRespuestaSrvFinal + "]";

                        // Predeterminado
                        var defAPI_Response_Post = new { id_trans = 0 };
                        var defAPI_Response_Posts = new[] { defAPI_Response_Post };

                        // Deserializa la respuesta en su tipo respectivo, del tipo predeterminado 
                        var objAPI_Response_Posts = JsonConvert.DeserializeAnonymousType(strRespuestaSrvFinal, defAPI_Response_Posts);
                        // strRespuesta becomes 'S' for the parsed element even when it had no
                        // id_trans. In that case intId_Trans_Rem stays 0 and the Entregas row is
                        // left unchanged.
                        foreach (var item in objAPI_Response_Posts)
                        {
                            intId_Trans_Rem = item.id_trans;
                            strRespuesta = "S";
                        }
                    }
                    else
                    {
                        // This is thrown inside the try, so the catch below wraps it again and the
                        // message ends up nested inside two prefixes.
                        throw new System.Exception("Clase: CapaDatos_Entregas. Metodo: InformarEntregaPendienteEmail. Excepción Rta POST. Detalle: Status: " + itemStatus.status + " - Mensaje: " + itemStatus.message);
                    }

                }

                // El intId_Trans_Rem solo se informa si el email fue enviado, sino = 0
                // porque no se genero TRANSACCION_REMOTA
                actualizarMailInformado(pObjEntidad_Entrega.Id_Entrega, pObjEntidad_Entrega.Id_Actualizacion, intId_Trans_Rem, dtFechaActualizacionDB, strRespuesta);

            }
            catch (System.Exception exSys)
            {
                throw new System.Exception("Clase: CapaDatos_Entregas. Metodo: InformarEntregaPendienteEmail. Excepción General. Detalle: " + exSys.Message);
            }
            finally
            {
                // The WebClient is disposed whether the request succeeded or not.
                client.Dispose();
            }
        }

        /// <summary>
        /// Reports a withdrawn delivery to the API using its stored Id_Trans_Rem and Fecha_Retiro,
        /// then records the outcome on its Actualizaciones row only. The control flow, the status
        /// handling and the 'E' or 'S' result follow InformarEntregaPendienteEmail.
        /// </summary>
        public void InformarEntregaRetirada(CapaEntidad_Entregas pObjEntidad_Entrega, CapaEntidad_ConfiguracionesApp pObjConfigApp)
        {
            // Variables
            string strRespuesta = "E";
            DateTime dtFechaActualizacionDB = DateTime.Now;
            int intId_Trans_Rem = 0;

            // Variables del request
            string strURl = pObjConfigApp.Api_URL;
            string strAPIToken = pObjConfigApp.Api_Token;
            string strPCLocker = System.Environment.MachineName;
            // A non-empty Debug_PC_Nombre replaces the machine name that is sent as pPC_Locker.
            if (pObjConfigApp.Debug_PC_Nombre != "") { strPCLocker = pObjConfigApp.Debug_PC_Nombre; }

            // Crea el objeto HTTP
            var client = new WebClient();

            // Crea el objeto para definir los valores a enviar en el POST
            var Parameters = new NameValueCollection();

            // POST data
            byte[] responsebytes = new byte[5000];   // variable de respuesta
            string strRespuestaSrv = ""; // respuesta como string
            string strRespuestaSrvFinal = ""; // string ya cortado para dejar disponible

            // Agrega parámetros al objeto Request del webclient
            Parameters["token"] = strAPIToken;
            Parameters["smb_remito_retirado"] = "1";

            // Parámetros como Json
            Parameters["data"] = "{\"pPC_Locker\":\"" + strPCLocker + "\","
                                + "\"pId_Trans\":\"" + pObjEntidad_Entrega.Id_Trans_Rem + "\","
                                + "\"pFecha_Retiro\":\"" + pObjEntidad_Entrega.Fecha_Retiro.ToString("yyyy-MM-ddTHH:mm:ss") + "\"}";

            try
            {
                // Realiza POST a Locker_API
                responsebytes = client.UploadValues(strURl, "POST", Parameters);

                // Convierte la respuesta en string y la formatea
                strRespuestaSrv = System.Text.Encoding.UTF8.GetString(responsebytes);
                strRespuestaSrv = strRespuestaSrv.Trim();
                strRespuestaSrv = "[" + strRespuestaSrv + "]";

                // Predeterminados Http Status Code y Message
                var defAPI_Status = new { status = 0, message = "" };
                var defAPI_Response_Status = new[] { defAPI_Status };

                // Deserializa la respuesta en su tipo respectivo, del tipo predeterminado 
                var objstrAPI_Response_Status = JsonConvert.DeserializeAnonymousType(strRespuestaSrv, defAPI_Response_Status);

                foreach (var itemStatus in objstrAPI_Response_Status)
                {

                    if (itemStatus.status == 200)
                    {

                        // Convierte la respuesta en string y la formatea
                        strRespuestaSrvFinal = System.Text.Encoding.UTF8.GetString(responsebytes);
                        strRespuestaSrvFinal = strRespuestaSrvFinal.Trim();
                        // Deja solo la parte necesaria
                        strRespuestaSrvFinal = strRespuestaSrvFinal.Remove(0, 8);
                        strRespuestaSrvFinal = strRespuestaSrvFinal.Split('}')[0];
                        strRespuestaSrvFinal += "}";
                        strRespuestaSrvFinal = "[" + strRespuestaSrvFinal + "]";

                        // Predeterminado
                        var defAPI_Response_Post = new { id_trans = 0 };
                        var defAPI_Response_Posts = new[] { defAPI_Response_Post };

                        // Deserializa la respuesta en su tipo respectivo, del tipo predeterminado 
                        var objAPI_Response_Posts = JsonConvert.DeserializeAnonymousType(strRespuestaSrvFinal, defAPI_Response_Posts);
                        foreach (var item in objAPI_Response_Posts)
                        {
                            // The parsed id_trans is passed on, but actualizarRetiradoInformado
                            // stores only the date and the 'S' state.
                            intId_Trans_Rem = item.id_trans;
                            strRespuesta = "S";
                        }
                    }
                    else
                    {
                        throw new System.Exception("Clase: CapaDatos_Entregas. Metodo: InformarEntregaRetirada. Excepción Rta POST. Detalle: Status: " + itemStatus.status + " - Mensaje: " + itemStatus.message);
                    }

                }

                // Reached only when no exception occurred. On a non-200 status, the record keeps
                // its previous Estado and is picked up again on the next run.
                actualizarRetiradoInformado(pObjEntidad_Entrega.Id_Entrega, pObjEntidad_Entrega.Id_Actualizacion, intId_Trans_Rem, dtFechaActualizacionDB, strRespuesta);

            }
            catch (System.Exception exSys)
            {
                throw new System.Exception("Clase: CapaDatos_Entregas. Metodo: InformarEntregaRetirada. Excepción General. Detalle: " + exSys.Message);
            }
            finally
            {
                client.Dispose();
            }
        }

        /// <summary>
        /// Marks the Actualizaciones record first. Then, only when the remote transaction id is
        /// positive, it stores that id on the Entregas row. The two updates use separate
        /// connections and no shared transaction, so if the second update throws, the first one
        /// stays applied.
        /// </summary>
        private void actualizarMailInformado(int pId_Entrega, int pId_Actualizacion, int pId_Trans_Rem, DateTime pFecha_Procesamiento, string pEstado)
        {
            try
            {
                actualizarMailInformado_Actualizaciones(pId_Actualizacion, pFecha_Procesamiento, pEstado);
                if (pId_Trans_Rem > 0)
                {
                    actualizarMailInformado_Entregas(pId_Entrega, pId_Trans_Rem);
                }
            }
            catch (System.Exception exSys)
            {
                throw new System.Exception("Clase: CapaDatos_Entregas. Metodo: actualizarMailInformado. Excepcion GRAL. Detalle: " + exSys.Message);
            }
        }

        /// <summary>
        /// Setting Id_Trans_Rem to a non-zero value removes the delivery from TraerPendientesEmail
        /// and meets one of the conditions of TraerRetiradas_PendientesInforme.
        /// </summary>
        private void actualizarMailInformado_Entregas(int pId_Entrega, int pId_Trans_Rem)
        {
            // Actualiza el DB_Server
            string SQLStr = "UPDATE Entregas ";
            SQLStr += "SET ";
            SQLStr += "Id_Trans_Rem = @Id_Trans_Rem ";
            SQLStr += "WHERE ";
            SQLStr += "Id_Entrega = @Id_Entrega";
            
            SqlConnection objConexion = new SqlConnection(Conexion.strConexion);
            SqlCommand objComando = new SqlCommand(SQLStr, objConexion);

            // Agrega los Parámetros
            objComando.Parameters.AddWithValue("@Id_Trans_Rem", pId_Trans_Rem);
            objComando.Parameters.AddWithValue("@Id_Entrega", pId_Entrega);

            try
            {

                 objConexion.Open();
                 objComando.ExecuteNonQuery();

             }
             catch (SqlException exSQL)
             {

                 throw new System.Exception("Clase: CapaDatos_Entregas. Metodo: actualizarMailInformado_Entregas. Excepcion SQL. Detalle: " + exSQL.Message);

             }
             catch (System.Exception exSys)
             {

                 throw new System.Exception("Clase: CapaDatos_Entregas. Metodo: actualizarMailInformado_Entregas. Excepcion GRAL. Detalle: " + exSys.Message);

             }
             finally
             {
                
                 // Closes only a connection that actually opened, so a failed Open is not followed
                 // by a failing Close.
                 if (objConexion.State == ConnectionState.Open)
                 {
                     objConexion.Close();
                 }

             }

        }

        /// <summary>
        /// Writes the processing time and the result state on one Actualizaciones row. An
        /// Id_Actualizacion with no matching row updates nothing and raises no error.
        /// </summary>
        private void actualizarMailInformado_Actualizaciones(int pId_Actualizacion, DateTime pFecha_Procesamiento, string pEstado)
        {
            // Actualiza el DB_Server
            string SQLStr = "UPDATE Actualizaciones ";
            SQLStr += "SET ";
            SQLStr += "Fecha_Procesamiento = @Fecha_Procesamiento, ";
            SQLStr += "Estado = @Estado ";
            SQLStr += "WHERE ";
            SQLStr += "Id_Actualizacion = @Id_Actualizacion";
            
            SqlConnection objConexion = new SqlConnection(Conexion.strConexion);
            SqlCommand objComando = new SqlCommand(SQLStr, objConexion);

            // Agrega los Parámetros
            objComando.Parameters.AddWithValue("@Fecha_Procesamiento", pFecha_Procesamiento);
            objComando.Parameters.AddWithValue("@Estado", pEstado);
            objComando.Parameters.AddWithValue("@Id_Actualizacion", pId_Actualizacion);

            try
            {

                objConexion.Open();
                objComando.ExecuteNonQuery();

            }
            catch (SqlException exSQL)
            {

                throw new System.Exception("Clase: CapaDatos_Entregas. Metodo: actualizarMailInformado_Actualizaciones. Excepcion SQL. Detalle: " + exSQL.Message);

            }
            catch (System.Exception exSys)
            {

                throw new System.Exception("Clase: CapaDatos_Entregas. Metodo: actualizarMailInformado_Actualizaciones. Excepcion GRAL. Detalle: " + exSys.Message);

            }
            finally
            {

                if (objConexion.State == ConnectionState.Open)
                {
                    objConexion.Close();
                }

            }

        }

        /// <summary>
        /// Wraps the single Actualizaciones update so that its errors carry this method's name as
        /// an extra prefix.
        /// </summary>
        private void actualizarRetiradoInformado(int pId_Entrega, int pId_Actualizacion, int pId_Trans_Rem, DateTime pFecha_Procesamiento, string pEstado)
        {
            try
            {
                actualizarRetirado_Informado_Actualizaciones(pId_Actualizacion, pFecha_Procesamiento, pEstado);
            }
            catch (System.Exception exSys)
            {
                throw new System.Exception("Clase: CapaDatos_Entregas. Metodo: actualizarRetiradoInformado. Excepcion GRAL. Detalle: " + exSys.Message);
            }
        }

        /// <summary>
        /// Runs the same statement as actualizarMailInformado_Actualizaciones. Writing 'S' here is
        /// what drops the record from TraerRetiradas_PendientesInforme.
        /// </summary>
        private void actualizarRetirado_Informado_Actualizaciones(int pId_Actualizacion, DateTime pFecha_Procesamiento, string pEstado)
        {
            // Actualiza el DB_Server
            string SQLStr = "UPDATE Actualizaciones ";
            SQLStr += "SET ";
            SQLStr += "Fecha_Procesamiento = @Fecha_Procesamiento, ";
            SQLStr += "Estado = @Estado ";
            SQLStr += "WHERE ";
            SQLStr += "Id_Actualizacion = @Id_Actualizacion";
            
            SqlConnection objConexion = new SqlConnection(Conexion.strConexion);
            SqlCommand objComando = new SqlCommand(SQLStr, objConexion);

            // Agrega los Parámetros
            objComando.Parameters.AddWithValue("@Fecha_Procesamiento", pFecha_Procesamiento);
            objComando.Parameters.AddWithValue("@Estado", pEstado);
            objComando.Parameters.AddWithValue("@Id_Actualizacion", pId_Actualizacion);

            try
            {

                objConexion.Open();
                objComando.ExecuteNonQuery();

            }
            catch (SqlException exSQL)
            {

                throw new System.Exception("Clase: CapaDatos_Entregas. Metodo: actualizarRetirado_Informado_Actualizaciones. Excepcion SQL. Detalle: " + exSQL.Message);

            }
            catch (System.Exception exSys)
            {

                throw new System.Exception("Clase: CapaDatos_Entregas. Metodo: actualizarRetirado_Informado_Actualizaciones. Excepcion GRAL. Detalle: " + exSys.Message);

            }
            finally
            {

                // Closes only a connection that reached Open, as in the other update methods.
                if (objConexion.State == ConnectionState.Open)
                {
                    objConexion.Close();
                }

            }

        }

    }
}
