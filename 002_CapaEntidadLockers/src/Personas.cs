/*
 * Holds one record of an int key, an active flag, two timestamps, five strings and an
 * Id_Unidad_Funcional, which matches by name the key of Unidad_Funcional. The constructor sets
 * each member to a default, and the properties store values unchanged.
 */
using System;

namespace CapaEntidad_Lockers
{
    public class Personas
    {
        private int id_Persona;
        private bool activo;
        private DateTime fecha_Alta;
        private DateTime fecha_Baja;
        private string apellido;
        private string nombre;
        private string email_Web;
        private string clave_Web;
        private string observacion;
        private int id_Unidad_Funcional;

        
        public Personas()
        {
            Id_Persona = 0;
            Activo = false;
            // Both dates start at one fixed instant parsed with the invariant culture. Activo
            // starts false, so a new object reads as inactive until it is set.
            Fecha_Alta = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            Fecha_Baja = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            Apellido = "";
            Nombre = "";
            // Email_Web is stored as given, with no format check.
            Email_Web = "";
            // Clave_Web is held as given in a plain string, and the property neither checks nor
            // transforms it.
            Clave_Web = "";
            Observacion = "";
            // Id_Unidad_Funcional starts at 0 and is not checked against any Unidad_Funcional.
            Id_Unidad_Funcional = 0;
        }

        public int Id_Persona
        {
            get { return id_Persona; }
            set { id_Persona = value; }
        }

        public bool Activo
        {
            get { return activo; }
            set { activo = value; }
        }

        public DateTime Fecha_Alta
        {
            get { return fecha_Alta; }
            set { fecha_Alta = value; }
        }

        public DateTime Fecha_Baja
        {
            get { return fecha_Baja; }
            set { fecha_Baja = value; }
        }

        public string Apellido
        {
            get { return apellido; }
            set { apellido = value; }
        }

        public string Nombre
        {
            get { return nombre; }
            set { nombre = value; }
        }

        public string Email_Web
        {
            get { return email_Web; }
            set { email_Web = value; }
        }

        public string Clave_Web
        {
            get { return clave_Web; }
            set { clave_Web = value; }
        }

        public string Observacion
        {
            get { return observacion; }
            set { observacion = value; }
        }

        public int Id_Unidad_Funcional
        {
            get { return id_Unidad_Funcional; }
            set { id_Unidad_Funcional = value; }
        }
    }
}
