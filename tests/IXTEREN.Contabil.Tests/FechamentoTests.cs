/*
 * Drives BoFechamento through daily closing, reopening, pre-closing, the two-step start and
 * finish, the Autbank posting load and the position reports. Most tests build the same scenario
 * and set the last closed date with GravarParametros. They then read the stored dates through
 * BoParametros and the statement and interface tables through raw SQL. A closing processes the
 * days after the stored closing date, so the date given to GravarParametros decides which days get
 * statements and feeds. Failure cases check the exception text and that dates and tables stay
 * unchanged.
 */
using IXTEREN.Contabil.BLL;
using Xunit;

namespace IXTEREN.Contabil.Tests
{
    public class FechamentoTests : Banco
    {
        /// <summary>
        /// The 29th serves only as an earlier closing date; the scenario's activity falls on the
        /// 30th and 31st.
        /// </summary>
        private static readonly DateTime Dia29 = new DateTime(2026, 3, 29), Dia30 = new DateTime(2026, 3, 30), Dia31 = new DateTime(2026, 3, 31);
        private readonly BoFechamento bo = new BoFechamento();

        /// <summary>
        /// Reads the parameters again on each call, so each assertion sees the current stored
        /// dates.
        /// </summary>
        private static DML.ParametrosFechamentoContabil Datas() => new BoParametros().Consultar().ParametrosFechamentoContabil;

        /// <summary>
        /// One product, one operation contracted on the 30th and paid in part on the 31st, both booked
        /// by the accounting routine, and back-office feeds for the 3040, 3050 and 3044 loads.
        /// </summary>
        private static void Cenario()
        {
            // Modality 1 supplies accounts 11 and 12 and history 12, which the statement and
            // Autbank checks expect.
            ConfigurarModalidade(1);
            IncluirCliente(1, "111.111.111-11");
            IncluirOperacao("A1", 1, 1, Dia30, 1000m);
            PagarParcela("A1", 1, Dia31, 100m);
            // The statement and Autbank figures asserted later come from the postings these two
            // runs write.
            new BoRoteiroContabil().ExecutarRoteiroContabil(Dia30);
            new BoRoteiroContabil().ExecutarRoteiroContabil(Dia31);
            foreach (var dia in new[] { Dia30, Dia31 })
            {
                Executar("INSERT INTO CLIENTE_3040 (C3DTREF, CODCLIENTE, ININIRELACTCLI) VALUES (?, '111.111.111-11', ?)", dia, Dia30);
                // Maturity one year after contracting keeps the operation clear of the
                // overdue-maturity check that blocks a closing.
                Executar("INSERT INTO OPERACAO_3040 (O3DTREF, CODCLIENTE, INIPOC, CODCONTRATO, INDTCONTR, INVLRCONTR, INDTVENCOP) VALUES (?, '111.111.111-11', 'IPOC-A1', 'A1', ?, 900, ?)", dia, Dia30, Dia30.AddYears(1));
                Executar("INSERT INTO CREDITO_3050_DIARIO (C5DTREF, INTPCREDITO) VALUES (?, 1)", dia);
            }
            Executar("INSERT INTO CREDITO_3050_MENSAL (C5DTREF, INTPCREDITO) VALUES (?, 1)", Dia31);
            // A0's events on 2025-09-29 and 2025-09-30 sit on each side of the six-month look-back
            // from 2026-03-31.
            Executar("INSERT INTO EVENTO_3044 (INNROPER, INIPOC, INCLS3050, INTPEVENTO, INDTEVENTO, INVLREVENTO) VALUES " +
                     "('A1', 'IPOC-A1', '0101', 1, ?, 1000), ('A0', 'IPOC-A0', '0101', 1, ?, 10), ('A0', 'IPOC-A0', '0101', 3, ?, 5)",
                     Dia30, new DateTime(2025, 9, 29), new DateTime(2025, 9, 30));
        }

