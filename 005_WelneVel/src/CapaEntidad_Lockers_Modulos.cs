/*
 * Plain data classes describe a locker module and the boxes it contains, each holding only fields
 * with public get/set properties and no logic. A module reaches its boxes through a list, and each
 * box points back to its module by id. The constructors set numbers to zero, flags to false,
 * strings to empty and the command byte arrays to null. Each command is kept both as a string and
 * as a byte array, and neither class converts one into the other, so code that sets one form must
 * also set the other.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using Newtonsoft.Json;


namespace WelneVel
{
    /// <summary>
    /// <para>Descripción breve de CapaEntidad_Lockers_Modulos.</para>
    /// </summary>

    public class CapaEntidad_Lockers_Modulos
    {

        #region Declaración de Variables Privadas

        private int id_Modulo;
        private int nro_Modulo;
        private bool activo;
        private String descripcion;
        private String observacion;
        private int id_Locker;
        private String descrip_Corta;
        private String cmd_Estado;
        /// <summary>
        /// Unlike the string form, this array starts as null, so readers must check it for null
        /// before use.
        /// </summary>
        private byte[] cmd_Estado_Arr;
        private List<CapaEntidad_Lockers_Modulos_Boxes> boxes;
        private String id_Producto;

        #endregion

        #region Constructores de la Clase

        public CapaEntidad_Lockers_Modulos()
        {
            id_Modulo = 0;
            nro_Modulo = 0;
            activo = false;
            descripcion = "";
            observacion = "";
            id_Locker = 0;
            descrip_Corta = "";
            cmd_Estado = "";
            cmd_Estado_Arr = null;
            // Each module gets its own empty list, so boxes can be added at once. The setter below
            // can still replace it with null or with a list shared by other modules.
            boxes = new List<CapaEntidad_Lockers_Modulos_Boxes>();
            id_Producto = "";
        }

        #endregion

        #region Métodos Get-Set

        public int Id_Modulo { get => id_Modulo; set => id_Modulo = value; }
        public int Nro_Modulo { get => nro_Modulo; set => nro_Modulo = value; }
        public bool Activo { get => activo; set => activo = value; }
        public string Descripcion { get => descripcion; set => descripcion = value; }
        public string Observacion { get => observacion; set => observacion = value; }
        public int Id_Locker { get => id_Locker; set => id_Locker = value; }
        public string Descrip_Corta { get => descrip_Corta; set => descrip_Corta = value; }
        public string Cmd_Estado { get => cmd_Estado; set => cmd_Estado = value; }
        public byte[] Cmd_Estado_Arr { get => cmd_Estado_Arr; set => cmd_Estado_Arr = value; }
        public List<CapaEntidad_Lockers_Modulos_Boxes> Boxes { get => boxes; set => boxes = value; }
        public string Id_Producto { get => id_Producto; set => id_Producto = value; }

        #endregion

    }

    /// <summary>
    /// One box of a module, with its terminal number, state, size, opening command and product.
    /// </summary>
    public class CapaEntidad_Lockers_Modulos_Boxes
    {

        #region Declaración de Variables Privadas

        private int id_Box;
        private int bornera_Nro;
        private bool activo;
        private String descripcion;
        private String estado;
        /// <summary>
        /// The three sizes are decimals that start at zero; no unit is set or checked here.
        /// </summary>
        private Decimal alto;
        private Decimal ancho;
        private Decimal largo;
        private String descrip_Corta;
        private String cmd_Apertura;
        private byte[] cmd_Apertura_Arr;
        /// <summary>
        /// This copy of the module id is not tied to the parent's Id_Modulo or to membership in its
        /// Boxes list. Code that moves a box must update both.
        /// </summary>
        private int id_Modulo;
        private String id_Producto;

        #endregion

        #region Constructores de la Clase

        public CapaEntidad_Lockers_Modulos_Boxes()
        {
            id_Box = 0;
            bornera_Nro = 0;
            activo = false;
            descripcion = "";
            estado = "";
            alto = 0;
            largo = 0;
            ancho = 0;
            descrip_Corta = "";
            cmd_Apertura = "";
            // Like the module's state command, the opening command array starts as null while its
            // string form starts empty.
            cmd_Apertura_Arr = null;
            id_Modulo = 0;
            id_Producto = "";
        }

        #endregion

        #region Métodos Get-Set

        public int Id_Box { get => id_Box; set => id_Box = value; }
        public int Bornera_Nro { get => bornera_Nro; set => bornera_Nro = value; }
        public bool Activo { get => activo; set => activo = value; }
        public string Descripcion { get => descripcion; set => descripcion = value; }
        public string Estado { get => estado; set => estado = value; }
        public decimal Alto { get => alto; set => alto = value; }
        public decimal Ancho { get => ancho; set => ancho = value; }
        public decimal Largo { get => largo; set => largo = value; }
        public string Descrip_Corta { get => descrip_Corta; set => descrip_Corta = value; }
        public string Cmd_Apertura { get => cmd_Apertura; set => cmd_Apertura = value; }
        public byte[] Cmd_Apertura_Arr { get => cmd_Apertura_Arr; set => cmd_Apertura_Arr = value; }
        public int Id_Modulo { get => id_Modulo; set => id_Modulo = value; }
        public string Id_Producto { get => id_Producto; set => id_Producto = value; }

        #endregion

    }

}
