/*
 * Runs the daily accounting routine for one day and reads the ledger back as strings, checking
 * which events become postings and that a failure leaves no posting or pending row.
 */
using IXTEREN.Contabil.BLL;
using Xunit;

namespace IXTEREN.Contabil.Tests
{
    public class RoteiroContabilTests : Banco
    {
        private static readonly DateTime Dia = new DateTime(2026, 3, 10);

        private static List<string> Razao()
        {
            var linhas = new List<string>();
            // An empty ledger makes GROUP_CONCAT return null, which Convert.ToString turns into an
            // empty string, so the list stays empty instead of holding one blank line.
            var texto = Convert.ToString(Consultar("SELECT GROUP_CONCAT(CONCAT_WS('|', LCIDHIST, LCIDCONTADEB, LCIDCONTACRED, LCVALOR, LCDATA, LCNROPER) ORDER BY LCID SEPARATOR ';') FROM LANCAMENTO_CONTABIL"));
            if (texto != string.Empty) linhas.AddRange(texto.Split(';'));
            return linhas;
        }

        [Fact]
        public void ExecutarRoteiroContabil_LancaEContabilizaOsEventosDoDia()
        {
            ConfigurarModalidade(1);
            ConfigurarModalidade(2);
            IncluirCliente(1, "111.111.111-11");
            IncluirOperacao("A1", 1, 1, Dia, 1000m);
            IncluirOperacao("B1", 1, 2, Dia.AddMonths(-2), 1800m);
            IncluirOperacao("B2", 1, 2, Dia.AddDays(-1), 500m);
            PagarParcela("B1", 2, Dia, 150m);
            PagarParcela("B1", 1, Dia.AddDays(-30), 150m);
            // B1's balance goes from 1650 to 1662.34, and the 12.34 difference is posted as its
            // own entry.
            Executar("INSERT INTO OPERACAO_SALDO VALUES ('B1', ?, 1662.34, 12.34), ('B1', ?, 1650, 0)", Dia, Dia.AddDays(-1));

            new BoRoteiroContabil().ExecutarRoteiroContabil(Dia);

            // The payment of 30 days earlier and B2, contracted the day before, post nothing; only
            // the day's events are booked.
            Assert.Equal(new[]
            {
                "11|12|11|1000.00|2026-03-10|A1",
                "22|21|22|150.00|2026-03-10|B1",
                "22|21|22|12.34|2026-03-10|B1"
            }, Razao());
            Assert.Equal(0L, Contar("SELECT COUNT(*) FROM LANCAMENTO_A_PROCESSAR WHERE LPSTATUS <> 'C'"));
        }

        [Fact]
        public void ExecutarRoteiroContabil_FalhaDesfazTodosOsLancamentos()
        {
            ConfigurarModalidade(1);
            IncluirCliente(1, "111.111.111-11");
            IncluirOperacao("A1", 1, 1, Dia, 1000m);
            // Modality 3 was never configured, so booking Z3 fails and A1's entry must be undone
            // as well.
            IncluirOperacao("Z3", 1, 3, Dia, 700m);

            Assert.ThrowsAny<Exception>(() => new BoRoteiroContabil().ExecutarRoteiroContabil(Dia));

            Assert.Empty(Razao());
            Assert.Equal(0L, Contar("SELECT COUNT(*) FROM LANCAMENTO_A_PROCESSAR"));
        }
    }
}
