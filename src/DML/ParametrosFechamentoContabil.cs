/*
 * Holds the dates that track accounting closing: pre-closing, temporary, final, and the last 3044
 * apuração.
 */
namespace IXTEREN.Contabil.DML
{
    using System;

    public class ParametrosFechamentoContabil
    {
        public DateTime DataPreFechamento { get; set; }

        public DateTime DataTemporariaFechamento { get; set; }

        public DateTime DataFechamento { get; set; }

        public DateTime DataUltimaApuracao3044 { get; set; }
    }
}
