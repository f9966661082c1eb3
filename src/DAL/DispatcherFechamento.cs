/*
 * Drives the accounting close cycle against the database: opening, pre-close, start and finish of
 * the close, loading of integration and statement data, posting of pending entries, and the checks
 * run before closing. Each method packs its arguments into a positional object array and hands it,
 * with a procedure name, to AcessoTabelasJD. Command methods turn the helper's integer result into
 * a Boolean, and query methods map the first returned table into lists. No state is kept between
 * calls, so the order of the steps is up to the caller.
 */
using System;
using System.Collections.Generic;
using System.Data;
using IXTEREN.Contabil.DML;

namespace IXTEREN.Contabil.DAL
{
    /// <summary>
    /// Camada de acesso aos dispatchers do fechamento contábil
    /// </summary>
    internal class DispatcherFechamento : DispatcherBaseJD
    {
        #region DISPATCHERS

        private const string PROC_CONTABIL_EXECUTAR_ABERTURA = "JD_SP_CONTABIL_ABERTURA_V3";
        /// <summary>
        /// The close procedure is shared by IniciarFechamentoContabil and
        /// FinalizarFechamentoContabil, which differ only in the flag character they pass.
        /// </summary>
        private const string PROC_CONTABIL_EXECUTAR_FECHAMENTO = "JD_SP_CONTABIL_FECHAMENTO";
        private const string PROC_CONTABIL_EXECUTAR_PRE_FECHAMENTO = "JD_SP_CONTABIL_PRE_FECHAMENTO";
        private const string PROC_CONTABIL_CARGA_INTEGRACAO_AUTBANK = "JD_SP_CONTABIL_CARGA_INT_AUTBANK";
        private const string PROC_CONTABIL_CONSULTAR_CARGA_AUTBANK = "JD_SP_CONTABIL_CONSULTAR_CARGA_AUTBANK";
        private const string PROC_CONTABIL_CARGA_EXTRATO_CONTABIL = "JD_SP_CONTABIL_CARGA_EXTRATO_CONTABIL_V8";
        private const string PROC_CONTABIL_CRITICAS_FECHAMENTO_CONTABIL = "JD_SP_CONTABIL_CRITICAS_FECH_CONT";
        private const string PROC_CONTABIL_CONTABILIZAR_LANCAMENTOS = "JD_SP_CONTABIL_CONTABILIZAR_LANCAMENTOS_A_PROCESSAR";

        #endregion

        #region MÉTODOS

        /// <summary>
        /// JD_SP_CONTABIL_FECHAMENTO
        /// </summary>
        /// <param name="pDataReferencia">Data de referência do fechamento</param>
        public Boolean IniciarFechamentoContabil(DateTime pDataReferencia)
        {
            // The character 'I' is the only difference from FinalizarFechamentoContabil, which
            // calls the same procedure with 'F'. Success means the helper returned a value above
            // zero.
            Object[] parametros = { pDataReferencia, 'I' };

            return AcessoTabelasJD.ExecutarRequisicao(PROC_CONTABIL_EXECUTAR_FECHAMENTO, ref parametros) > 0;
        }

        public Boolean FinalizarFechamentoContabil(DateTime pDataReferencia)
        {
            Object[] parametros = { pDataReferencia , 'F' };
        	
            return AcessoTabelasJD.ExecutarRequisicao(PROC_CONTABIL_EXECUTAR_FECHAMENTO, ref parametros) > 0;
        }

        public Boolean EfetuarAberturaContabil(DateTime pDataReferencia)
        {
            Object[] parametros = { pDataReferencia };

            // Success requires a result above zero, so a zero or negative value from the helper is
            // reported as false.
            return AcessoTabelasJD.ExecutarRequisicao(PROC_CONTABIL_EXECUTAR_ABERTURA, ref parametros) > 0;
        }

        public Boolean EfetuarPreFechamentoContabil(DateTime pDataReferencia)
        {
            Object[] parametros = { pDataReferencia };

            return AcessoTabelasJD.ExecutarRequisicao(PROC_CONTABIL_EXECUTAR_PRE_FECHAMENTO, ref parametros) > 0;
        }

