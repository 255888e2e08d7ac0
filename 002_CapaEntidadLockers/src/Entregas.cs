/*
 * Carries one record: an int key, an int status, two strings, four timestamps and three int ids
 * whose names match the keys of Lockers_Modulos_Boxes, Personas and Unidad_Funcional. The
 * constructor fills every member with a fixed default, and the properties store and return values
 * with no checks.
 */
using System;

namespace CapaEntidad_Lockers
{
    public class Entregas
    {
        private int id_Entrega;
        private int estado;
        private string clave;
        private DateTime fecha_Generacion;
        private DateTime fecha_Retiro;
        private DateTime fecha_Venc;
        private DateTime fecha_Anulacion;
        private string email;             
        private int id_Box; 
        private int id_Persona;       
        private int id_Unidad_Funcional;

        public Entregas()
        {
            Id_Entrega = 0;
            // Estado is an int here, while Actualizaciones and Lockers_Modulos_Boxes keep their
            // Estado as a string, so the two kinds of status can't be compared directly.
            Estado = 0;
            Clave = "";
            // All four dates start at one fixed instant parsed with the invariant culture, so the
            // default is the same on every machine. A date still equal to it was either never
            // assigned or assigned that same value.
            Fecha_Generacion = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            Fecha_Retiro = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            Fecha_Venc = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            Fecha_Anulacion = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            Email = "";
            // The three ids start at 0, and nothing here checks that they match an existing box,
            // person or unit.
            Id_Box = 0;
            Id_Persona = 0;
            Id_Unidad_Funcional = 0;
        }

        public int Id_Entrega
        {
            get { return id_Entrega; }
            set { id_Entrega = value; }
        }

        public int Estado
        {
            get { return estado; }
            set { estado = value; }
        }

        public string Clave
        {
            get { return clave; }
            set { clave = value; }
        }

        public DateTime Fecha_Generacion
        {
            get { return fecha_Generacion; }
            set { fecha_Generacion = value; }
        }

        public DateTime Fecha_Retiro
        {
            get { return fecha_Retiro; }
            set { fecha_Retiro = value; }
        }

        public DateTime Fecha_Venc
        {
            get { return fecha_Venc; }
            set { fecha_Venc = value; }
        }

        public DateTime Fecha_Anulacion
        {
            get { return fecha_Anulacion; }
            set { fecha_Anulacion = value; }
        }
        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        public int Id_Box
        {
            get { return id_Box; }
            set { id_Box = value; }
        }

        public int Id_Persona
        {
            get { return id_Persona; }
            set { id_Persona = value; }
        }

        public int Id_Unidad_Funcional
        {
            get { return id_Unidad_Funcional; }
            set { id_Unidad_Funcional = value; }
        }
    }    
}
