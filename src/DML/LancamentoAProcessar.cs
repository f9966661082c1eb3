/*
 * Data for one entry queued for processing; DispatcherLancamento sends its properties, in order,
 * as positional parameters.
 */
using System;

namespace IXTEREN.Contabil.DML
{
    public class LancamentoAProcessar
    {
        public int IdHistorico { get; set; }

        public int IdContaDebito { get; set; }

        public int IdContaCredito { get; set; }

        public decimal Valor { get; set; }

        public DateTime Data { get; set; }

        public string NumeroOperacao { get; set; }

        public int CodigoUsuario { get; set; }

        public string Status { get; set; }
    }
}
