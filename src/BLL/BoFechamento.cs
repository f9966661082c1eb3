/*
 * Runs the accounting close after checking dates against the stored Parametros, then hands the
 * work to DispatcherFechamento and BoRegulatorios. EfetuarFechamento first rejects the run if the
 * dispatcher reports critiques. It then loops from the day count since the last close down to
 * zero, and each date is opened, loaded and finished in turn. A single 3044 load follows the loop.
 * The other methods are thin wrappers, and ContabilizarLancamentosAProcessar can join a caller's
 * transaction through the inherited DSPTransacional.
 */
using IXTEREN.Contabil.DAL;
using IXTEREN.Contabil.DML;
using static IXTEREN.Contabil.DML.TiposRegulatorios;
using IXTEREN.Util.Tipos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IXTEREN.Contabil.BLL
{
    public class BoFechamento : BaseBo
    {
        public bool EfetuarFechamento(DateTime pDataReferencia)
        {
            BoParametros boParametros = new BoParametros();
            Parametros parametros = boParametros.Consultar();

            if (pDataReferencia > DateTime.Now.Date)
            {
                throw new Exception($"Data do fechamento não pode ser superior ao dia de hoje {pDataReferencia:dd/MM/yyyy}.");
            }

            // The new close must be strictly later than the stored one. While DataFechamento is
            // still DateTime.MinValue, any date passes this check.
            if (pDataReferencia <= parametros.ParametrosFechamentoContabil.DataFechamento)
            {
                throw new Exception($"Data do fechamento deve ser superior ao último fechamento {pDataReferencia:dd/MM/yyyy}.");
            }

            DateTime dataRetroativa;

            // Sets where the final 3044 load starts. With no 3044 run recorded it starts six
            // months back. With a last run on or after the reference date it starts at the
            // reference date. Otherwise it starts the day after the last run, so a last run on day
            // 10 with reference day 13 starts on day 11.
            if (parametros.ParametrosFechamentoContabil.DataUltimaApuracao3044 == DateTime.MinValue)
            {
                dataRetroativa = pDataReferencia.AddMonths(-6);
            }
            else if (parametros.ParametrosFechamentoContabil.DataUltimaApuracao3044 >= pDataReferencia)
            {
                dataRetroativa = pDataReferencia;
            }
            else
            {
                dataRetroativa = parametros.ParametrosFechamentoContabil.DataUltimaApuracao3044.AddDays(1);
            }

            // With no close on record, the day before the reference date stands in for it, so
            // nroDiasRetroativos becomes 1 and the loop makes two passes.
            DateTime dataUltimoFechamento = parametros.ParametrosFechamentoContabil.DataFechamento == DateTime.MinValue ? pDataReferencia.AddDays(-1) : parametros.ParametrosFechamentoContabil.DataFechamento;

            int nroProcesso = 1;
            // Whole days between the two dates: a last close on day 10 and reference day 13 give
            // 3, so i runs 3, 2, 1, 0.
            int nroDiasRetroativos = pDataReferencia.Subtract(dataUltimoFechamento).Days;

            DispatcherFechamento dspFechamento = new DispatcherFechamento();
            BoRegulatorios boRegulatorios = new BoRegulatorios();

            // Critiques are checked once, for the reference date only, before any day is
            // processed. A non-empty list aborts the whole close with the descriptions of their
            // codes appended into one message.
            var criticas = dspFechamento.RealizarCriticasFechamento(pDataReferencia);

            if (criticas != null && criticas.Count > 0)
            {
                StringBuilder sbErro = new StringBuilder();
                foreach (var x in criticas)
                {
                    sbErro.Append(x.CodCrit.ToDescription());
                }

                throw new Exception(sbErro.ToString());
            }

            for (int i = nroDiasRetroativos; i >= 0; i--)
            {
                DateTime data = pDataReferencia.SubstractDays(i);

                if (data == dataUltimoFechamento)
                    continue;

                // Each day is opened before its loads and finished after them. An exception from
                // any step leaves the later days unprocessed and skips the 3044 load.
                dspFechamento.IniciarFechamentoContabil(data);

                dspFechamento.EfetuarCargaExtratoContabil(data, nroProcesso);

                boRegulatorios.EfetuarCargaCadastroPositivo(data);

                boRegulatorios.EfetuarCarga3050(data, nroProcesso);

                if (data.IsLastDayOfTheMonth())
                {
                    boRegulatorios.EfetuarCarga3040(data, nroProcesso);
                }

                dspFechamento.FinalizarFechamentoContabil(data);
            }

            boRegulatorios.EfetuarCarga3044(pDataReferencia, dataRetroativa);

            return true;
        }

        /// <summary>
        /// Posts the pending entries up to the date into the ledger, inside DSPTransacional's
        /// transaction when a routine hands one in.
        /// </summary>
        public void ContabilizarLancamentosAProcessar(DateTime pDataReferencia)
        {
            DispatcherFechamento dspFechamento = new DispatcherFechamento();
            // When a caller has set DSPTransacional, AddDispatcher hands over its DALDados so the
            // posting runs inside that transaction. This has to come before the dispatcher first
            // touches its tables, because DispatcherBaseJD caches its BaseTabelas on first use.
            DSPTransacional?.AddDispatcher(dspFechamento);
            dspFechamento.ContabilizarLancamentosAProcessar(pDataReferencia);
        }

        public bool EfetuarAbertura(DateTime pDataReferencia) => new DispatcherFechamento().EfetuarAberturaContabil(pDataReferencia);

        public bool EfetuarPreFechamento(DateTime pDataReferencia)
        {
            BoParametros boParametros = new BoParametros();
            Parametros parametros = boParametros.Consultar();

            if (pDataReferencia > DateTime.Now.Date)
            {
                throw new Exception($"Data do pré-fechamento não pode ser superior ao dia de hoje {pDataReferencia:dd/MM/yyyy}.");
            }

            if (pDataReferencia <= parametros.ParametrosFechamentoContabil.DataPreFechamento)
            {
                throw new Exception($"Data do pré-fechamento deve ser superior ao último pré-fechamento {pDataReferencia:dd/MM/yyyy}.");
            }

            return new DispatcherFechamento().EfetuarPreFechamentoContabil(pDataReferencia);
        }

        public bool IniciarFechamentoContabil(DateTime pDataReferencia) => new DispatcherFechamento().IniciarFechamentoContabil(pDataReferencia);

        public bool FinalizarFechamentoContabil(DateTime pDataReferencia) => new DispatcherFechamento().FinalizarFechamentoContabil(pDataReferencia);

        public List<RemessaAutbankPadrao> ConsultarCargaAutbank(DateTime pDataReferencia) => new DispatcherFechamento().ConsultarCargaAutbank(pDataReferencia);

        public bool EfetuarCargaIntegracaoAutbank(DateTime pDataReferencia, int pNumeroProcesso) => new DispatcherFechamento().EfetuarCargaIntegracaoAutbank(pDataReferencia, pNumeroProcesso);
    }
}
