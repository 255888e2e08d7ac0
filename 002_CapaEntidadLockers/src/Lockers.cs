/*
 * Describes one unit by an int key, an active flag, two timestamps, text fields, six PSerial_
 * settings, network names and an Id_Ubicacion. It also owns the list of its Lockers_Modulos, and
 * each of those in turn owns its Lockers_Modulos_Boxes. The constructor gives every member a
 * default and creates an empty list, and the properties pass values through unchecked.
 */
using System;
using System.Collections.Generic;

namespace CapaEntidad_Lockers
{
    public class Lockers
    {
        private int id_Locker;
        private bool activo;
        private DateTime fecha_Alta;
        private DateTime fecha_Baja;
        private string descripcion;
        private string nro_Serie;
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
        /// The list is the only link from a Lockers to its modules. Each module's own Id_Locker is
        /// a separate int, and nothing here keeps it equal to this object's Id_Locker.
        /// </summary>
        private List<Lockers_Modulos> modulos;

        public Lockers()
        {
            Id_Locker = 0;
            Activo = false;
            // Both dates start at the same fixed instant parsed with the invariant culture, giving
            // a default that does not vary with the machine's locale.
            Fecha_Alta = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            Fecha_Baja = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            Descripcion = "";
            Nro_Serie = "";
            PSerial_Nro = 0;
            // The PSerial_ numbers start at 0 and the PSerial_ strings start empty. Nothing here
            // limits their range, so 0 and empty only show that they were never filled.
            PSerial_Veloc = 0;
            PSerial_Paridad = "";
            PSerial_BitsDatos = 0;
            PSerial_ControlFlujo = "";
            PSerial_BitsParada = 0;
            // The network fields are strings that default to empty rather than null, though their
            // setters still accept null.
            IP_Local = "";
            PC_Nombre = "";
            IP_Publico = "";
            Host_Publico = "";
            Observacion = "";
            Id_Ubicacion = 0;

            // Modulos starts as an empty list rather than null, so callers can add to it or
            // iterate over it at once. The setter can still replace it with another list or with
            // null, and the getter hands out the stored list itself, so changes made through it
            // change this object.
            Modulos = new List<Lockers_Modulos>();
        }

        public int Id_Locker
        {
            get { return id_Locker; }
            set { id_Locker = value; }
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

        public string Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }

        public string Nro_Serie
        {
            get { return nro_Serie; }
            set { nro_Serie = value; }
        }

        public int PSerial_Nro
        {
            get { return pSerial_Nro; }
            set { pSerial_Nro = value; }
        }

        public int PSerial_Veloc
        {
            get { return pSerial_Veloc; }
            set { pSerial_Veloc = value; }
        }

        public string PSerial_Paridad
        {
            get { return pSerial_Paridad; }
            set { pSerial_Paridad = value; }
        }

        public int PSerial_BitsDatos
        {
            get { return pSerial_BitsDatos; }
            set { pSerial_BitsDatos = value; }
        }

        public string PSerial_ControlFlujo
        {
            get { return pSerial_ControlFlujo; }
            set { pSerial_ControlFlujo = value; }
        }

        public int PSerial_BitsParada
        {
            get { return pSerial_BitsParada; }
            set { pSerial_BitsParada = value; }
        }
        
        public string IP_Local
        {
            get { return iP_Local; }
            set { iP_Local = value; }
        }

        public string PC_Nombre
        {
            get { return pC_Nombre; }
            set { pC_Nombre = value; }
        }

        public string IP_Publico
        {
            get { return iP_Publico; }
            set { iP_Publico = value; }
        }

        public string Host_Publico
        {
            get { return host_Publico; }
            set { host_Publico = value; }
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

        public List<Lockers_Modulos> Modulos
        {
            get { return modulos; }
            set { modulos = value; }
        }
    
    }
}
