/*
 * Reads the "strSQL" connection string from configuration once, when the class is first used; if
 * that entry is missing, first use throws.
 */
using System.Data.SqlClient;
using Newtonsoft.Json;
using System.Configuration;



namespace WelneVel
{
    /// <summary>
    /// Descripción breve de Conexion.
    /// </summary>
    public class Conexion
    {

        #region Constructores de la Clase
        public Conexion()
        {
        }
        #endregion

        public static string strConexion = ConfigurationManager.ConnectionStrings["strSQL"].ConnectionString;

    }
}
