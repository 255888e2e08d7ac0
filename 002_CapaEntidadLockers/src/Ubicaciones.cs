/*
 * Holds one record of an int key, a Razon_Social, an active flag, two timestamps, address parts
 * and an Observacion. Lockers and Unidad_Funcional each keep an int Id_Ubicacion with the same
 * name as this key, though no code here links them. The constructor sets every member to a
 * default, and the properties pass values through.
 */
using System;

namespace CapaEntidad_Lockers
{
    public class Ubicaciones
    {
        private int id_Ubicacion;
        private string razon_Social;
        private bool activo;
        private DateTime fecha_Alta;
        private DateTime fecha_Baja;
        private string direccion_Calle;
        /// <summary>
        /// Direccion_Nro is an int, so a number containing letters can't be stored here, while
        /// Direccion_CP is a string and takes any text.
        /// </summary>
        private int direccion_Nro;
        private string direccion_CP;
        private string localidad_Descrip;
        private string provincia_Descrip;
        private string pais_Descrip;
        private string observacion;
        
        public Ubicaciones()
        {
            Id_Ubicacion = 0;
            Razon_Social = "";
            Activo = false;
            // Both dates start at one fixed instant parsed with the invariant culture, so the
            // default is the same whatever the machine's locale.
            Fecha_Alta = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            Fecha_Baja = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            Direccion_Calle = "";
            // Direccion_Nro defaults to 0, which can't be told apart from an address number that
            // was actually set to 0.
            Direccion_Nro = 0;
            Direccion_CP = "";
            Localidad_Descrip = "";
            Provincia_Descrip = "";
            Pais_Descrip = "";
            // Every text field defaults to empty rather than null, but each setter still accepts
            // null.
            Observacion = "";
        }

        public int Id_Ubicacion
        {
            get { return id_Ubicacion; }
            set { id_Ubicacion = value; }
        }

        public string Razon_Social
        {
            get { return razon_Social; }
            set { razon_Social = value; }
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

        public string Localidad_Descrip
        {
            get { return localidad_Descrip; }
            set { localidad_Descrip = value; }
        }

        public string Provincia_Descrip
        {
            get { return provincia_Descrip; }
            set { provincia_Descrip = value; }
        }

        public string Pais_Descrip
        {
            get { return pais_Descrip; }
            set { pais_Descrip = value; }
        }

        public string Observacion
        {
            get { return observacion; }
            set { observacion = value; }
        }
    }

    
}
