/*
 * Reads the connection string named strSQL from the application configuration once, into a static
 * field for data queries.
 */
using System;
using System.Configuration;

namespace CapaDatos_Lockers
{
    public class Conexion
    {
        public Conexion()
        {

        }
        public static String strConexion = System.Configuration.ConfigurationManager.ConnectionStrings[("strSQL")].ConnectionString;
    }
}
