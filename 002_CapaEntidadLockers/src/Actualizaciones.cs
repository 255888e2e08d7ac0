/*
 * Holds one record of six values: an int key, two timestamps and three strings. The constructor
 * fills each with a fixed default, and the get/set properties store and return values with no
 * checks.
 */
using System;

namespace CapaEntidad_Lockers
{

    public class Actualizaciones
    {
        private int id_Actualizacion;
        private DateTime fecha_Creacion;
        private DateTime fecha_Procesamiento;
        private string tabla;
        private string proceso;
        private string estado;

        public Actualizaciones()
        {
            Id_Actualizacion = 0;
            // Both dates start at the same fixed instant, parsed with the invariant culture so the
            // result does not depend on the machine's locale. Code that compares a date against
            // this default must match it exactly, down to the 531 milliseconds.
            Fecha_Creacion = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            Fecha_Procesamiento = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            Tabla = "";
            Proceso = "";
            Estado = "";
        }

        public int Id_Actualizacion
        {
            get { return id_Actualizacion; }
            set { id_Actualizacion = value; }
        }

        public DateTime Fecha_Creacion
        {
            get { return fecha_Creacion; }
            set { fecha_Creacion = value; }
        }

        public DateTime Fecha_Procesamiento
        {
            get { return fecha_Procesamiento; }
            set { fecha_Procesamiento = value; }
        }

        public string Tabla
        {
            get { return tabla; }
            set { tabla = value; }
        }

        public string Proceso
        {
            get { return proceso; }
            set { proceso = value; }
        }

        public string Estado
        {
            get { return estado; }
            set { estado = value; }
        }
    }    
}
