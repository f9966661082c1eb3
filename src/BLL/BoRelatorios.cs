/*
 * Passes date-range queries for the analytic and synthetic ledger position reports to
 * DispatcherRelatorios and returns its DataSet unchanged.
 */
using System;
using IXTEREN.Contabil.DAL;
using System.Data;

namespace IXTEREN.Contabil.BLL
{
    public class BoRelatorios
    {
        
        /// <summary>
        /// Builds a new dispatcher per call; pDataInicial and pDataFinal go through in that order.
        /// </summary>
        public DataSet ConsultarPosicaoContabilAnalitico(DateTime pDataInicial, DateTime pDataFinal)
        {
            return new DispatcherRelatorios().ConsultarPosicaoContabilAnalitico(pDataInicial, pDataFinal);
        }

        public DataSet ConsultarPosicaoContabilSintetico(DateTime pDataInicial, DateTime pDataFinal)
        {
            return new DispatcherRelatorios().ConsultarPosicaoContabilSintetico(pDataInicial, pDataFinal);
        }


    }
}
