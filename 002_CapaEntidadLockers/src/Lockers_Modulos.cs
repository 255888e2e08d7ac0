/*
 * Models the two lower levels of a tree. A Lockers_Modulos holds its own fields, a command kept
 * both as a string and as a byte array, and a list of Lockers_Modulos_Boxes; each box holds its
 * number, flags, three decimal sizes and its own command pair. Both classes fill every member with
 * a default in the constructor and expose get/set properties with no checks. Parent links are int
 * ids only, separate from the lists that actually hold the children.
 */
using System.Collections.Generic;

namespace CapaEntidad_Lockers
{
    public class Lockers_Modulos
    {
        private int id_Modulo;
        private bool activo;
        private string descripcion;
        private string observacion;
        private int id_Locker;
        private string descrip_Corta;
        private string cmd_Estado;
        /// <summary>
        /// The string and the byte array are stored apart, and setting one does not update the
        /// other, so they can disagree if only one is assigned.
        /// </summary>
        private byte[] cmd_Estado_Arr;

        private List<Lockers_Modulos_Boxes> boxes;

        public Lockers_Modulos()
        {
            Id_Modulo = 0;
            Activo = false;
            Descripcion = "";
            Observacion = "";
            Id_Locker = 0;
            Descrip_Corta = "";
            Cmd_Estado = "";
            // Unlike the other members, the array starts as null rather than empty, so any read
            // must check for null before taking its length or using its bytes.
            Cmd_Estado_Arr = null;

            // Boxes starts empty rather than null, and the getter returns the stored list itself,
            // so adding to it changes this module.
            Boxes = new List<Lockers_Modulos_Boxes>();
        }

        public int Id_Modulo
        {
            get { return id_Modulo; }
            set { id_Modulo = value; }
        }

        public bool Activo
        {
            get { return activo; }
            set { activo = value; }
        }

        public string Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }

        public string Observacion
        {
            get { return observacion; }
            set { observacion = value; }
        }

        public int Id_Locker
        {
            get { return id_Locker; }
            set { id_Locker = value; }
        }

        public string Descrip_Corta
        {
            get { return descrip_Corta; }
            set { descrip_Corta = value; }
        }

        public string Cmd_Estado
        {
            get { return cmd_Estado; }
            set { cmd_Estado = value; }
        }

        public byte[] Cmd_Estado_Arr
        {
            get { return cmd_Estado_Arr; }
            set { cmd_Estado_Arr = value; }
        }

        public List<Lockers_Modulos_Boxes> Boxes
        {
            get { return boxes; }
            set { boxes = value; }
        }

        
    }

    /// <summary>
    /// One box of a module. Bornera_Nro, the three decimal sizes and the Cmd_Apertura pair sit next
    /// to an Id_Modulo that no code ties to the module whose Boxes list holds this box.
    /// </summary>
    public class Lockers_Modulos_Boxes
    {
        private int id_Box;
        private int bornera_Nro;
        private bool activo;
        private string descripcion;
        private string estado;
        private decimal alto;
        private decimal ancho;
        private decimal largo;
        private string descrip_Corta;
        private string cmd_Apertura;
        private byte[] cmd_Apertura_Arr;
        private int id_Modulo;

        public Lockers_Modulos_Boxes()
        {
            Id_Box = 0;
            Bornera_Nro = 0;
            Activo = false;
            Descripcion = "";
            Estado = "";
            // The sizes default to 0 and accept any decimal, negatives included; nothing here
            // derives one size from another.
            Alto = 0;
            Largo = 0;
            Ancho = 0;
            Descrip_Corta = "";
            Cmd_Apertura = "";
            // As in Lockers_Modulos, the array form of the command starts as null while the string
            // starts empty, and the two are never synchronised.
            Cmd_Apertura_Arr = null;
            Id_Modulo = 0;
        }

        public int Id_Box
        {
            get { return id_Box; }
            set { id_Box = value; }
        }

        public int Bornera_Nro
        {
            get { return bornera_Nro; }
            set { bornera_Nro = value; }
        }

        public bool Activo
        {
            get { return activo; }
            set { activo = value; }
        }

        public string Descripcion
        {
            get { return descripcion; }
            set { descripcion = value; }
        }

        public string Estado
        {
            get { return estado; }
            set { estado = value; }
        }

        public decimal Alto
        {
            get { return alto; }
            set { alto = value; }
        }

        public decimal Ancho
        {
            get { return ancho; }
            set { ancho = value; }
        }

        public decimal Largo
        {
            get { return largo; }
            set { largo = value; }
        }

        public string Descrip_Corta
        {
            get { return descrip_Corta; }
            set { descrip_Corta = value; }
        }

        public string Cmd_Apertura
        {
            get { return cmd_Apertura; }
            set { cmd_Apertura = value; }
        }

        public byte[] Cmd_Apertura_Arr
        {
            get { return cmd_Apertura_Arr; }
            set { cmd_Apertura_Arr = value; }
        }

        public int Id_Modulo
        {
            get { return id_Modulo; }
            set { id_Modulo = value; }
        }
    }
    
}
