/*
 * Builds pending accounting entries for a closing date and posts them within one transaction.
 * ExecutarRoteiroContabil loads the per-modality configuration, begins the transaction and
 * registers a DispatcherLancamento with the transactional dispatcher. It then runs three passes:
 * operation entries, installment write-offs and balance-variation appropriations. Each pass
 * resolves history and account ids per modality and adds a LancamentoAProcessar through the shared
 * DispatcherLancamento. BoFechamento then accounts the pending entries using the same
 * transactional dispatcher, and the transaction is committed only after that step succeeds.
 */
using System;
using IXTEREN.Back.BLL;
using IXTEREN.Back.DML;
using IXTEREN.Contabil.DAL;
using IXTEREN.Contabil.DML;
using IXTEREN.Util;

namespace IXTEREN.Contabil.BLL
{
	public class BoRoteiroContabil
	{
		public void ExecutarRoteiroContabil(DateTime pDataFechamento)
		{            
            DispatcherTransacionalJD dispatcherJD = new DispatcherTransacionalJD();
            BoConfiguracaoContabilModalidade boConfiguracao = new BoConfiguracaoContabilModalidade();
            // The configuration is read before BeginTrans, so a failure here throws before any
            // transaction is opened.
            ConfiguracaoContabilPorModalidade configContabil = boConfiguracao.ObterConfiguracoes();
            DispatcherLancamento dspLancamentos = new DispatcherLancamento();

            dispatcherJD.BeginTrans();
            // Registered before the passes run, so every inclusion happens between BeginTrans and
            // Commit or Rollback.
            dispatcherJD.AddDispatcher(dspLancamentos);
            try
			{
                BoEventoContabilBackoffice boEventos = new BoEventoContabilBackoffice();
                
                ProcessarEntradaOperacoes(dspLancamentos, boEventos,
                    configContabil, pDataFechamento);

                ProcessarBaixasParcelas(dspLancamentos, boEventos, 
                    configContabil, pDataFechamento);

                ProcessarApropriacaoResultado(dspLancamentos, boEventos,
                    configContabil, pDataFechamento);

                // Given the same transactional dispatcher, and run only after all three passes
                // have included their pending entries for the date.
                BoFechamento boFechamento = new BoFechamento { DSPTransacional = dispatcherJD };
                boFechamento.ContabilizarLancamentosAProcessar(pDataFechamento);
            
                dispatcherJD.Commit();
			}
			catch (Exception)
			{
                dispatcherJD.Rollback();
				// A bare throw rethrows the original exception with its stack trace once the
				// rollback has been requested.
				throw;
			}
		}


        /// <summary>
        /// For each operation entry of the date, debits the modality's SaldoOperacao account and
        /// credits its Disponibilidades account with the event value. For example, an event of 1000
        /// for modality 5 yields debit SaldoOperacao(5) 1000 and credit Disponibilidades(5) 1000.
        /// </summary>
        private void ProcessarEntradaOperacoes(DispatcherLancamento pDspLancamento,
            BoEventoContabilBackoffice boEvento, ConfiguracaoContabilPorModalidade config, 
            DateTime pDataFechamento)
        {
            foreach (EventoContabil eventoOperacao in boEvento.ObterEntradasOperacoes(pDataFechamento))
            {
                Int32 modalidade = eventoOperacao.CodigoModalidade;
                int idHistorico = config.GetHistoricoEvento(modalidade,
                    TipoEventoContabil.EntradaOperacao);

                int idContaSaldoOperacao = config.GetContaLancamento(modalidade,
                    TipoContaLancamento.SaldoOperacao);
                Int32 idContaDisponibilidades = config.GetContaLancamento(modalidade,
                    TipoContaLancamento.Disponibilidades);

                LancamentoAProcessar lancamento = new LancamentoAProcessar
                {
                    IdHistorico = idHistorico,
                    IdContaDebito = idContaSaldoOperacao,
                    IdContaCredito = idContaDisponibilidades,                    
                    Valor = eventoOperacao.Valor,
                    Data = eventoOperacao.Data,
                    NumeroOperacao = eventoOperacao.NumeroOperacao,
                    CodigoUsuario = 0,
                    Status = "P"
                };
                pDspLancamento.IncluirLancamentoAProcessar(lancamento);
            }
        }
        /// <summary>
        /// Mirrors the entry pass for installment write-offs, but the accounts swap sides: it
        /// debits Disponibilidades and credits SaldoOperacao, using the BaixaParcelaNormal history.
        /// </summary>
        private void ProcessarBaixasParcelas(DispatcherLancamento pDspLancamento,
            BoEventoContabilBackoffice boEvento, ConfiguracaoContabilPorModalidade config, 
            DateTime pDataFechamento)
        {
            foreach (EventoContabil eventoOperacao in boEvento.ObterBaixasParcelas(pDataFechamento))
            {
                Int32 modalidade = eventoOperacao.CodigoModalidade;
                
                int idHistorico = config.GetHistoricoEvento(modalidade,
                    TipoEventoContabil.BaixaParcelaNormal);
                Int32 idContaDisponibilidades = config.GetContaLancamento(modalidade,
                    TipoContaLancamento.Disponibilidades);
                int idContaSaldoOperacao = config.GetContaLancamento(modalidade,
                    TipoContaLancamento.SaldoOperacao);

                LancamentoAProcessar lancamento = new LancamentoAProcessar
                {
                    IdHistorico = idHistorico,
                    IdContaDebito = idContaDisponibilidades,
                    IdContaCredito = idContaSaldoOperacao,                    
                    Valor = eventoOperacao.Valor,
                    Data = eventoOperacao.Data,
                    NumeroOperacao = eventoOperacao.NumeroOperacao,
                    CodigoUsuario = 0,
                    Status = "P"
                };
                pDspLancamento.IncluirLancamentoAProcessar(lancamento);
            }
        }
        /// <summary>
        /// Reads balance variations from the entry dispatcher itself. Each tuple holds modality,
        /// operation number, value and date in Item1 to Item4, and entries use the same history and
        /// debit/credit sides as the write-off pass.
        /// </summary>
        private void ProcessarApropriacaoResultado(DispatcherLancamento pDspLancamento,
            BoEventoContabilBackoffice boEvento, ConfiguracaoContabilPorModalidade config,
            DateTime pDataFechamento)
        {
            // This query runs after the first two passes have already included their entries in
            // pDspLancamento.
            foreach (Tuple<int, string, decimal, DateTime> variacaoSaldo in pDspLancamento.ConsultarVariacoesDeSaldo(pDataFechamento))
            {
                Int32 modalidade = variacaoSaldo.Item1;
                int idHistorico = config.GetHistoricoEvento(modalidade,
                    TipoEventoContabil.BaixaParcelaNormal);
                Int32 idContaDisponibilidades = config.GetContaLancamento(modalidade,
                    TipoContaLancamento.Disponibilidades);
                int idContaSaldoOperacao = config.GetContaLancamento(modalidade,
                    TipoContaLancamento.SaldoOperacao);

                LancamentoAProcessar lancamento = new LancamentoAProcessar
                {
                    IdHistorico = idHistorico,
                    IdContaDebito = idContaDisponibilidades,
                    IdContaCredito = idContaSaldoOperacao,
                    Valor = variacaoSaldo.Item3,
                    Data = variacaoSaldo.Item4,
                    NumeroOperacao = variacaoSaldo.Item2,
                    CodigoUsuario = 0,
                    Status = "P"
                };
                pDspLancamento.IncluirLancamentoAProcessar(lancamento);
            }
        }

    }
}