        public Boolean EfetuarCargaIntegracaoAutbank(DateTime pDataReferencia, Int32 pNroProcesso)
        {
            // Date first and process number second; these positions must match the procedure's
            // parameter order, because the array carries no names.
            Object[] parametros = { pDataReferencia , pNroProcesso };

            return AcessoTabelasJD.ExecutarRequisicao(PROC_CONTABIL_CARGA_INTEGRACAO_AUTBANK, ref parametros) > 0;
        }

        public Boolean EfetuarCargaExtratoContabil(DateTime pDataReferencia, Int32 pNroProcesso)
        {
            Object[] parametros = { pDataReferencia, pNroProcesso };

            // Unlike the other command methods, success here means a result of exactly zero. This
            // call also passes a third argument, 7200, that the other calls leave out.
            return AcessoTabelasJD.ExecutarRequisicao(PROC_CONTABIL_CARGA_EXTRATO_CONTABIL, ref parametros, 7200) == 0;
        }

        public List<RemessaAutbankPadrao> ConsultarCargaAutbank(DateTime pDataReferencia)
        {
            Object[] parametros = { pDataReferencia };

            DataSet retornoDataSet = AcessoTabelasJD.ObterRegistros(PROC_CONTABIL_CONSULTAR_CARGA_AUTBANK, ref parametros);

            // Only the first table is read. With no rows the method returns null instead of an
            // empty list, so callers must check for null.
            if (retornoDataSet.Tables[0].Rows.Count > 0)
            {
                return PreencherDataSetLayoutContabilAutbank(retornoDataSet.Tables[0]);
            }

            return null;
        }

        /// <summary>
        /// Builds one RemessaAutbankPadrao per row, so the list keeps the order of the table rows.
        /// Every Convert.ToInt32, ToDecimal and ToDateTime call throws on DBNull, so those columns
        /// must be filled in each row. The text columns go through ToString instead.
        /// </summary>
        private List<RemessaAutbankPadrao> PreencherDataSetLayoutContabilAutbank(DataTable dataTable)
        {
            List<RemessaAutbankPadrao> autbankPadraoLista = new List<RemessaAutbankPadrao>();

            foreach (DataRow dr in dataTable.Rows)
            {
                // Each property comes from the column of the same name. The three date columns
                // become strings with the pattern dd/MM/yyyy, with day and month zero-padded and a
                // four-digit year. In a custom pattern '/' stands for the current culture's date
                // separator, so other cultures may print a different character. VALOR is read as
                // decimal, so the amount never passes through floating point.
                autbankPadraoLista.Add(new RemessaAutbankPadrao
                {
                    DTASISTEMA = Convert.ToDateTime(dr["DTASISTEMA"]).ToString("dd/MM/yyyy"),
                    CODSISTEMA = dr["CODSISTEMA"].ToString(),
                    REMESSA = Convert.ToInt32(dr["REMESSA"]),
                    NSUORIGEM = Convert.ToInt32(dr["NSUORIGEM"]),
                    SEQCIAORIGEM = Convert.ToInt32(dr["SEQCIAORIGEM"]),
                    CODCOLIGADA = Convert.ToInt32(dr["CODCOLIGADA"]),
                    UNIDADE = Convert.ToInt32(dr["UNIDADE"]),
                    DTALANCTO = Convert.ToDateTime(dr["DTALANCTO"]).ToString("dd/MM/yyyy"),
                    DEBITACREDITA = dr["DEBITACREDITA"].ToString(),
                    VALOR = Convert.ToDecimal(dr["VALOR"]),
                    UNIDADEDESTINO = Convert.ToInt32(dr["UNIDADEDESTINO"]),
                    HISTORICO = Convert.ToInt32(dr["HISTORICO"]),
                    COMPLEMENTO1 = dr["COMPLEMENTO1"].ToString(),
                    FORMALANCTO = dr["FORMALANCTO"].ToString(),
                    TPOLANCTO = Convert.ToInt32(dr["TPOLANCTO"]),
                    MODELO = Convert.ToInt32(dr["MODELO"]),
                    SEQCIAITEM = Convert.ToInt32(dr["SEQCIAITEM"]),
                    TABELA_DB = Convert.ToInt32(dr["TABELA_DB"]),
                    CODCCUSTO_DB = Convert.ToInt32(dr["CODCCUSTO_DB"]),
                    CODPRODUTO_DB = Convert.ToInt32(dr["CODPRODUTO_DB"]),
                    TIPOCREDITO_DB = Convert.ToInt32(dr["TIPOCREDITO_DB"]),
                    CODATIVIDADE_DB = Convert.ToInt32(dr["CODATIVIDADE_DB"]),
                    TPOCONTA_DB = dr["TPOCONTA_DB"].ToString(),
                    CONTA_DB = Convert.ToInt32(dr["CONTA_DB"]),
                    REDUZIDO_DB = Convert.ToInt32(dr["REDUZIDO_DB"]),
                    CTAAUXILIAR_DB = Convert.ToInt32(dr["CTAAUXILIAR_DB"]),
                    CTACORRENTE_DB = Convert.ToInt32(dr["CTACORRENTE_DB"]),
                    TABELA_CR = Convert.ToInt32(dr["TABELA_CR"]),
                    CODCCUSTO_CR = Convert.ToInt32(dr["CODCCUSTO_CR"]),
                    CODPRODUTO_CR = Convert.ToInt32(dr["CODPRODUTO_CR"]),
                    TIPOCREDITO_CR = Convert.ToInt32(dr["TIPOCREDITO_CR"]),
                    CODATIVIDADE_CR = Convert.ToInt32(dr["CODATIVIDADE_CR"]),
                    TPOCONTA_CR = dr["TPOCONTA_CR"].ToString(),
                    CONTA_CR = Convert.ToInt32(dr["CONTA_CR"]),
                    REDUZIDO_CR = Convert.ToInt32(dr["REDUZIDO_CR"]),
                    CTACORRENTE_CR = Convert.ToInt32(dr["CTACORRENTE_CR"]),
                    CTAAUXILIAR_CR = Convert.ToInt32(dr["CTAAUXILIAR_CR"]),
                    CODGERENTE = Convert.ToInt32(dr["CODGERENTE"]),
                    NUMERODOCTO = Convert.ToInt32(dr["NUMERODOCTO"]),
                    DTADOCTO = Convert.ToDateTime(dr["DTADOCTO"]).ToString("dd/MM/yyyy")
                });
            }

            return autbankPadraoLista;

        }