        [Fact]
        public void EfetuarFechamento_CarregaCadaDiaAposOUltimoFechamento()
        {
            Cenario();
            GravarParametros(Dia29);

            // With the last closing on the 29th, closing the 31st processes the 30th and the 31st.
            Assert.True(bo.EfetuarFechamento(Dia31));

            Assert.Equal(Dia31, Datas().DataFechamento);
            Assert.Equal(DateTime.MinValue, Datas().DataTemporariaFechamento);
            // Statement: funds account 11 (debit nature) is credited 1000 on the 30th and debited 100 on the 31st.
            Assert.Equal("2026-03-30|0.00|0.00|1000.00|-1000.00;2026-03-31|-1000.00|100.00|0.00|-900.00",
                Consultar("SELECT GROUP_CONCAT(CONCAT_WS('|', ECDTREF, ECSLDANT, ECDEBITOS, ECCREDITOS, ECSLDATUAL) ORDER BY ECDTREF SEPARATOR ';') FROM EXTRATO_CONTABIL WHERE ECIDCONTA = 11"));
            // The 29th was already closed, so no statement is written for it.
            Assert.Equal(0L, Contar("SELECT COUNT(*) FROM EXTRATO_CONTABIL WHERE ECDTREF = ?", Dia29));
            // 3040 only on the month's last day; 3050 daily every day, monthly on the last business day.
            Assert.Equal(Dia31, Convert.ToDateTime(Consultar("SELECT GROUP_CONCAT(O3DTREF) FROM INT_3040_OPERACAO")));
            Assert.Equal(2L, Contar("SELECT COUNT(*) FROM INT_3050_DIARIO"));
            Assert.Equal(1L, Contar("SELECT COUNT(*) FROM INT_3050_MENSAL"));
            // One positive-registry row per closed day in date order, with command "I" and then
            // "A".
            Assert.Equal("I;A", Consultar("SELECT GROUP_CONCAT(CPCMDOOPR ORDER BY CPDTREF SEPARATOR ';') FROM INT_CADASTRO_POSITIVO"));
            // First 3044 run: six months back, so the event of 2025-09-29 stays out.
            Assert.Equal("A0|3|2025-09-30;A1|1|2026-03-30", Consultar("SELECT GROUP_CONCAT(CONCAT_WS('|', INNROPER, INTPEVENTO, INDTEVENTO) ORDER BY INNROPER SEPARATOR ';') FROM INT_3044_EVENTO WHERE INDTSALDO = ?", Dia31));
            // The 3044 date advances to the closing date, so the next run starts on the following
            // day.
            Assert.Equal(Dia31, Datas().DataUltimaApuracao3044);
        }

        [Fact]
        public void EfetuarFechamento_3044DesdeODiaSeguinteAUltimaApuracao()
        {
            Cenario();
            GravarParametros(Dia30);
            // With both dates at the 30th, A1's event on the 30th and A0's older events are all on
            // or before the last run, so no 3044 event is loaded, and the closed 30th gets no
            // statement.
            new BoParametros().AtualizarUltimaData3044(Dia30);

            bo.EfetuarFechamento(Dia31);

            Assert.Equal(0L, Contar("SELECT COUNT(*) FROM INT_3044_EVENTO"));
            Assert.Equal(0L, Contar("SELECT COUNT(*) FROM EXTRATO_CONTABIL WHERE ECDTREF = ?", Dia30));
        }

        [Fact]
        public void Abertura_PermiteFecharDeNovoAMesmaData()
        {
            Cenario();
            GravarParametros(Dia29);
            bo.EfetuarFechamento(Dia31);
            long extrato = Contar("SELECT COUNT(*) FROM EXTRATO_CONTABIL");

            // Reopening moves the closing date back one day; reopening the same date again returns
            // false rather than throwing.
            Assert.True(bo.EfetuarAbertura(Dia31));
            Assert.Equal(Dia30, Datas().DataFechamento);
            Assert.False(bo.EfetuarAbertura(Dia31));

            // Closing again gives the same statement count and still two 3044 events, so redoing a
            // day does not duplicate its rows.
            Assert.True(bo.EfetuarFechamento(Dia31));
            Assert.Equal(Dia31, Datas().DataFechamento);
            Assert.Equal(extrato, Contar("SELECT COUNT(*) FROM EXTRATO_CONTABIL"));
            Assert.Equal(2L, Contar("SELECT COUNT(*) FROM INT_3044_EVENTO"));
        }

        [Fact]
        public void EfetuarFechamento_RecusaDataFuturaOuJaFechada()
        {
            GravarParametros(Dia30);
            // Two separate guards: a date after today, and a date not later than the stored
            // closing date, here equal to it.
            Assert.Contains("superior ao dia de hoje", Assert.Throws<Exception>(() => bo.EfetuarFechamento(DateTime.Today.AddDays(1))).Message);
            Assert.Contains("superior ao último fechamento", Assert.Throws<Exception>(() => bo.EfetuarFechamento(Dia30)).Message);
        }

