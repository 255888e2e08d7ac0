/*
 * Plain data holder for one update record: eight private fields, each exposed by a get/set
 * property with no checks, and a constructor that gives every field a defined value.
 */
using System;

namespace WelneVel
{
    public class CapaEntidad_Actualizaciones
    {
        private int id_Actualizacion;
        private DateTime fecha_Creacion;
        private DateTime fecha_Procesamiento;
        private string tabla;
        private string proceso;
        private string estado;
        private int id_Entrega;
        private string observacion;

        /// <summary>
        /// Strings start empty and ints at zero. Both timestamps start at the same fixed
        /// placeholder, parsed with the invariant culture so the ':' separators in the format match
        /// on any machine.
        /// </summary>
        public CapaEntidad_Actualizaciones ()
        {
            this.id_Actualizacion = 0;
            this.fecha_Creacion = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            this.fecha_Procesamiento = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            this.tabla = "";
            this.proceso = "";
            this.estado = "";
            this.id_Entrega = 0;
            this.observacion = "";
        }

        public int Id_Actualizacion
        {
            get { return this.id_Actualizacion; }
            set { this.id_Actualizacion = value; }
        }

        public DateTime Fecha_Creacion
        {
            get { return this.fecha_Creacion; }
            set { this.fecha_Creacion = value; }
        }

        /// <summary>
        /// TraerUnidad_Funcional_Actualizadas_API formats this value to whole seconds as its
        /// since-timestamp, so the milliseconds set by the constructor never reach the request.
        /// </summary>
        public DateTime Fecha_Procesamiento
        {
            get { return this.fecha_Procesamiento; }
            set { this.fecha_Procesamiento = value; }
        }

        public string Tabla
        {
            get { return this.tabla; }
            set { this.tabla = value; }
        }

        public string Proceso
        {
            get { return this.proceso; }
            set { this.proceso = value; }
        }

        public string Estado
        {
            get { return this.estado; }
            set { this.estado = value; }
        }

        public int Id_Entrega
        {
            get { return this.id_Entrega; }
            set { this.id_Entrega = value; }
        }

        public string Observacion
        {
            get { return this.observacion; }
            set { this.observacion = value; }
        }
    }
}
