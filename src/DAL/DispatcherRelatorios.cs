/*
 * Runs the two ledger position report procedures through the inherited AcessoTabelasJD; each takes
 * a start and end date and returns a DataSet.
 */
using System;
using System.Data;

using IXTEREN.Dados;
using IXTEREN.Contabil.DML;

namespace IXTEREN.Contabil.DAL
{
    /// <summary>
    /// Descrição resumida de DispatcherRelatorios.
    /// </summary>
    internal class DispatcherRelatorios : DispatcherBaseJD
    {
        #region SP's
        private const string PROC_CONTABIL_CONSULTAR_POS_CONT_ANALITICO = "JD_SP_CONTABIL_CONSULTAR_POS_CONT_ANALITICO_V2";
        private const string PROC_CONTABIL_CONSULTAR_POS_CONT_SINTETICO = "JD_SP_CONTABIL_CONSULTAR_POS_CONT_SINTETICO_V3";
        #endregion

        /// <summary>
        /// Construtor.
        /// </summary>
        public DispatcherRelatorios()
        {
        }

        public DataSet ConsultarPosicaoContabilAnalitico(DateTime pDataInicial, DateTime pDataFinal)
        {
            // Parameters are positional, so the procedure receives the start date first and the
            // end date second.
            object[] chave =
			{
				pDataInicial,
				pDataFinal
			};

            // Passing chave by ref lets the data layer write values back into it; the returned
            // DataSet goes up to BoRelatorios as is.
            return AcessoTabelasJD.ObterRegistros(PROC_CONTABIL_CONSULTAR_POS_CONT_ANALITICO, ref chave);
        }

        public DataSet ConsultarPosicaoContabilSintetico(DateTime pDataInicial, DateTime pDataFinal)
        {
            object[] chave =
            {
                pDataInicial,
                pDataFinal
            };

            return AcessoTabelasJD.ObterRegistros(PROC_CONTABIL_CONSULTAR_POS_CONT_SINTETICO, ref chave);
        }
    }
}