        [Fact]
        public void EfetuarFechamento_CriticasImpedemACarga()
        {
            ConfigurarModalidade(1);
            IncluirCliente(1, "111.111.111-11", pRenda: 0);
            // Contracted two years back, which the expected message reports as a maturity before
            // the base date.
            IncluirOperacao("A1", 1, 1, Dia30.AddYears(-2), 1000m);
            Executar("INSERT INTO CREDITO_3050_DIARIO (C5DTREF, INTPCREDITO) VALUES (?, 1)", Dia31);
            GravarParametros(Dia30);

            var erro = Assert.Throws<Exception>(() => bo.EfetuarFechamento(Dia31));

            // Both validation messages are joined with no separator, maturity first; the closing
            // date stays at the 30th and no 3050 daily row is loaded.
            Assert.Equal("Existem operações com data de vencimento menores que a data base. Favor ajustar.Existem clientes com renda não declarada. Favor ajustar.", erro.Message);
            Assert.Equal(Dia30, Datas().DataFechamento);
            Assert.Equal(0L, Contar("SELECT COUNT(*) FROM INT_3050_DIARIO"));
        }

        [Fact]
        public void PreFechamento_RecusaDataFuturaOuAnteriorEGuardaAData()
        {
            GravarParametros();
            // A future date is refused; the 30th is accepted and stored, and repeating it fails
            // because it is not after the last pre-closing.
            Assert.Throws<Exception>(() => bo.EfetuarPreFechamento(DateTime.Today.AddDays(1)));
            Assert.True(bo.EfetuarPreFechamento(Dia30));
            Assert.Equal(Dia30, Datas().DataPreFechamento);
            Assert.Contains("último pré-fechamento", Assert.Throws<Exception>(() => bo.EfetuarPreFechamento(Dia30)).Message);
        }

        [Fact]
        public void IniciarEFinalizarFechamento()
        {
            GravarParametros(Dia29);
            // Starting stores the 30th only as the temporary date; finishing makes it the closing
            // date and resets the temporary date to DateTime.MinValue.
            Assert.True(bo.IniciarFechamentoContabil(Dia30));
            Assert.Equal((Dia30, Dia29), (Datas().DataTemporariaFechamento, Datas().DataFechamento));
            Assert.True(bo.FinalizarFechamentoContabil(Dia30));
            Assert.Equal((DateTime.MinValue, Dia30), (Datas().DataTemporariaFechamento, Datas().DataFechamento));
        }

        [Fact]
        public void IntegracaoAutbank_UmaLinhaPorLancamentoDoDia()
        {
            Cenario();
            // No closing is needed first; the load reads the postings written by the routine.
            Assert.True(bo.EfetuarCargaIntegracaoAutbank(Dia31, 4));
            // A day with no load gives null, not an empty list.
            Assert.Null(bo.ConsultarCargaAutbank(Dia29));

            var linha = Assert.Single(bo.ConsultarCargaAutbank(Dia31));
            // The only line for the 31st is A1's 100 payment, with the date written as dd/MM/yyyy.
            Assert.Equal(("31/03/2026", 4, 100m, 12, "A1"), (linha.DTALANCTO, linha.REMESSA, linha.VALOR, linha.HISTORICO, linha.COMPLEMENTO1));
            Assert.Equal((11, 12), (linha.CONTA_DB, linha.CONTA_CR));
            // A day without postings makes the load return false.
            Assert.False(bo.EfetuarCargaIntegracaoAutbank(Dia29, 5));
        }

        [Fact]
        public void Relatorios_PosicaoPorContaEDia()
        {
            Cenario();
            GravarParametros(Dia29);
            bo.EfetuarFechamento(Dia31);
            var relatorios = new BoRelatorios();

            var analitico = relatorios.ConsultarPosicaoContabilAnalitico(Dia30, Dia31).Tables[0];
            // One row per account and day: two accounts over two days give four rows, and row 1
            // holds the −900 balance also seen in the statement.
            Assert.Equal(4, analitico.Rows.Count);
            Assert.Equal(("1.1.1", Dia31, -900m), ((string)analitico.Rows[1]["PCCODCONTA"], (DateTime)analitico.Rows[1]["ECDTREF"], (decimal)analitico.Rows[1]["ECSLDATUAL"]));

            var sintetico = relatorios.ConsultarPosicaoContabilSintetico(Dia30, Dia31).Tables[0];
            Assert.Equal(2, sintetico.Rows.Count);
            var saldo = sintetico.Rows[1];
            // The summary covers the whole period: 0 + 1000 debits − 100 credits = 900.
            Assert.Equal(("1.6.1", 0m, 1000m, 100m, 900m), ((string)saldo["PCCODCONTA"], (decimal)saldo["ECSLDANT"], (decimal)saldo["ECDEBITOS"], (decimal)saldo["ECCREDITOS"], (decimal)saldo["ECSLDATUAL"]));
        }
    }
}
