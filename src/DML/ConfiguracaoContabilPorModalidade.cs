/*
 * Holds event-to-history and launch-account mappings for all modalities, using the caller's sets
 * as passed. Each lookup scans its set linearly.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXTEREN.Contabil.DML
{
    public class ConfiguracaoContabilPorModalidade
    {
        private readonly HashSet<Tuple<int, TipoEventoContabil, int>> modalidadeTipoEventoIdHistorico = new HashSet<Tuple<int, TipoEventoContabil, int>>();

        private readonly HashSet<Tuple<int, TipoContaLancamento, int>> modalidadeTipoContaIdConta = new HashSet<Tuple<int, TipoContaLancamento, int>>();

        public ConfiguracaoContabilPorModalidade( HashSet<Tuple<int, TipoEventoContabil, int>> modalidadeTipoEventoIdHistorico, HashSet<Tuple<int, TipoContaLancamento, int>> modalidadeTipoContaIdConta )
        {
            this.modalidadeTipoEventoIdHistorico = modalidadeTipoEventoIdHistorico;
            this.modalidadeTipoContaIdConta = modalidadeTipoContaIdConta;
        }

        /// <summary>
        /// Returns 0 when no entry matches, so a missing mapping looks the same as a stored ID of
        /// 0.
        /// </summary>
        public int GetHistoricoEvento( int pCodModalidade, TipoEventoContabil pTipoEvento )
        {
            return modalidadeTipoEventoIdHistorico.Where( meh => meh.Item1 == pCodModalidade && meh.Item2 == pTipoEvento ).Select( meh => meh.Item3 ).FirstOrDefault();
        }

        /// <summary>
        /// Same lookup over launch accounts; 0 again means no match.
        /// </summary>
        public int GetContaLancamento( int pCodModalidade, TipoContaLancamento pTipoContaLancamento )
        {
            return modalidadeTipoContaIdConta.Where( mta => mta.Item1 == pCodModalidade && mta.Item2 == pTipoContaLancamento ).Select( mta => mta.Item3 ).FirstOrDefault();
        }
    }
}
