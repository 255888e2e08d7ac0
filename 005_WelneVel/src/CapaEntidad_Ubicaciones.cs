/*
 * A mutable data class for a location belonging to a client, with a business name, an address, an
 * active flag and start and end dates. The constructor sets every field to a non-null default, and
 * the dates get the same fixed timestamp used by the other entity classes. Locality, province and
 * country are stored only as free text.
 */
using System;
using System.Data.SqlClient;
using Newtonsoft.Json;


namespace WelneVel
{
    /// <summary>
    /// <para>Descripción breve de CapaEntidad_Ubicaciones.</para>
    /// </summary>

    public class CapaEntidad_Ubicaciones
    {

        #region Declaración de Variables Privadas

        private int id_Ubicacion;
        private String razon_Social;
        private bool activo;
        private DateTime fecha_Alta;
        private DateTime fecha_Baja;
        private String direccion_Calle;
        private int direccion_Nro;
        /// <summary>
        /// The postal code is stored as text while the street number is an int. The code is
        /// therefore never checked as a number, and a missing street number reads as zero.
        /// </summary>
        private String direccion_CP;
        private String localidad_Descrip;
        private String provincia_Descrip;
        private String pais_Descrip;
        /// <summary>
        /// The lowercase string keyword is the same type as String used on the other fields.
        /// </summary>
        private string observacion;
        /// <summary>
        /// A client id also appears on functional units and persons, and nothing here makes those
        /// values agree.
        /// </summary>
        private int id_Cliente;

        #endregion

        #region Constructores de la Clase

        public CapaEntidad_Ubicaciones()
        {
            id_Ubicacion = 0;
            razon_Social = "";
            activo = false;
            // An exact format with the invariant culture gives the same value under any regional
            // settings. Both dates start equal, so their values alone cannot tell whether an end
            // date was ever set.
            fecha_Alta = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            fecha_Baja = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            direccion_Calle = "";
            direccion_Nro = 0;
            direccion_CP = "";
            localidad_Descrip = "";
            provincia_Descrip = "";
            pais_Descrip = "";
            observacion = "";
            id_Cliente = 0;
        }

        #endregion

        #region Métodos Get-Set

        public int Id_Ubicacion { get => id_Ubicacion; set => id_Ubicacion = value; }
        public string Razon_Social { get => razon_Social; set => razon_Social = value; }
        public bool Activo { get => activo; set => activo = value; }
        public DateTime Fecha_Alta { get => fecha_Alta; set => fecha_Alta = value; }
        public DateTime Fecha_Baja { get => fecha_Baja; set => fecha_Baja = value; }
        public string Direccion_Calle { get => direccion_Calle; set => direccion_Calle = value; }
        public int Direccion_Nro { get => direccion_Nro; set => direccion_Nro = value; }
        public string Direccion_CP { get => direccion_CP; set => direccion_CP = value; }
        public string Localidad_Descrip { get => localidad_Descrip; set => localidad_Descrip = value; }
        public string Provincia_Descrip { get => provincia_Descrip; set => provincia_Descrip = value; }
        public string Pais_Descrip { get => pais_Descrip; set => pais_Descrip = value; }
        public string Observacion { get => observacion; set => observacion = value; }
        public int Id_Cliente { get => id_Cliente; set => id_Cliente = value; }

        #endregion

    }

}
