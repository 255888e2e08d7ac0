/*
 * A mutable data class for a person, linked to a functional unit and a client. The functional unit
 * is held both as an id and as an embedded object. The constructor fills every field so that
 * nothing starts as null: strings empty, ids zero and dates set to a fixed timestamp.
 */
using System;
using System.Data.SqlClient;
using Newtonsoft.Json;


namespace WelneVel
{
    /// <summary>
    /// <para>Descripción breve de CapaEntidad_Personas.</para>
    /// </summary>

    public class CapaEntidad_Personas
    {

        #region Declaración de Variables Privadas

        private int id_Persona;
        private bool activo;
        /// <summary>
        /// DateTime is a value type, so an unset date holds the constructor's timestamp rather than
        /// null.
        /// </summary>
        private DateTime fecha_Alta;
        private DateTime fecha_Baja;
        private String apellido;
        private String nombre;
        private String email_Web;
        private String clave_Web;
        private String observacion;
        private int id_Unidad_Funcional;
        private int id_Cliente;
        private CapaEntidad_Unidad_Funcional unidad_Funcional;

        #endregion

        #region Constructores de la Clase

        public CapaEntidad_Personas()
        {
            id_Persona = 0;
            activo = false;
            // ParseExact reads the literal with an exact format and the invariant culture, so the
            // result does not depend on the machine's culture. A mismatch between the literal and
            // the format would throw FormatException from the constructor.
            fecha_Alta = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            fecha_Baja = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            apellido = "";
            nombre = "";
            email_Web = "";
            clave_Web = "";
            observacion = "";
            id_Unidad_Funcional = 0;
            id_Cliente = 0;
            // The new unit creates its own location in turn, so each new person builds three
            // objects. Id_Unidad_Funcional is not kept in step with this object's id.
            unidad_Funcional = new CapaEntidad_Unidad_Funcional();
        }

        #endregion

        #region Métodos Get-Set

        public int Id_Persona { get => id_Persona; set => id_Persona = value; }
        public bool Activo { get => activo; set => activo = value; }
        public DateTime Fecha_Alta { get => fecha_Alta; set => fecha_Alta = value; }
        public DateTime Fecha_Baja { get => fecha_Baja; set => fecha_Baja = value; }
        public string Apellido { get => apellido; set => apellido = value; }
        public string Nombre { get => nombre; set => nombre = value; }
        public string Email_Web { get => email_Web; set => email_Web = value; }
        public string Clave_Web { get => clave_Web; set => clave_Web = value; }
        public string Observacion { get => observacion; set => observacion = value; }
        public int Id_Unidad_Funcional { get => id_Unidad_Funcional; set => id_Unidad_Funcional = value; }
        public int Id_Cliente { get => id_Cliente; set => id_Cliente = value; }
        public CapaEntidad_Unidad_Funcional Unidad_Funcional { get => unidad_Funcional; set => unidad_Funcional = value; }

        #endregion

    }

}
