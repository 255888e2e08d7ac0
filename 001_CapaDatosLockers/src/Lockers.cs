/*
 * Loads from SQL Server the lockers registered for the computer running the code, together with
 * their modules and each module's boxes, and returns them as entity objects. Lockers.Traer filters
 * by machine name and, for each locker row, calls Lockers_Modulos.Traer, which in turn calls
 * Lockers_Modulos_Boxes.Traer for each module. One load therefore runs one query per level for
 * each parent row. Every query wraps columns in ISNULL so that the conversions receive defaults,
 * and every row is read by column position. Comma-separated command strings are turned into byte
 * arrays, and any failure is rethrown as a plain Exception whose message names the layer, the
 * class and the method.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace CapaDatos_Lockers
{
    public class Lockers
    {
        /// <summary>
        /// Returns an empty list when no row matches this computer's name. The query has no ORDER
        /// BY, so the list follows whatever row order the server returns.
        /// </summary>
        public List<CapaEntidad_Lockers.Lockers> Traer()
        {
            List<CapaEntidad_Lockers.Lockers> Lista = new List<CapaEntidad_Lockers.Lockers>();
            // A single module reader serves every locker row in the loop below.
            Lockers_Modulos ObjLockers_Modulos = new Lockers_Modulos();
            // This initial empty list is discarded: each locker receives the list returned by
            // Traer for its own Id_Locker.
            List<CapaEntidad_Lockers.Lockers_Modulos> Lista_Modulos = new List<CapaEntidad_Lockers.Lockers_Modulos>();

            DataTable lDT = new DataTable();

            String strSQL = "SELECT";
            strSQL += " ISNULL(Id_Locker, 0) AS Id_Locker,";
            strSQL += " ISNULL(Activo, 0) AS Activo,";
            // A null date becomes 1900-01-01. Style 120 produces text such as "1900-01-01
            // 00:00:00", which Convert.ToDateTime at the row mapping parses back using the current
            // culture.
            strSQL += " CONVERT(VARCHAR(20), ISNULL(Fecha_Alta, '19000101'), 120) AS Fecha_Alta,";
            strSQL += " CONVERT(VARCHAR(20), ISNULL(Fecha_Baja, '19000101'), 120) AS Fecha_Baja,";
            strSQL += " ISNULL(Descripcion, '') AS Descripcion,";
            strSQL += " ISNULL(Nro_Serie, '') AS Nro_Serie,";
            strSQL += " ISNULL(PSerial_Nro, 0) AS PSerial_Nro,";
            strSQL += " ISNULL(PSerial_Veloc, 0) AS PSerial_Veloc,";
            strSQL += " ISNULL(PSerial_Paridad, '') AS PSerial_Paridad,";
            strSQL += " ISNULL(PSerial_BitsDatos, '') AS PSerial_BitsDatos,";
            strSQL += " ISNULL(PSerial_ControlFlujo, '') AS PSerial_ControlFlujo,";
            strSQL += " ISNULL(PSerial_BitsParada, 0) AS PSerial_BitsParada,";
            strSQL += " ISNULL(IP_Local, '') AS IP_Local,";
            strSQL += " ISNULL(PC_Nombre, '') AS PC_Nombre,";
            strSQL += " ISNULL(IP_Publico, '') AS IP_Publico,";
            strSQL += " ISNULL(Host_Publico, '') AS Host_Publico,";
            strSQL += " ISNULL(Observacion, '') AS Observacion,";
            strSQL += " ISNULL(Id_Ubicacion, 0) AS Id_Ubicacion";
            strSQL += " FROM Lockers";
            strSQL += " WHERE";
            // Rows are compared with ISNULL(PC_Nombre, ''), so a row with a null PC name is
            // compared as '' and is never returned for a named machine.
            strSQL += " ISNULL(PC_Nombre, '') = @PC_Nombre";

            try
            {
                // An adapter built from a connection string creates its own connection, and Fill
                // opens that connection and closes it again.
                SqlDataAdapter lSQL_DA = new SqlDataAdapter(strSQL, CapaDatos_Lockers.Conexion.strConexion);
                // AddWithValue infers the parameter type from the string returned by
                // Environment.MachineName.
                lSQL_DA.SelectCommand.Parameters.AddWithValue("@PC_Nombre", System.Environment.MachineName);
                lSQL_DA.Fill(lDT);

                // Each field is read by index 0 to 17 in SELECT-list order, so adding or
                // reordering a column in the query means shifting every later index.
                foreach (DataRow row in lDT.Rows)
                {
                    CapaEntidad_Lockers.Lockers lLockers = new CapaEntidad_Lockers.Lockers();
                    lLockers.Id_Locker = Convert.ToInt32(row[0]);
                    // Only a value of 1 makes the locker active. A 0, a null that ISNULL mapped to
                    // 0, or any other number gives false.
                    if (Convert.ToInt32(row[1]) == 1)
                    {
                        lLockers.Activo = true;
                    }
                    else
                    {
                        lLockers.Activo = false;
                    }
                    lLockers.Fecha_Alta = Convert.ToDateTime(row[2]);
                    lLockers.Fecha_Baja = Convert.ToDateTime(row[3]);
                    lLockers.Descripcion = row[4].ToString();
                    lLockers.Nro_Serie = row[5].ToString();
                    lLockers.PSerial_Nro = Convert.ToInt32(row[6]);
                    lLockers.PSerial_Veloc = Convert.ToInt32(row[7]);
                    lLockers.PSerial_Paridad = row[8].ToString();
                    lLockers.PSerial_BitsDatos = Convert.ToInt32(row[9]);
                    lLockers.PSerial_ControlFlujo = row[10].ToString();
                    lLockers.PSerial_BitsParada = Convert.ToInt32(row[11]);
                    lLockers.IP_Local = row[12].ToString();
                    lLockers.PC_Nombre = row[13].ToString();
                    lLockers.IP_Publico = row[14].ToString();
                    lLockers.Host_Publico = row[15].ToString();
                    lLockers.Observacion = row[16].ToString();
                    lLockers.Id_Ubicacion = Convert.ToInt32(row[17]);

                    // This step adds one module query per locker, and each module then adds one
                    // box query of its own.
                    Lista_Modulos = ObjLockers_Modulos.Traer(lLockers.Id_Locker);
                    lLockers.Modulos = Lista_Modulos;

                    Lista.Add(lLockers);
                };
            }
            catch (SqlException lSQLEx)
            {
                // Only the message text of the SQL error survives; the exception type and stack
                // trace are not carried into the new Exception.
                throw new Exception("Capa: Datos. Clase: Lockers. Metodo: Traer. Excepcion SQL. Descripcion: " + lSQLEx.Message);
            }
            catch (Exception lGenEx)
            {
                // Failures in the nested Traer calls arrive here already wrapped as Exception, so
                // their messages get a second prefix, for example "...Clase: Lockers... Excepcion
                // GRAL. Descripcion: Capa: Datos. Clase: Lockers_Modulos...".
                throw new Exception("Capa: Datos. Clase: Lockers. Metodo: Traer. Excepcion GRAL. Descripcion: " + lGenEx.Message);
            }

            // Reached only when the query and every nested load succeed, because each catch
            // rethrows.
            return Lista;
        }
    }

    //LOCKERS_MODULOS
    public class Lockers_Modulos
    {
        /// <summary>
        /// Returns the modules whose Id_Locker equals pId_Locker. Rows with a null Id_Locker
        /// compare as 0, so passing 0 returns those rows.
        /// </summary>
        public List<CapaEntidad_Lockers.Lockers_Modulos> Traer(int pId_Locker)
        {
            List<CapaEntidad_Lockers.Lockers_Modulos> Lista = new List<CapaEntidad_Lockers.Lockers_Modulos>();

            // A single box reader is reused for every module row.
            Lockers_Modulos_Boxes ObjLockers_Modulos_Boxes = new Lockers_Modulos_Boxes();
            List<CapaEntidad_Lockers.Lockers_Modulos_Boxes> Lista_Boxes = new List<CapaEntidad_Lockers.Lockers_Modulos_Boxes>();

            DataTable lDT = new DataTable();

            String strSQL = "SELECT";
            strSQL += " ISNULL(Id_Modulo, 0) AS Id_Modulo,";
            strSQL += " ISNULL(Activo, 0) AS Activo,";
            strSQL += " ISNULL(Descripcion, '') AS Descripcion,";
            strSQL += " ISNULL(Observacion, '') AS Observacion,";
            strSQL += " ISNULL(Descrip_Corta, '') AS Descrip_Corta,";
            strSQL += " ISNULL(Cmd_Estado, '') AS Cmd_Estado,";
            strSQL += " ISNULL(Id_Locker, 0) AS Id_Locker";
            strSQL += " FROM Lockers_Modulos";
            strSQL += " WHERE";
            strSQL += " ISNULL(Id_Locker, 0) = @Id_Locker";

            try
            {
                SqlDataAdapter lSQL_DA = new SqlDataAdapter(strSQL, CapaDatos_Lockers.Conexion.strConexion);
                // The parameter is typed as Int, matching the ISNULL(Id_Locker, 0) comparison.
                lSQL_DA.SelectCommand.Parameters.Add("@Id_Locker", SqlDbType.Int).Value = pId_Locker;
                lSQL_DA.Fill(lDT);

                foreach (DataRow row in lDT.Rows)
                {
                    CapaEntidad_Lockers.Lockers_Modulos lLockers_Modulos = new CapaEntidad_Lockers.Lockers_Modulos();
                    lLockers_Modulos.Id_Modulo = Convert.ToInt32(row[0]);
                    // Same rule as for lockers: only a value of 1 counts as active.
                    if (Convert.ToInt32(row[1]) == 1)
                    {
                        lLockers_Modulos.Activo = true;
                    }
                    else
                    {
                        lLockers_Modulos.Activo = false;
                    }
                    lLockers_Modulos.Descripcion = row[2].ToString();
                    lLockers_Modulos.Observacion = row[3].ToString();
                    lLockers_Modulos.Descrip_Corta = row[4].ToString();
                    lLockers_Modulos.Cmd_Estado = row[5].ToString();
                    // The conversion runs on every row. A null Cmd_Estado arrives as '', which
                    // splits into one empty piece that Convert.ToByte cannot parse, and the whole
                    // load then fails through the general catch.
                    lLockers_Modulos.Cmd_Estado_Arr = ConvertirCmdAArrayByte(lLockers_Modulos.Cmd_Estado);
                    lLockers_Modulos.Id_Locker = Convert.ToInt32(row[6]);

                    // The boxes are fetched per module with a query of their own, keyed on the
                    // module's Id_Modulo.
                    Lista_Boxes = ObjLockers_Modulos_Boxes.Traer(lLockers_Modulos.Id_Modulo);
                    lLockers_Modulos.Boxes = Lista_Boxes;

                    Lista.Add(lLockers_Modulos);
                };
            }
            catch (SqlException lSQLEx)
            {
                throw new Exception("Capa: Datos. Clase: Lockers_Modulos. Metodo: Traer. Excepcion SQL. Descripcion: " + lSQLEx.Message);
            }
            catch (Exception lGenEx)
            {
                throw new Exception("Capa: Datos. Clase: Lockers_Modulos. Metodo: Traer. Excepcion GRAL. Descripcion: " + lGenEx.Message);
            }

            return Lista;
        }
        /// <summary>
        /// Splits the text on commas and parses each piece as a decimal byte from 0 to 255. For
        /// example, "2,0,5" gives {2, 0, 5}. A piece above 255 throws OverflowException, and a
        /// non-numeric or empty piece throws FormatException.
        /// </summary>
        private Byte[] ConvertirCmdAArrayByte(String pCadenaCmd)
        {
            String[] Cadena = pCadenaCmd.Split(',');
            int lCantidad = Cadena.Length;
            // The array length equals the number of pieces, empty ones included, so "1,2," gives
            // three slots and the third piece fails to parse.
            Byte[] NuevoPaquete = new Byte[lCantidad];
            int Contador = 0;
            foreach (String Caracter in Cadena)
            {
                // Convert.ToByte parses with the current culture and allows surrounding
                // whitespace, so "1, 2" still works.
                Byte Valor = Convert.ToByte(Caracter);
                NuevoPaquete[Contador] = Valor;
                Contador++;
            }
            return NuevoPaquete;
        }
    }
    //LOCKERS_MODULOS

    //LOCKERS MODULOS BOXES
    public class Lockers_Modulos_Boxes
    {
        /// <summary>
        /// Returns the boxes whose Id_Modulo equals pId_Modulo. Rows with a null Id_Modulo compare
        /// as 0, and the result is an empty list when nothing matches.
        /// </summary>
        public List<CapaEntidad_Lockers.Lockers_Modulos_Boxes> Traer(int pId_Modulo)
        {
            List<CapaEntidad_Lockers.Lockers_Modulos_Boxes> Lista = new List<CapaEntidad_Lockers.Lockers_Modulos_Boxes>();
            DataTable lDT = new DataTable();

            String strSQL = "SELECT";
            strSQL += " ISNULL(Id_Box, 0) AS Id_Box,";
            strSQL += " ISNULL(Bornera_Nro, 0) AS Bornera_Nro,";
            strSQL += " ISNULL(Activo, 0) AS Activo,";
            strSQL += " ISNULL(Descripcion, '') AS Descripcion,";
            strSQL += " ISNULL(Estado, '') AS Estado,";
            strSQL += " ISNULL(Alto, 0) AS Alto,";
            strSQL += " ISNULL(Largo, 0) AS Largo,";
            strSQL += " ISNULL(Ancho, 0) AS Ancho,";
            strSQL += " ISNULL(Descrip_Corta, '') AS Descrip_Corta,";
            strSQL += " ISNULL(Cmd_Apertura, '') AS Cmd_Apertura,";
            strSQL += " ISNULL(Id_Modulo, 0) AS Id_Modulo";
            strSQL += " FROM Lockers_Modulos_Boxes";
            strSQL += " WHERE";
            strSQL += " ISNULL(Id_Modulo, 0) = @Id_Modulo";

            try
            {
                SqlDataAdapter lSQL_DA = new SqlDataAdapter(strSQL, CapaDatos_Lockers.Conexion.strConexion);
                lSQL_DA.SelectCommand.Parameters.Add("@Id_Modulo", SqlDbType.Int).Value = pId_Modulo;
                lSQL_DA.Fill(lDT);
                foreach (DataRow row in lDT.Rows)
                {
                    CapaEntidad_Lockers.Lockers_Modulos_Boxes lLockers_Modulos_Boxes = new CapaEntidad_Lockers.Lockers_Modulos_Boxes();
                    lLockers_Modulos_Boxes.Id_Box = Convert.ToInt32(row[0]);
                    lLockers_Modulos_Boxes.Bornera_Nro = Convert.ToInt32(row[1]);
                    // Only a value of 1 marks the box as active.
                    if (Convert.ToInt32(row[2]) == 1)
                    {
                        lLockers_Modulos_Boxes.Activo = true;
                    }
                    else
                    {
                        lLockers_Modulos_Boxes.Activo = false;
                    }
                    lLockers_Modulos_Boxes.Descripcion = row[3].ToString();
                    lLockers_Modulos_Boxes.Estado = row[4].ToString();
                    // The Estado read from the database is overwritten right away: active boxes
                    // become "C" and inactive ones "I", so the stored value never reaches the
                    // caller.
                    if (lLockers_Modulos_Boxes.Activo == true)
                    {
                        lLockers_Modulos_Boxes.Estado = "C"; //CERRADO
                    }
                    else
                    {
                        lLockers_Modulos_Boxes.Estado = "I"; //INICIAL
                    }
                    // The dimensions are converted to decimal, and a null dimension arrives as 0.
                    lLockers_Modulos_Boxes.Alto = Convert.ToDecimal(row[5]);
                    lLockers_Modulos_Boxes.Largo = Convert.ToDecimal(row[6]);
                    lLockers_Modulos_Boxes.Ancho = Convert.ToDecimal(row[7]);
                    lLockers_Modulos_Boxes.Descrip_Corta = row[8].ToString();
                    
                    lLockers_Modulos_Boxes.Cmd_Apertura = row[9].ToString();
                    // A null Cmd_Apertura arrives as '', which cannot be parsed into a byte, so
                    // every box row needs a numeric command list.
                    lLockers_Modulos_Boxes.Cmd_Apertura_Arr = ConvertirCmdAArrayByte(lLockers_Modulos_Boxes.Cmd_Apertura);

                    // The column positions here run from 0 to 10 in the same order as this SELECT
                    // list.
                    lLockers_Modulos_Boxes.Id_Modulo = Convert.ToInt32(row[10]);

                    Lista.Add(lLockers_Modulos_Boxes);
                };
            }
            catch (SqlException lSQLEx)
            {
                throw new Exception("Capa: Datos. Clase: Lockers_Modulos_Boxes. Metodo: Traer. Excepcion SQL. Descripcion: " + lSQLEx.Message);
            }
            catch (Exception lGenEx)
            {
                throw new Exception("Capa: Datos. Clase: Lockers_Modulos_Boxes. Metodo: Traer. Excepcion GRAL. Descripcion: " + lGenEx.Message);
            }

            return Lista;
        }
        /// <summary>
        /// This has the same body as the converter in Lockers_Modulos, so a change to the parsing
        /// rules has to be made in both places.
        /// </summary>
        private Byte[] ConvertirCmdAArrayByte(String pCadenaCmd)
        {
            String[] Cadena = pCadenaCmd.Split(',');
            int lCantidad = Cadena.Length;
            Byte[] NuevoPaquete = new Byte[lCantidad];
            int Contador = 0;
            foreach (String Caracter in Cadena)
            {
                Byte Valor = Convert.ToByte(Caracter);
                NuevoPaquete[Contador] = Valor;
                Contador++;
            }
            return NuevoPaquete;
        }
    }
    //LOCKERS MODULOS BOXES

    public class Personas
    {

        /// <summary>
        /// Personas has only this empty constructor.
        /// </summary>
        public Personas()
        {

        }
    }
}
