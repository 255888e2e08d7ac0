/*
 * Reads and writes rows of the Actualizaciones table in SQL Server through Conexion.strConexion.
 * One method returns the row with the latest Fecha_Procesamiento for a given Tabla value as a
 * CapaEntidad_Actualizaciones. The other inserts a new row stamped with the current time and a
 * fixed Proceso. Both rethrow any failure as a plain Exception whose message names the class, the
 * method and whether the error came from SQL, and they keep only the original message text.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace WelneVel
{

    public class CapaDatos_Actualizaciones
    {

        /// <summary>
        /// Returns a new default-filled entity when no row matches, so a caller never gets null and
        /// cannot use a null check to detect that nothing was found. A null pTabla is sent as an
        /// empty string. TOP 1 together with ORDER BY Fecha_Procesamiento DESC means the loop below
        /// runs at most once.
        /// </summary>
        public CapaEntidad_Actualizaciones TraerUltimaActualizacion_x_Tabla(string pTabla)
        {
            CapaEntidad_Actualizaciones objEntidad_Actualizaciones = new CapaEntidad_Actualizaciones();
            DataTable dt_Datos = new DataTable();
            string strConsultaSQL = "SELECT";   
            strConsultaSQL += " TOP 1";
            strConsultaSQL += " Id_Actualizacion,";
            // Style 120 renders the date as yyyy-mm-dd hh:mi:ss, which Convert.ToDateTime parses
            // back. A NULL date stays NULL here, reaches Convert.ToDateTime as DBNull and ends up
            // in the GRAL exception.
            strConsultaSQL += " CONVERT(VARCHAR(20), Fecha_Creacion, 120) AS Fecha_Creacion,";
            strConsultaSQL += " CONVERT(VARCHAR(20), Fecha_Procesamiento, 120) AS Fecha_Procesamiento,";
            strConsultaSQL += " ISNULL(Tabla, '') AS Tabla,";
            strConsultaSQL += " ISNULL(Proceso, '') AS Proceso,";
            strConsultaSQL += " ISNULL(Estado, '') AS Estado,";
            strConsultaSQL += " ISNULL(Id_Entrega, 0) AS Id_Entrega";
            strConsultaSQL += " FROM Actualizaciones";
            strConsultaSQL += " WHERE";
            strConsultaSQL += " Tabla = @Tabla";
            strConsultaSQL += " ORDER BY Fecha_Procesamiento DESC";

            try
            {

                // The adapter opens and closes its own connection during Fill, so no explicit Open
                // or Close is needed in this method.
                SqlDataAdapter objDataAdapter_Datos = new SqlDataAdapter(strConsultaSQL, Conexion.strConexion);
                objDataAdapter_Datos.SelectCommand.Parameters.AddWithValue("@Tabla", pTabla ?? "");
                objDataAdapter_Datos.Fill(dt_Datos);

                foreach (DataRow dR_Row in dt_Datos.Rows)
                {
                    // Columns are read by position, so these indexes must follow the order of the
                    // SELECT list.
                    objEntidad_Actualizaciones.Id_Actualizacion = System.Convert.ToInt32(dR_Row[0]);
                    objEntidad_Actualizaciones.Fecha_Creacion = System.Convert.ToDateTime(dR_Row[1]);
                    objEntidad_Actualizaciones.Fecha_Procesamiento = System.Convert.ToDateTime(dR_Row[2]);
                    objEntidad_Actualizaciones.Tabla = dR_Row[3].ToString();
                    objEntidad_Actualizaciones.Proceso = dR_Row[4].ToString();
                    objEntidad_Actualizaciones.Estado = dR_Row[5].ToString();
                    objEntidad_Actualizaciones.Id_Entrega = System.Convert.ToInt32(dR_Row[6]);
                }
            }
            catch (SqlException exSQL)
            {
                throw new System.Exception("Clase: CapaDatos_Actualizaciones. Metodo: TraerUltimaActualizacion_x_Tabla. Excepcion SQL. Descripcion: " + exSQL.Message);
            }
            catch (System.Exception exSys)
            {
                throw new System.Exception("Clase: CapaDatos_Actualizaciones. Metodo: TraerUltimaActualizacion_x_Tabla. Excepcion GRAL. Descripcion: " + exSys.Message);
            }

            return objEntidad_Actualizaciones;
        }

        /// <summary>
        /// Inserts one Actualizaciones row with both dates set to the current local time and
        /// Proceso fixed to 'WelneVel'. A null pObservacion throws before the try block, so that
        /// error is not rewrapped. A null pTabla or pEstado is stored as an empty string.
        /// </summary>
        public void Agregar(string pTabla, string pEstado, string pObservacion)
        {
            // Si hay "'" los quita
            pObservacion = pObservacion.Replace("'", "");

            string SQLStr = "INSERT INTO Actualizaciones";
            SQLStr += " (Fecha_Creacion, Fecha_Procesamiento, Tabla, Proceso, Estado, Observacion)";
            SQLStr += " VALUES";
            SQLStr += " ( ";
            SQLStr += "@Fecha_Creacion, ";
            SQLStr += "@Fecha_Procesamiento, ";
            SQLStr += "@Tabla, ";
            SQLStr += "'WelneVel', ";
            SQLStr += "@Estado, ";
            SQLStr += "@Observacion ";
            SQLStr += ")";
            
            SqlConnection MiConexion = new SqlConnection(Conexion.strConexion);
            SqlCommand comando = new SqlCommand(SQLStr, MiConexion);
            // Dates are sent as ISO 8601 text in the form yyyy-MM-ddTHH:mm:ss. The two
            // DateTime.Now reads are separate calls, so the two values can differ if a second
            // boundary falls between them.
            comando.Parameters.AddWithValue("@Fecha_Creacion", System.DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"));
            comando.Parameters.AddWithValue("@Fecha_Procesamiento", System.DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss"));
            comando.Parameters.AddWithValue("@Tabla", pTabla ?? "");
            comando.Parameters.AddWithValue("@Estado", pEstado ?? "");
            comando.Parameters.AddWithValue("@Observacion", pObservacion);
            try
            {

                MiConexion.Open();
                comando.ExecuteNonQuery();

            }
            catch (SqlException exSQL)
            {

                throw new System.Exception("Excepcion SQL. Clase: CapaDatos_Actualizaciones. Metodo: Agregar. Detalle: " + exSQL.Message);

            }
            catch (System.Exception exSys)
            {

                throw new System.Exception("Excepcion GRAL. Clase: CapaDatos_Actualizaciones. Metodo: Agregar. Detalle: " + exSys.Message);

            }
            finally
            {
                
                // Only a connection that reached Open is closed, so a failure inside Open does not
                // cause a second error here.
                if (MiConexion.State == ConnectionState.Open)
                {
                    MiConexion.Close();
                }

            }

        }

    }
}