        /// <summary>
        /// Posts the pending ('P') entries dated up to the reference date into the ledger.
        /// </summary>
        public void ContabilizarLancamentosAProcessar(DateTime pDataReferencia)
        {
            Object[] parametros = { pDataReferencia };

            // The helper's return value is discarded, so the caller gets no result back from this
            // step.
            AcessoTabelasJD.ExecutarRequisicao(PROC_CONTABIL_CONTABILIZAR_LANCAMENTOS, ref parametros);
        }

        /// <summary>
        /// Realiza as críticas de fechamento e retorna os erros detectados.
        /// </summary>
        public List<CriticasFechamento> RealizarCriticasFechamento(DateTime pDtRef)
        {
            Object[] parametros = { pDtRef };

            // Only the first table of the returned set is read, so the procedure must return at
            // least one table.
            DataSet retornoDataSet = AcessoTabelasJD.ObterRegistros(PROC_CONTABIL_CRITICAS_FECHAMENTO_CONTABIL, ref parametros);

            if (retornoDataSet.Tables[0].Rows.Count > 0)
            {
                List<CriticasFechamento> criticasFechamentoLista = new List<CriticasFechamento>();

                foreach (DataRow dr in retornoDataSet.Tables[0].Rows)
                {
                    // CODCRIT is cast straight to CriticasFechamento.CodigoCritica. An enum cast
                    // does not validate, so a code with no matching member still yields an object
                    // holding that raw number.
                    criticasFechamentoLista.Add(new CriticasFechamento((CriticasFechamento.CodigoCritica)Convert.ToInt32(dr["CODCRIT"])));
                }
                
                return criticasFechamentoLista;
            }

            // With no rows the result is null rather than an empty list, so callers must test for
            // null before iterating.
            return null;
        }
        #endregion

    }
}
