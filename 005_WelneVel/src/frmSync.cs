/*
 * Runs one unattended synchronization pass when the form loads, then exits. On load it refuses to
 * run if another copy is already running. It then reads the API address, token and debug setting
 * from the executable's config file into ObjEntidad_ConfigApp. Next it pulls updated locations,
 * functional units, people, lockers, modules and boxes from the API and sends each record to an
 * add or update call depending on its id, and finally reports pending-email and withdrawn
 * deliveries. The first step that fails sets the shared Flag_ERROR_PROCESO, and every later step
 * is skipped; failures are logged through CapaDatos_Actualizaciones with code "E".
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using System.Configuration;
using System.Diagnostics;

namespace WelneVel
{
    public partial class frmSync : Form
    {
        #region Propiedades
        /// <summary>
        /// Opened once when the form is created; ConfigurationUserLevel.None selects the
        /// configuration file of the running executable, not a per-user file, so the keys read in
        /// cargarConfiguraciones must exist in that file.
        /// </summary>
        private Configuration Config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);

        /// <summary>
        /// Carries the API address, token and debug machine name into every API call and delivery
        /// report; it holds only its initial values until cargarConfiguraciones fills it, so
        /// loading must happen before sincronizar runs.
        /// </summary>
        public CapaEntidad_ConfiguracionesApp ObjEntidad_ConfigApp = new CapaEntidad_ConfiguracionesApp();

        /// <summary>
        /// Shared log writer: each step records its outcome here under its own category, "S" when a
        /// batch of updates arrives and "E" with the exception message on failure.
        /// </summary>
        private CapaDatos_Actualizaciones CapaDatos_Actualizaciones = new CapaDatos_Actualizaciones();
        /// <summary>
        /// Set to true by the first failing step and never cleared, so every later guarded step in
        /// this run is skipped; the application exits either way.
        /// </summary>
        private Boolean Flag_ERROR_PROCESO = false;

        #endregion

        #region Constructor

        public frmSync()
        {
            InitializeComponent();
        }
        #endregion

        #region Eventos

        private void frmSync_Load(object sender, EventArgs e)
        {
            if (aplicacionYaAbierta())
            {
                // Application.Exit returns to its caller, so the return below is what stops a
                // second copy from also loading settings and synchronizing.
                cerrarAplicacion();
                return;
            }

            try
            {
                // Replaces the designer title with the product name and version taken from the
                // assembly attributes.
                this.Text = Application.ProductName + " - " + Application.ProductVersion;

                // The flag is still false on a fresh form; the guard that matters is the next one,
                // which skips synchronization when loading the settings failed.
                if (!Flag_ERROR_PROCESO)
                {
                    cargarConfiguraciones();
                }

                if (!Flag_ERROR_PROCESO)
                {
                    sincronizar();
                }

                // Exits whether or not a step failed; any failure has already been logged by the
                // step that caught it.
                cerrarAplicacion();
            } catch(Exception ex)
            {
                // Reached only by exceptions that the individual steps do not catch themselves;
                // the error is logged under frmSync_Load and the application still exits.
                this.CapaDatos_Actualizaciones.Agregar("frmSync_Load", "E", ex.Message);
                // An empty Debug_PC_Nombre keeps the run silent; any other value turns each logged
                // error into a blocking message box, which pauses the run until it is closed.
                if (this.ObjEntidad_ConfigApp.Debug_PC_Nombre != "")
                {
                    MessageBox.Show("ERROR. Procedimiento: frmSync. Metodo: frmSync_Load. Detalle: " + ex.Message);
                }

                this.Flag_ERROR_PROCESO = true;
                cerrarAplicacion();
            }
        }

        #endregion

        #region Metodos

        #region Privados

        /// <summary>
        /// GetProcessesByName includes the current process, so a count of 1 means this is the only
        /// copy; with one copy already running the count is 2 and the method returns true. Matching
        /// uses the process name alone, so any other program with the same executable name also
        /// counts.
        /// </summary>
        private static Boolean aplicacionYaAbierta()
        {
            // Obtengo el nombre del proceso que deseo verificar:
            var p_NombreProceso = Process.GetCurrentProcess().ProcessName;

            // Obtengo en un array todas las instancias del proceso a verificar
            Process[] procesos = Process.GetProcessesByName(p_NombreProceso);

            // Si hay mas de un proceso, retorno verdadero
            if (procesos.Length > 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Reads the three keys in order. A key absent from appSettings makes the indexer return
        /// null, so reading .Value throws; the error is logged and the flag stops synchronization.
        /// Keys read before the missing one stay assigned.
        /// </summary>
        private void cargarConfiguraciones()
        {
            try
            {
                this.ObjEntidad_ConfigApp.Api_URL = this.Config.AppSettings.Settings["Api_URL"].Value;
                this.ObjEntidad_ConfigApp.Api_Token = this.Config.AppSettings.Settings["Api_Token"].Value;
                this.ObjEntidad_ConfigApp.Debug_PC_Nombre = this.Config.AppSettings.Settings["Debug_PC_Nombre"].Value;
            }
            catch(Exception ex)
            {
                this.CapaDatos_Actualizaciones.Agregar("cargarConfiguraciones", "E", ex.Message);
                // Debug_PC_Nombre may not have been read yet when this runs, so whether a message
                // box appears depends on the value it already held.
                if (this.ObjEntidad_ConfigApp.Debug_PC_Nombre != "")
                {
                    MessageBox.Show("ERROR. Procedimiento: frmSync. Metodo: cargarConfiguraciones. Detalle: " + ex.Message);
                }

                this.Flag_ERROR_PROCESO = true;
            }
        }

        /// <summary>
        /// Application.Exit asks the message loops to end and closes the forms, but it returns to
        /// the caller, so code after a call still runs unless the caller returns.
        /// </summary>
        private void cerrarAplicacion()
        {
            Application.Exit();
        }

        #endregion

        #region Publicos

        #region SINCRONIZACION - Sincronizacion

        /// <summary>
        /// Runs the steps in a fixed order, each guarded by the flag. Example: if
        /// sincronizar_Personas fails, lockers, modules, boxes and both delivery reports are
        /// skipped for this run, while the locations and functional units already applied stay as
        /// they are.
        /// </summary>
        private void sincronizar()
        {
            try
            {
                if (!Flag_ERROR_PROCESO) { sincronizar_Ubicaciones(); }
                if (!Flag_ERROR_PROCESO) { sincronizar_Unidades_Funcionales(); }
                if (!Flag_ERROR_PROCESO) { sincronizar_Personas(); }
                if (!Flag_ERROR_PROCESO) { sincronizar_Lockers(); }
                if (!Flag_ERROR_PROCESO) { sincronizar_Lockers_Modulos(); }
                if (!Flag_ERROR_PROCESO) { sincronizar_Lockers_Modulos_Boxes(); }
                if (!Flag_ERROR_PROCESO) { informarEntregasPendientesMail(); }
                if (!Flag_ERROR_PROCESO) { informarEntregasRetiradas(); }
            }
            catch (Exception ex)
            {
                // Each step catches its own exceptions and sets the flag itself, so this handler
                // only sees failures raised outside those handlers.
                this.CapaDatos_Actualizaciones.Agregar("sincronizar", "E", ex.Message);
                if (this.ObjEntidad_ConfigApp.Debug_PC_Nombre != "")
                {
                    MessageBox.Show("ERROR. Procedimiento: frmSync. Metodo: sincronizar. Detalle: " + ex.Message);
                }

                this.Flag_ERROR_PROCESO = true;
            }
        }

        /// <summary>
        /// Fetches changed locations from the API with the loaded settings and applies each one. An
        /// Id_Ubicacion of 0 goes to Agregar_Ubicacion; any other id goes to Actualizar_Ubicacion.
        /// </summary>
        private void sincronizar_Ubicaciones()
        {
            List<CapaEntidad_Ubicaciones> LstObjEntidad_Ubicaciones = new List<CapaEntidad_Ubicaciones>();
            CapaDatos_Ubicaciones CapaDatos_Ubicaciones = new CapaDatos_Ubicaciones();

            try
            {
                LstObjEntidad_Ubicaciones = CapaDatos_Ubicaciones.TraerUbicaciones_Actualizadas_API(this.ObjEntidad_ConfigApp);

                // An empty result writes nothing and adds no log entry; the "S" entry is written
                // once per non-empty batch, before any record is applied.
                if (LstObjEntidad_Ubicaciones.Count > 0)
                {
                    this.CapaDatos_Actualizaciones.Agregar("Ubicaciones", "S", "");

                    // Actualizaciones
                    foreach (CapaEntidad_Ubicaciones ObjEntidad_Ubicacion in LstObjEntidad_Ubicaciones)
                    {
                        // Example: a batch with ids 0, 12 and 0 makes two add calls and one update
                        // call, in list order.
                        if (ObjEntidad_Ubicacion.Id_Ubicacion == 0)
                        {
                            CapaDatos_Ubicaciones.Agregar_Ubicacion(ObjEntidad_Ubicacion);
                        } else
                        {
                            CapaDatos_Ubicaciones.Actualizar_Ubicacion(ObjEntidad_Ubicacion);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // If a record in the middle of the loop fails, the records before it have already
                // been applied and the rest are not; the error is logged under the Ubicaciones
                // category.
                this.CapaDatos_Actualizaciones.Agregar("Ubicaciones", "E", ex.Message);
                if (this.ObjEntidad_ConfigApp.Debug_PC_Nombre != "")
                {
                    MessageBox.Show("ERROR. Procedimiento: frmSync. Metodo: sincronizar_Ubicaciones. Detalle: " + ex.Message);
                }

                this.Flag_ERROR_PROCESO = true;
            }
        }

        /// <summary>
        /// Same fetch-and-apply pattern for functional units, keyed on Id_Unidad_Funcional: 0 adds,
        /// anything else updates. Runs only after locations succeeded.
        /// </summary>
        private void sincronizar_Unidades_Funcionales()
        {
            List<CapaEntidad_Unidad_Funcional> LstObjEntidad_Unidades_Funcionales = new List<CapaEntidad_Unidad_Funcional>();
            CapaDatos_Unidad_Funcional CapaDatos_Unidad_Funcional = new CapaDatos_Unidad_Funcional();

            try
            {
                LstObjEntidad_Unidades_Funcionales = CapaDatos_Unidad_Funcional.TraerUnidad_Funcional_Actualizadas_API(this.ObjEntidad_ConfigApp);

                if (LstObjEntidad_Unidades_Funcionales.Count > 0)
                {
                    this.CapaDatos_Actualizaciones.Agregar("Unidad_Funcional", "S", "");

                    // Actualizaciones
                    foreach (CapaEntidad_Unidad_Funcional ObjEntidad_Unidad_Funcional in LstObjEntidad_Unidades_Funcionales)
                    {
                        if (ObjEntidad_Unidad_Funcional.Id_Unidad_Funcional == 0)
                        {
                            CapaDatos_Unidad_Funcional.Agregar_Unidad_Funcional(ObjEntidad_Unidad_Funcional);
                        }
                        else
                        {
                            CapaDatos_Unidad_Funcional.Actualizar_Unidad_Funcional(ObjEntidad_Unidad_Funcional);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.CapaDatos_Actualizaciones.Agregar("Unidad_Funcional", "E", ex.Message);
                if (this.ObjEntidad_ConfigApp.Debug_PC_Nombre != "")
                {
                    MessageBox.Show("ERROR. Procedimiento: frmSync. Metodo: sincronizar_Unidades_Funcionales. Detalle: " + ex.Message);
                }

                this.Flag_ERROR_PROCESO = true;
            }
        }

        /// <summary>
        /// Same pattern for people, keyed on Id_Persona; runs only after locations and functional
        /// units have both succeeded.
        /// </summary>
        private void sincronizar_Personas()
        {
            List<CapaEntidad_Personas> LstObjEntidad_Personas = new List<CapaEntidad_Personas>();
            CapaDatos_Personas CapaDatos_Personas = new CapaDatos_Personas();

            try
            {
                LstObjEntidad_Personas = CapaDatos_Personas.TraerPersonas_Actualizadas_API(this.ObjEntidad_ConfigApp);

                if (LstObjEntidad_Personas.Count > 0)
                {
                    this.CapaDatos_Actualizaciones.Agregar("Personas", "S", "");

                    // Actualizaciones
                    foreach (CapaEntidad_Personas ObjEntidad_Persona in LstObjEntidad_Personas)
                    {
                        if (ObjEntidad_Persona.Id_Persona == 0)
                        {
                            CapaDatos_Personas.Agregar_Persona(ObjEntidad_Persona);
                        }
                        else
                        {
                            CapaDatos_Personas.Actualizar_Persona(ObjEntidad_Persona);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.CapaDatos_Actualizaciones.Agregar("Personas", "E", ex.Message);
                if (this.ObjEntidad_ConfigApp.Debug_PC_Nombre != "")
                {
                    MessageBox.Show("ERROR. Procedimiento: frmSync. Metodo: sincronizar_Personas. Detalle: " + ex.Message);
                }

                this.Flag_ERROR_PROCESO = true;
            }
        }

        /// <summary>
        /// Same pattern for lockers, keyed on Id_Locker: 0 adds, any other id updates.
        /// </summary>
        private void sincronizar_Lockers()
        {
            List<CapaEntidad_Lockers> LstObjEntidad_Lockers = new List<CapaEntidad_Lockers>();
            CapaDatos_Lockers CapaDatos_Lockers = new CapaDatos_Lockers();

            try
            {
                LstObjEntidad_Lockers = CapaDatos_Lockers.TraerLockers_Actualizados_API(this.ObjEntidad_ConfigApp);

                if (LstObjEntidad_Lockers.Count > 0)
                {
                    this.CapaDatos_Actualizaciones.Agregar("Lockers", "S", "");

                    // Actualizaciones
                    foreach (CapaEntidad_Lockers ObjEntidad_Locker in LstObjEntidad_Lockers)
                    {
                        if (ObjEntidad_Locker.Id_Locker == 0)
                        {
                            CapaDatos_Lockers.Agregar_Locker(ObjEntidad_Locker);
                        }
                        else
                        {
                            CapaDatos_Lockers.Actualizar_Locker(ObjEntidad_Locker);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.CapaDatos_Actualizaciones.Agregar("Lockers", "E", ex.Message);
                if (this.ObjEntidad_ConfigApp.Debug_PC_Nombre != "")
                {
                    MessageBox.Show("ERROR. Procedimiento: frmSync. Metodo: sincronizar_Lockers. Detalle: " + ex.Message);
                }

                this.Flag_ERROR_PROCESO = true;
            }
        }

        /// <summary>
        /// Same pattern for locker modules, keyed on Id_Modulo; runs only after the lockers step
        /// succeeded.
        /// </summary>
        private void sincronizar_Lockers_Modulos()
        {
            List<CapaEntidad_Lockers_Modulos> LstObjEntidad_Lockers_Modulos = new List<CapaEntidad_Lockers_Modulos>();
            CapaDatos_Lockers_Modulos CapaDatos_Lockers_Modulos = new CapaDatos_Lockers_Modulos();

            try
            {
                LstObjEntidad_Lockers_Modulos = CapaDatos_Lockers_Modulos.TraerLockers_Modulos_Actualizados_API(this.ObjEntidad_ConfigApp);

                if (LstObjEntidad_Lockers_Modulos.Count > 0)
                {
                    this.CapaDatos_Actualizaciones.Agregar("Lockers_Modulos", "S", "");

                    // Actualizaciones
                    foreach (CapaEntidad_Lockers_Modulos ObjEntidad_Locker_Modulo in LstObjEntidad_Lockers_Modulos)
                    {
                        if (ObjEntidad_Locker_Modulo.Id_Modulo == 0)
                        {
                            CapaDatos_Lockers_Modulos.Agregar_Locker_Modulo(ObjEntidad_Locker_Modulo);
                        }
                        else
                        {
                            CapaDatos_Lockers_Modulos.Actualizar_Locker_Modulo(ObjEntidad_Locker_Modulo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.CapaDatos_Actualizaciones.Agregar("Lockers_Modulos", "E", ex.Message);
                if (this.ObjEntidad_ConfigApp.Debug_PC_Nombre != "")
                {
                    MessageBox.Show("ERROR. Procedimiento: frmSync. Metodo: sincronizar_Lockers_Modulos. Detalle: " + ex.Message);
                }

                this.Flag_ERROR_PROCESO = true;
            }
        }

        /// <summary>
        /// Same pattern for boxes, keyed on Id_Box; this is the last of the API pulls before the
        /// delivery reports.
        /// </summary>
        private void sincronizar_Lockers_Modulos_Boxes()
        {
            List<CapaEntidad_Lockers_Modulos_Boxes> LstObjEntidad_Lockers_Modulos_Boxes = new List<CapaEntidad_Lockers_Modulos_Boxes>();
            CapaDatos_Lockers_Modulos_Boxes CapaDatos_Lockers_Modulos_Boxes = new CapaDatos_Lockers_Modulos_Boxes();

            try
            {
                LstObjEntidad_Lockers_Modulos_Boxes = CapaDatos_Lockers_Modulos_Boxes.TraerLockers_Modulos_Boxes_Actualizados_API(this.ObjEntidad_ConfigApp);

                if (LstObjEntidad_Lockers_Modulos_Boxes.Count > 0)
                {
                    this.CapaDatos_Actualizaciones.Agregar("Lockers_Modulos_Boxes", "S", "");

                    // Actualizaciones
                    foreach (CapaEntidad_Lockers_Modulos_Boxes ObjEntidad_Locker_Modulo_Box in LstObjEntidad_Lockers_Modulos_Boxes)
                    {
                        if (ObjEntidad_Locker_Modulo_Box.Id_Box == 0)
                        {
                            CapaDatos_Lockers_Modulos_Boxes.Agregar_Locker_Modulo_Box(ObjEntidad_Locker_Modulo_Box);
                        }
                        else
                        {
                            CapaDatos_Lockers_Modulos_Boxes.Actualizar_Locker_Modulo_Box(ObjEntidad_Locker_Modulo_Box);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.CapaDatos_Actualizaciones.Agregar("Lockers_Modulos_Boxes", "E", ex.Message);
                if (this.ObjEntidad_ConfigApp.Debug_PC_Nombre != "")
                {
                    MessageBox.Show("ERROR. Procedimiento: frmSync. Metodo: sincronizar_Lockers_Modulos_Boxes. Detalle: " + ex.Message);
                }

                this.Flag_ERROR_PROCESO = true;
            }
        }

        /// <summary>
        /// Unlike the pull steps, this one gets its list from TraerPendientesEmail, which takes no
        /// settings; only the per-delivery report call receives ObjEntidad_ConfigApp. There is no
        /// count check and no "S" entry, so an empty list simply does nothing.
        /// </summary>
        private void informarEntregasPendientesMail()
        {
            CapaDatos_Entregas CapaDatos_Entregas = new CapaDatos_Entregas();
            List<CapaEntidad_Entregas> LstObjEntidad_Entregas = new List<CapaEntidad_Entregas>();

            try
            {
                LstObjEntidad_Entregas = CapaDatos_Entregas.TraerPendientesEmail();

                foreach (CapaEntidad_Entregas ObjEntidad_Entrega in LstObjEntidad_Entregas)
                {
                    // A failure on one delivery ends the loop, so the later pending deliveries are
                    // not reported in this run; the error is logged under ENTREGAS.
                    CapaDatos_Entregas.InformarEntregaPendienteEmail(ObjEntidad_Entrega, this.ObjEntidad_ConfigApp);
                }
            }
            catch (Exception ex)
            {
                this.CapaDatos_Actualizaciones.Agregar("ENTREGAS", "E", ex.Message);
                if (this.ObjEntidad_ConfigApp.Debug_PC_Nombre != "")
                {
                    MessageBox.Show("ERROR. Procedimiento: frmSync. Metodo: informarEntregasPendientesMail. Detalle: " + ex.Message);
                }

                this.Flag_ERROR_PROCESO = true;
            }
        }

        /// <summary>
        /// Reports withdrawn deliveries the same way, listing them with
        /// TraerRetiradas_PendientesInforme and sending each through InformarEntregaRetirada. It
        /// runs last, so a failure in any earlier step skips it.
        /// </summary>
        private void informarEntregasRetiradas()
        {
            CapaDatos_Entregas CapaDatos_Entregas = new CapaDatos_Entregas();
            List<CapaEntidad_Entregas> LstObjEntidad_Entregas = new List<CapaEntidad_Entregas>();

            try
            {
                LstObjEntidad_Entregas = CapaDatos_Entregas.TraerRetiradas_PendientesInforme();

                foreach (CapaEntidad_Entregas ObjEntidad_Entrega in LstObjEntidad_Entregas)
                {
                    CapaDatos_Entregas.InformarEntregaRetirada(ObjEntidad_Entrega, this.ObjEntidad_ConfigApp);
                }
            }
            catch (Exception ex)
            {
                // Logged under ENTREGAS_RETIRADAS, a category separate from the pending-email
                // report, so failures of the two reports can be told apart in the log.
                this.CapaDatos_Actualizaciones.Agregar("ENTREGAS_RETIRADAS", "E", ex.Message);
                if (this.ObjEntidad_ConfigApp.Debug_PC_Nombre != "")
                {
                    MessageBox.Show("ERROR. Procedimiento: frmSync. Metodo: informarEntregasRetiradas. Detalle: " + ex.Message);
                }

                this.Flag_ERROR_PROCESO = true;
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
