/*
 * Business-layer entry point for per-modality accounting configuration. Each call creates a new
 * DispatcherConfiguracaoContabilModalidade and returns its result unchanged, so no state is kept
 * between calls. Only the update of event histories runs inside a transaction. That lets the
 * dispatcher's clear and reinsert steps commit or roll back as one unit.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Contabil.BLL
{
    public class BoConfiguracaoContabilModalidade
    {
        /// <summary>
        /// Throws when the configuration procedure returns fewer than two tables; no modality
        /// filter is applied.
        /// </summary>
        public DML.ConfiguracaoContabilPorModalidade ObterConfiguracoes()
        {
            return new DAL.DispatcherConfiguracaoContabilModalidade().ObterDataSetConfiguracoes();
        }

        public DML.ModalidadeParametroContabil ConsultarModalidadeParametroContabil(int pCodigoModalidade)
        {
            return new DAL.DispatcherConfiguracaoContabilModalidade().ConsultarModalidadeParametroContabil(pCodigoModalidade);
        }

        public void AtualizarModalidadeParametroContabil(DML.ModalidadeParametroContabil pModalidadeParametroContabil)
        {
            new DAL.DispatcherConfiguracaoContabilModalidade().AtualizarModalidadeParametroContabil(pModalidadeParametroContabil);
        }

        public IDictionary<DML.TipoEventoContabil, DML.HistoricoContabil> ConsultarHistoricosPorEventoModalidade(int pCodigoModalidade)
        {
            return new DAL.DispatcherConfiguracaoContabilModalidade().ConsultarHistoricosPorEventoModalidade(pCodigoModalidade);
        }

        public void AtualizarHistoricosPorEventoModalidade(int pCodigoModalidade, IDictionary<int, int> pTipoEventoParaIdHistorico)
        {
            // The dispatcher is added to the transaction before it begins, so the clear and every
            // insert share it. If any step throws, all of them are rolled back and the exception
            // is rethrown with its original stack.
            var transacao = new DAL.DispatcherTransacionalJD();
            var dpc = new DAL.DispatcherConfiguracaoContabilModalidade();

            transacao.AddDispatcher(dpc);
            transacao.BeginTrans();

            try
            {
                dpc.AtualizarHistoricosPorEventoModalidade(pCodigoModalidade, pTipoEventoParaIdHistorico);
                transacao.Commit();
            }
            catch (Exception)
            {
                transacao.Rollback();
                throw;
            }
        }

        public IDictionary<DML.TipoContaLancamentoDetalhes, DML.ContaContabil> ConsultarContasLancamentoModalidade(int pCodigoModalidade)
        {
            return new DAL.DispatcherConfiguracaoContabilModalidade().ConsultarContasLancamentoModalidade(pCodigoModalidade);
        }

        public List<DML.ContaContabil> ConsultarPlanoDeContas()
        {
            return new DAL.DispatcherConfiguracaoContabilModalidade().ConsultarPlanoDeContas();
        }
    }
}
