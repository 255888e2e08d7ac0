/*
 * Data holder for a locker: activity flag, dates, serial settings, local and public network names,
 * a location id and a list of modules. Every property is a plain get/set over a private field with
 * no validation. The constructor gives each field a defined default, so no string or list starts
 * as null.
 */
using System;
using System.Collections.Generic;

namespace WelneVel
{
    public class CapaEntidad_Lockers
    {
        private int id_Locker;
        private bool activo;
        private DateTime fecha_Alta;
        private DateTime fecha_Baja;
        private string descripcion;
        private string nro_Serie;
        /// <summary>
        /// The six pSerial fields hold serial settings, four as ints and two (Paridad,
        /// ControlFlujo) as strings. Nothing checks that they form a valid combination.
        /// </summary>
        private int pSerial_Nro;
        private int pSerial_Veloc;
        private string pSerial_Paridad;
        private int pSerial_BitsDatos;
        private string pSerial_ControlFlujo;
        private int pSerial_BitsParada;
        private string iP_Local;
        private string pC_Nombre;
        private string iP_Publico;
        private string host_Publico;
        private string observacion;
        private int id_Ubicacion;
        /// <summary>
        /// Modulos starts as an empty list, so callers can add modules without a null check.
        /// </summary>
        private List<CapaEntidad_Lockers_Modulos> modulos;
        private string id_Producto;

        public CapaEntidad_Lockers()
        {
            id_Locker = 0;
            activo = false;
            // Both dates start at one placeholder timestamp, parsed with the invariant culture so
            // the ':' in the format matches on any machine. Zeros and empty strings fill the
            // serial, network and id fields.
            fecha_Alta = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            fecha_Baja = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            descripcion = "";
            nro_Serie = "";

            pSerial_Nro = 0;
            pSerial_Veloc = 0;
            pSerial_Paridad = "";
            pSerial_BitsDatos = 0;
            pSerial_ControlFlujo = "";
            pSerial_BitsParada = 0;

            // Network fields are kept as free text; no address string is parsed or checked here.
            iP_Local = "";
            pC_Nombre = "";

            iP_Publico = "";
            host_Publico = "";

            observacion = "";
            id_Ubicacion = 0;
            modulos = new List<CapaEntidad_Lockers_Modulos>();
            id_Producto = "";
        }

        public int Id_Locker
        {
            get { return this.id_Locker; }
            set { this.id_Locker = value; }
        }

        /// <summary>
        /// Activo starts false, so a new locker counts as inactive until it is set.
        /// </summary>
        public bool Activo
        {
            get { return this.activo; }
            set { this.activo = value; }
        }

        public DateTime Fecha_Alta
        {
            get { return this.fecha_Alta; }
            set { this.fecha_Alta = value; }
        }

        public DateTime Fecha_Baja
        {
            get { return this.fecha_Baja; }
            set { this.fecha_Baja = value; }
        }

        public string Descripcion
        {
            get { return this.descripcion; }
            set { this.descripcion = value; }
        }

        public string Nro_Serie
        {
            get { return this.nro_Serie; }
            set { this.nro_Serie = value; }
        }

        public int PSerial_Nro
        {
            get { return this.pSerial_Nro; }
            set { this.pSerial_Nro = value; }
        }

        public int PSerial_Veloc
        {
            get { return this.pSerial_Veloc; }
            set { this.pSerial_Veloc = value; }
        }

        public string PSerial_Paridad
        {
            get { return this.pSerial_Paridad; }
            set { this.pSerial_Paridad = value; }
        }

        public int PSerial_BitsDatos
        {
            get { return this.pSerial_BitsDatos; }
            set { this.pSerial_BitsDatos = value; }
        }

        public string PSerial_ControlFlujo
        {
            get { return this.pSerial_ControlFlujo; }
            set { this.pSerial_ControlFlujo = value; }
        }

        public int PSerial_BitsParada
        {
            get { return this.pSerial_BitsParada; }
            set { this.pSerial_BitsParada = value; }
        }

        public string IP_Local
        {
            get { return this.iP_Local; }
            set { this.iP_Local = value; }
        }

        public string PC_Nombre
        {
            get { return this.pC_Nombre; }
            set { this.pC_Nombre = value; }
        }

        public string IP_Publico
        {
            get { return this.iP_Publico; }
            set { this.iP_Publico = value; }
        }

        public string Host_Publico
        {
            get { return this.host_Publico; }
            set { this.host_Publico = value; }
        }

        public string Observacion
        {
            get { return this.observacion; }
            set { this.observacion = value; }
        }

        public int Id_Ubicacion
        {
            get { return this.id_Ubicacion; }
            set { this.id_Ubicacion = value; }
        }

        /// <summary>
        /// The setter replaces the list reference as given, so assigning null here makes later
        /// reads of Modulos return null.
        /// </summary>
        public List<CapaEntidad_Lockers_Modulos> Modulos
        {
            get { return this.modulos; }
            set { this.modulos = value; }
        }

        /// <summary>
        /// Id_Producto is a string, as in CapaEntidad_Entregas, and starts empty.
        /// </summary>
        public string Id_Producto
        {
            get { return id_Producto; }
            set { id_Producto = value; }
        }

    }
}
