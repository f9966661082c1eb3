/*
 * Moves 3044 event rows in and out of the INT_3044_EVENTO table. ConsultarEventos opens a reader
 * from the events procedure with the date as @DTSALDO. CopiarEventos bulk-inserts a reader's rows
 * into the table, and AtualizarSaldosEventos runs the balance update procedure with a balance date
 * and a start date. CloseConnection releases the connection the reader leaves open.
 */
using System;
using IXTEREN.Dados;
using System.Collections.Generic;
using IXTEREN.Contabil.DML;
using System.Data;

namespace IXTEREN.Contabil.DAL
{
    /// <summary>
    /// Descrição resumida de DispatcherRemessa3044.
    /// </summary>
    internal class DispatcherRemessa3044Contabil : DispatcherBaseJD
    {
        #region SP's

        private static readonly string TABLENAME = "INT_3044_EVENTO";

        private static readonly string PROC_CONSULTAR_EVENTOS = "JD_SP_CONTABIL_INT_3044_CONSULTAR_EVENTOS_V1";

        private static readonly string PROC_ATUALIZAR_SALDOS_EVENTOS = "JD_SP_CONTABIL_INT_3044_ATUALIZAR_SALDOS_EVENTOS_V2";

        /// <summary>
        /// Rows go to the server in batches of 10,000, and the whole copy gets 300 seconds before
        /// timing out.
        /// </summary>
        private static readonly int BATCH_SIZE = 10000;
        private static readonly int TIMEOUT_S = 300;

        #endregion

        public void CopiarEventos(IDataReader pEventos)
        {
            // Each key is a table column and each value the reader column that feeds it. The names
            // match one to one, so the reader must expose all twelve columns under these names.
            Dictionary<string, string> schemaMappings = new Dictionary<string, string>
            {
                { "INNROPER", "INNROPER" },
                { "INNRPARC", "INNRPARC" },
                { "INACAO", "INACAO" },
                { "INIPOC", "INIPOC" },
                { "INCLS3050", "INCLS3050" },
                { "INSALDOOPER", "INSALDOOPER" },
                { "INDTSALDO", "INDTSALDO" },
                { "INATRASO", "INATRASO" },
                { "INTPEVENTO", "INTPEVENTO" },
                { "INDTEVENTO", "INDTEVENTO" },
                { "INVLREVENTO", "INVLREVENTO" },
                { "INTXCESS", "INTXCESS" }
            };

            AcessoTabelasJD.ExecuteBulkCopy(TABLENAME, schemaMappings, pEventos, BATCH_SIZE, TIMEOUT_S);
        }

        public IDataReader ConsultarEventos(DateTime pDataRef)
        {
            string[] nomeParametros =
            {
               "@DTSALDO"
            };

            object[] valorParametros =
            {
                pDataRef
            };

            DbType[] tiposParametros =
                {
                    DbType.DateTime
                };

            ParameterDirection[] sentidoParametros =
                {
                    ParameterDirection.Input
                };

            int codigoRetorno;

            // The reader keeps its connection open, as the data-layer method name says, so
            // CloseConnection must be called once the reader has been consumed.
            return AcessoTabelasJD.ExecuteReader(PROC_CONSULTAR_EVENTOS, nomeParametros, ref valorParametros, tiposParametros, sentidoParametros, 300, out codigoRetorno);
        }
        public void AtualizarSaldosEventos(DateTime pDtSaldo, DateTime pDtIni)
        {
            object[] array =
            {
                pDtSaldo,
                pDtIni
            };

            // Balance date first, then start date, with a 600-second timeout.
            AcessoTabelasJD.ExecutarRequisicao(PROC_ATUALIZAR_SALDOS_EVENTOS, ref array, 600);
        }

        public void CloseConnection()
        {
            AcessoTabelasJD.dados.CloseConnection();
        }
    }
}
