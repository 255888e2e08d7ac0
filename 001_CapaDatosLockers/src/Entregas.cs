/*
 * Declares an empty public class that has only a parameterless constructor.
 */
using System.Data.SqlClient;

namespace CapaDatos_Lockers
{
    public class Entregas
    {
        public Entregas()
        {

        }
    }
}
