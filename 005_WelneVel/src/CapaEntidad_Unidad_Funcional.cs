/*
 * A mutable data class for a functional unit, with its own business name, web email, address
 * fields, client id and the location it belongs to. The location is held both as the id
 * Id_Ubicacion and as an embedded object. The constructor creates that embedded object, so a new
 * unit always has a non-null Ubicacion until a caller replaces it. As in the other entity classes,
 * strings start empty, numbers start at zero and dates start at a fixed timestamp.
 */
using System;
using System.Data.SqlClient;
using Newtonsoft.Json;


namespace WelneVel
{
    /// <summary>
    /// <para>Descripción breve de CapaEntidad_Unidad_Funcional.</para>
    /// </summary>

    public class CapaEntidad_Unidad_Funcional
    {

        #region Declaración de Variables Privadas

        private int id_Unidad_Funcional;
        private bool activo;
        private DateTime fecha_Alta;
        private DateTime fecha_Baja;
        private String razon_Social;
        private String email_Web;
        private String clave_Web;
        private String direccion_Calle;
        private int direccion_Nro;
        private String direccion_CP;
        private string observacion;
        /// <summary>
        /// Nothing keeps this id equal to ubicacion.Id_Ubicacion; a caller that fills one must also
        /// set the other.
        /// </summary>
        private int id_Ubicacion;
        private int id_Cliente;
        private CapaEntidad_Ubicaciones ubicacion;

        #endregion

        #region Constructores de la Clase

        public CapaEntidad_Unidad_Funcional()
        {
            id_Unidad_Funcional = 0;
            activo = false;
            // The literal's comma before the milliseconds matches the ",fff" in the format string.
            // Changing only one of them makes ParseExact throw when the object is built.
            fecha_Alta = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            fecha_Baja = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            razon_Social = "";
            email_Web = "";
            clave_Web = "";
            direccion_Calle = "";
            direccion_Nro = 0;
            direccion_CP = "";
            observacion = "";
            id_Ubicacion = 0;
            id_Cliente = 0;
            // A fresh, empty location whose id is zero and whose dates hold the default timestamp.
            ubicacion = new CapaEntidad_Ubicaciones();
        }

        #endregion

        #region Métodos Get-Set

        public int Id_Unidad_Funcional { get => id_Unidad_Funcional; set => id_Unidad_Funcional = value; }
        public bool Activo { get => activo; set => activo = value; }
        public DateTime Fecha_Alta { get => fecha_Alta; set => fecha_Alta = value; }
        public DateTime Fecha_Baja { get => fecha_Baja; set => fecha_Baja = value; }
        public string Razon_Social { get => razon_Social; set => razon_Social = value; }
        public string Email_Web { get => email_Web; set => email_Web = value; }
        public string Clave_Web { get => clave_Web; set => clave_Web = value; }
        public string Direccion_Calle { get => direccion_Calle; set => direccion_Calle = value; }
        public int Direccion_Nro { get => direccion_Nro; set => direccion_Nro = value; }
        public string Direccion_CP { get => direccion_CP; set => direccion_CP = value; }
        public string Observacion { get => observacion; set => observacion = value; }
        public int Id_Ubicacion { get => id_Ubicacion; set => id_Ubicacion = value; }
        public int Id_Cliente { get => id_Cliente; set => id_Cliente = value; }
        /// <summary>
        /// The setter accepts null, after which the constructor's guarantee of a non-null location
        /// no longer holds.
        /// </summary>
        public CapaEntidad_Ubicaciones Ubicacion { get => ubicacion; set => ubicacion = value; }

        #endregion

    }

}
