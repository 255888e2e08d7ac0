/*
 * Holds one record with an int key, an active flag, two timestamps, Email_Web and Clave_Web
 * strings, address fields, an Observacion and an Id_Ubicacion. Its fields overlap those of
 * Personas and Ubicaciones by name, but nothing here copies or shares values with them. The
 * constructor only sets defaults, and the properties pass values through.
 */
using System;

namespace CapaEntidad_Lockers
{
    public class Unidad_Funcional
    {
        private int id_Unidad_Funcional;
        private bool activo;
        private DateTime fecha_Alta;
        private DateTime fecha_Baja;
        private string razon_Social;
        private string email_Web;
        private string clave_Web;
        private string direccion_Calle;
        private int direccion_Nro;
        private string direccion_CP;
        private string observacion;
        /// <summary>
        /// Id_Ubicacion is a plain int that matches by name the key of Ubicaciones; nothing here
        /// checks it.
        /// </summary>
        private int id_Ubicacion;
        

        
        public Unidad_Funcional()
        {
            Id_Unidad_Funcional = 0;
            Activo = false;
            // Both dates start at one fixed instant parsed with the invariant culture, and Activo
            // starts false.
            Fecha_Alta = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            Fecha_Baja = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            Razon_Social = "";
            Email_Web = "";
            // Clave_Web is stored as given; the property neither checks nor changes it.
            Clave_Web = "";
            Direccion_Calle = "";
            // Direccion_Nro defaults to 0, like the key and Id_Ubicacion. The string fields
            // default to empty rather than null, until a caller assigns null through a setter.
            Direccion_Nro = 0;
            Direccion_CP = "";
            Observacion = "";
            Id_Ubicacion = 0;
        }

        public int Id_Unidad_Funcional
        {
            get { return id_Unidad_Funcional; }
            set { id_Unidad_Funcional = value; }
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

        public string Razon_Social
        {
            get { return razon_Social; }
            set { razon_Social = value; }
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

        public string Direccion_Calle
        {
            get { return direccion_Calle; }
            set { direccion_Calle = value; }
        }

        public int Direccion_Nro
        {
            get { return direccion_Nro; }
            set { direccion_Nro = value; }
        }

        public string Direccion_CP
        {
            get { return direccion_CP; }
            set { direccion_CP = value; }
        }

        public string Observacion
        {
            get { return observacion; }
            set { observacion = value; }
        }

        public int Id_Ubicacion
        {
            get { return id_Ubicacion; }
            set { id_Ubicacion = value; }
        }
    }
}
