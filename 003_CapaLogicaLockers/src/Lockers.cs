/*
 * Gives callers the data layer's list of locker records through Traer, using one data-layer object
 * that is created with each instance.
 */
using CapaDatos_Lockers;
using CapaEntidad_Lockers;
using System;
using System.Collections.Generic;

namespace CapaLogica_Lockers
{
    public class Lockers
    {
        private CapaDatos_Lockers.Lockers ObjDatos_Lockers = new CapaDatos_Lockers.Lockers();

        public List<CapaEntidad_Lockers.Lockers> Traer()
        {
            List<CapaEntidad_Lockers.Lockers> Lista = new List<CapaEntidad_Lockers.Lockers>();
            try
            {
                Lista = ObjDatos_Lockers.Traer();
            }
            catch (Exception ex)
            {
                // Only the message is kept: the original exception type and stack trace are not
                // carried into the new Exception.
                throw new Exception(ex.Message);
                
            }
            return Lista;
        }
    }
}
