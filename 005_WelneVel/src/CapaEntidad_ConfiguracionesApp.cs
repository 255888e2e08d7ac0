/*
 * Holds the API address, token and optional debug machine name that
 * TraerUnidad_Funcional_Actualizadas_API reads. All three start as empty strings.
 */
namespace WelneVel
{
    public class CapaEntidad_ConfiguracionesApp
    {
        private string api_URL;
        private string api_Token;
        private string debug_PC_Nombre;

        public CapaEntidad_ConfiguracionesApp()
        {
            this.api_URL = "";
            this.api_Token = "";
            this.debug_PC_Nombre = "";
        }

        public string Api_URL
        {
            get { return this.api_URL; }
            set { this.api_URL = value; }
        }

        public string Api_Token
        {
            get { return this.api_Token; }
            set { this.api_Token = value; }
        }

        /// <summary>
        /// When not empty, this replaces the machine name sent to the API.
        /// </summary>
        public string Debug_PC_Nombre
        {
            get { return this.debug_PC_Nombre; }
            set { this.debug_PC_Nombre = value; }
        }
    }
}
