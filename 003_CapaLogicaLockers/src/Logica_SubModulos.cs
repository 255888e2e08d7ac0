/*
 * Holds a 16-by-24 grid of signed byte values, with rows 0 to 15 of 24 entries each, all zero at
 * construction and read or replaced through one property.
 */
namespace CapaLogica_Lockers
{
    public class Logica_SubModulos
    {
        private sbyte[][] estadoSubModulosPuertas;
        public Logica_SubModulos()
        {
            estadoSubModulosPuertas = new sbyte[16][];
            for (int i = 0; i < 16; i++)
            {
                estadoSubModulosPuertas[i] = new sbyte[24];
            }
        }



        public sbyte[][] EstadoSubModulosPuertas
        {
            get
            {
                return estadoSubModulosPuertas;
            }
            set
            {
                // The setter takes any array, including null or one of another size.
                estadoSubModulosPuertas = value;
            }
        }
    }
}
