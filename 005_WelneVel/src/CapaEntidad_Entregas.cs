/*
 * Data holder for a delivery record: private fields behind get/set properties with no checks, plus
 * a constructor that sets defaults. It embeds a CapaEntidad_Personas object, so Persona reads as a
 * usable object unless a caller sets it to null.
 */
using System;

namespace WelneVel
{
    public class CapaEntidad_Entregas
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
        private int id_Trans_Rem;
        /// <summary>
        /// id_Actualizacion is not assigned in the constructor, so it keeps the int default of
        /// zero, the same value the other ids get explicitly.
        /// </summary>
        private int id_Actualizacion;
        private int id_Cliente;
        /// <summary>
        /// Unlike the numeric ids, the product id is a string, and it starts empty.
        /// </summary>
        private string id_Producto;
        private CapaEntidad_Personas persona;

        /// <summary>
        /// Ints start at zero and strings empty. The four dates share one placeholder timestamp,
        /// parsed with the invariant culture so the ':' separators in the format match on any
        /// machine.
        /// </summary>
        public CapaEntidad_Entregas()
        {
            this.id_Entrega = 0;
            this.estado = 0;
            this.clave = "";
            this.fecha_Generacion = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            this.fecha_Retiro = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            this.fecha_Venc = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            this.fecha_Anulacion = DateTime.ParseExact("1900-01-01 01:01:01,531", "yyyy-MM-dd HH:mm:ss,fff", System.Globalization.CultureInfo.InvariantCulture);
            this.email = "";
            this.id_Box = 0;
            this.id_Persona = 0;
            this.id_Unidad_Funcional = 0;
            this.id_Trans_Rem = 0;
            this.id_Cliente = 0;
            this.id_Producto = "";
            // A new CapaEntidad_Personas is built for every delivery object, even if Persona is
            // replaced afterwards.
            this.persona = new CapaEntidad_Personas();
        }

        public int Id_Entrega
        {
            get { return this.id_Entrega; }
            set { this.id_Entrega = value; }
        }

        /// <summary>
        /// Estado is a bare int; the class puts no range check on its values.
        /// </summary>
        public int Estado
        {
            get { return this.estado; }
            set { this.estado = value; }
        }

        public string Clave
        {
            get { return this.clave; }
            set { this.clave = value; }
        }

        public DateTime Fecha_Generacion
        {
            get { return this.fecha_Generacion; }
            set { this.fecha_Generacion = value; }
        }

        public DateTime Fecha_Retiro
        {
            get { return this.fecha_Retiro; }
            set { this.fecha_Retiro = value; }
        }

        public DateTime Fecha_Venc
        {
            get { return this.fecha_Venc; }
            set { this.fecha_Venc = value; }
        }

        public DateTime Fecha_Anulacion
        {
            get { return this.fecha_Anulacion; }
            set { this.fecha_Anulacion = value; }
        }

        public string Email
        {
            get { return this.email; }
            set { this.email = value; }
        }

        public int Id_Box
        {
            get { return this.id_Box; }
            set { this.id_Box = value; }
        }

        public int Id_Persona
        {
            get { return this.id_Persona; }
            set { this.id_Persona = value; }
        }

        public int Id_Unidad_Funcional
        {
            get { return this.id_Unidad_Funcional; }
            set { this.id_Unidad_Funcional = value; }
        }

        public int Id_Trans_Rem
        {
            get { return this.id_Trans_Rem; }
            set { this.id_Trans_Rem = value; }
        }

        public int Id_Actualizacion
        {
            get { return this.id_Actualizacion; }
            set { this.id_Actualizacion = value; }
        }

        public int Id_Cliente
        {
            get { return id_Cliente; }
            set { id_Cliente = value; }
        }

        public string Id_Producto
        {
            get { return id_Producto; }
            set { id_Producto = value; }
        }

        /// <summary>
        /// The setter stores the reference as given, so the caller's object and this entity then
        /// share it.
        /// </summary>
        public CapaEntidad_Personas Persona
        {
            get { return this.persona; }
            set { this.persona = value; }
        }


    }
}
