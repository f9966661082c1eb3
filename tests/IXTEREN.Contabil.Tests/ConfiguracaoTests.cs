/*
 * Exercises the configuration business objects against the database that each test class gets from
 * Banco. The areas covered are regulatory file directories and sequence counters, the accounting
 * history catalogue, and per-modality settings: history by event, posting accounts, loss
 * methodology and the chart of accounts. Each test seeds rows through the inherited helpers or raw
 * SQL, calls one Bo* read or update, and compares the result as tuples or key sequences, so order
 * matters. Several cases match error messages by substring, so those words must survive any
 * rewording in the business layer.
 */
using IXTEREN.Contabil.BLL;
using IXTEREN.Contabil.DML;
using Xunit;
using static IXTEREN.Contabil.DML.TiposRegulatorios;

namespace IXTEREN.Contabil.Tests
{
    public class ArquivosRegulatoriosTests : Banco
    {
        [Fact]
        public void Diretorios_Sequencial_E_Consultas()
        {
            var bo = new BoArquivosRegulatorios();
            // Remessa3050 gets no directory here, yet it is still listed below with a zero
            // remittance counter.
            Assert.True(bo.AtualizarDiretoriosGeracao(new Dictionary<TipoArquivo, string> { [TipoArquivo.Remessa3040] = "/tmp/3040", [TipoArquivo.Remessa3044] = "/tmp/3044" }));
            // Two increments leave the remittance counter at 2 and the process number at 8, the
            // last value passed, so the second argument is stored rather than summed.
            bo.IncrementarSequencialArquivo(TipoArquivo.Remessa3040, 7);
            bo.IncrementarSequencialArquivo(TipoArquivo.Remessa3040, 8);

            var arquivo = bo.ConsultarDetalhesArquivo(TipoArquivo.Remessa3040);
            Assert.Equal(("/tmp/3040", 2, 8), (arquivo.DiretorioGeracao, arquivo.UltimoNumeroRemessa, arquivo.UltimoNumeroProcesso));

            var todos = bo.ConsultarDetalhesArquivos();
            // ConsultarDetalhesArquivos must return one entry per TipoArquivo member, in the order
            // Enum.GetValues yields, including types never configured.
            Assert.Equal(Enum.GetValues<TipoArquivo>(), todos.Select(a => a.TipoArquivo));
            Assert.Equal("/tmp/3044", todos.Single(a => a.TipoArquivo == TipoArquivo.Remessa3044).DiretorioGeracao);
            Assert.Equal(0, todos.Single(a => a.TipoArquivo == TipoArquivo.Remessa3050).UltimoNumeroRemessa);
        }
    }

    public class HistoricoContabilTests : Banco
    {
        [Fact]
        public void ConsultarHistoricosContabeis_DevolveOCatalogo()
        {
            // Histories are inserted as 5 and then 3, but must come back sorted by ID, with the
            // code and title shown in the expected tuples.
            IncluirHistorico(5);
            IncluirHistorico(3);
            var historicos = new BoHistoricoContabil().ConsultarHistoricosContabeis();
            Assert.Equal(new[] { (3, "H3", "Histórico 3"), (5, "H5", "Histórico 5") }, historicos.Select(h => (h.ID, h.Codigo, h.Titulo)));
        }
    }

    public class ConfiguracaoContabilModalidadeTests : Banco
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so this business object is not
        /// shared between facts.
        /// </summary>
        private readonly BoConfiguracaoContabilModalidade bo = new BoConfiguracaoContabilModalidade();

        [Fact]
        public void ObterConfiguracoes_RespondePorModalidade()
        {
            ConfigurarModalidade(1);
            ConfigurarModalidade(2);
            var config = bo.ObterConfiguracoes();
            // The expected values follow modality × 10 + event or account type, e.g. modality 2
            // with EntradaOperacao gives 21; modality 3 was never configured and yields 0 rather
            // than throwing.
            Assert.Equal(21, config.GetHistoricoEvento(2, TipoEventoContabil.EntradaOperacao));
            Assert.Equal(12, config.GetHistoricoEvento(1, TipoEventoContabil.BaixaParcelaNormal));
            Assert.Equal(11, config.GetContaLancamento(1, TipoContaLancamento.Disponibilidades));
            Assert.Equal(22, config.GetContaLancamento(2, TipoContaLancamento.SaldoOperacao));
            Assert.Equal(0, config.GetContaLancamento(3, TipoContaLancamento.SaldoOperacao));
        }

        [Fact]
        public void ModalidadeParametroContabil_PadraoCEAtualizacao()
        {
            // A modality never saved reports the default "C"; the second update overwrites the
            // first, and modality 5 keeps the default.
            Assert.Equal("C", bo.ConsultarModalidadeParametroContabil(4).MetodologiaPrejuizo);
            bo.AtualizarModalidadeParametroContabil(new ModalidadeParametroContabil { CodigoModalidade = 4, MetodologiaPrejuizo = "A" });
            bo.AtualizarModalidadeParametroContabil(new ModalidadeParametroContabil { CodigoModalidade = 4, MetodologiaPrejuizo = "B" });
            Assert.Equal("B", bo.ConsultarModalidadeParametroContabil(4).MetodologiaPrejuizo);
            Assert.Equal("C", bo.ConsultarModalidadeParametroContabil(5).MetodologiaPrejuizo);
        }

        [Fact]
        public void HistoricosPorEvento_SubstituiAConfiguracao()
        {
            IncluirHistorico(10);
            IncluirHistorico(11);
            bo.AtualizarHistoricosPorEventoModalidade(3, new Dictionary<int, int> { [1] = 10, [2] = 11 });
            // The second call maps only event 1, and event 2 then reads back as null, so an update
            // replaces the modality's whole set instead of merging.
            bo.AtualizarHistoricosPorEventoModalidade(3, new Dictionary<int, int> { [1] = 11 });

            var historicos = bo.ConsultarHistoricosPorEventoModalidade(3);
            // Both event types are listed in this order, and the unmapped one is present with a
            // null value rather than missing.
            Assert.Equal(new[] { TipoEventoContabil.EntradaOperacao, TipoEventoContabil.BaixaParcelaNormal }, historicos.Keys);
            Assert.Equal(("H11", "Histórico 11"), (historicos[TipoEventoContabil.EntradaOperacao].Codigo, historicos[TipoEventoContabil.EntradaOperacao].Titulo));
            Assert.Null(historicos[TipoEventoContabil.BaixaParcelaNormal]);
        }

        [Fact]
        public void HistoricosPorEvento_InclusaoQueFalhaMantemAConfiguracaoAnterior()
        {
            IncluirHistorico(10);
            bo.AtualizarHistoricosPorEventoModalidade(3, new Dictionary<int, int> { [1] = 10 });

            // History 999 does not exist, so this replacement fails; the checks below require the
            // earlier mapping (event 1 to 10, event 2 unset) to survive, so the delete and insert
            // must not be applied partly.
            Assert.ThrowsAny<Exception>(() => bo.AtualizarHistoricosPorEventoModalidade(3, new Dictionary<int, int> { [2] = 10, [1] = 999 }));

            var historicos = bo.ConsultarHistoricosPorEventoModalidade(3);
            Assert.Equal(10, historicos[TipoEventoContabil.EntradaOperacao].ID);
            Assert.Null(historicos[TipoEventoContabil.BaixaParcelaNormal]);
        }

        [Fact]
        public void ContasLancamento_ContaPorTipoENuloOndeNaoConfigurado()
        {
            IncluirConta(7, "1.1.7");
            // Account type 1 of modality 5 points to account 7, and type 2 is left unmapped.
            Executar("INSERT INTO MODALIDADE_CONTA_LANCAMENTO VALUES (5, 1, 7)");

            var contas = bo.ConsultarContasLancamentoModalidade(5);
            // Every account type in the catalogue is a key with its display name; a type with no
            // mapping gets a null account.
            Assert.Equal(new[] { "Disponibilidades", "Saldo da operação" }, contas.Keys.Select(k => k.Nome));
            Assert.Equal("1.1.7", contas.Single(c => c.Key.ID == 1).Value.Codigo);
            Assert.Null(contas.Single(c => c.Key.ID == 2).Value);
        }

        [Theory]
        [InlineData("INSERT INTO MODALIDADE_CONTA_LANCAMENTO VALUES (5, 1, 999)", "inexistente")]
        [InlineData("INSERT INTO TIPOS_CONTA_LANCAMENTO VALUES (3, 'Rendas', 'Resultado', 'C')", "correspondência")]
        public void ContasLancamento_RecusaContaInexistenteECatalogoDivergente(string pSql, string pMensagem)
        {
            IncluirConta(7, "1.1.7");
            Executar("INSERT INTO MODALIDADE_CONTA_LANCAMENTO VALUES (5, 2, 7)");
            // Either a mapping to a missing account 999 or an extra catalogue type 3 must make the
            // read throw, with a message containing the given word.
            Executar(pSql);
            Assert.Contains(pMensagem, Assert.ThrowsAny<Exception>(() => bo.ConsultarContasLancamentoModalidade(5)).Message);
        }

        [Fact]
        public void PlanoDeContas_NaturezaECosif()
        {
            // Lower-case "d" and "s" are read as Devedora and true, so these flags are accepted in
            // either case.
            IncluirConta(1, "1.1", "d", "s");
            IncluirConta(2, "4.1", "C", "N");
            var plano = bo.ConsultarPlanoDeContas();
            Assert.Equal(new[] { (NaturezaConta.Devedora, true), (NaturezaConta.Credora, false) }, plano.Select(c => (c.NaturezaConta, c.IsCosif)));
            Assert.Equal(("Conta 1.1", "A", "1"), (plano[0].Nome, plano[0].Atributos, plano[0].CodEstBan));
        }

        [Theory]
        [InlineData("X", "S", "natureza")]
        [InlineData("D", "X", "Cosif")]
        public void PlanoDeContas_RecusaNaturezaOuCosifDesconhecidos(string pNatureza, string pCosif, string pMensagem)
        {
            // An unknown letter in either column does not fail on insert; the plan read throws
            // instead.
            IncluirConta(1, "1.1", pNatureza, pCosif);
            Assert.Contains(pMensagem, Assert.ThrowsAny<Exception>(() => bo.ConsultarPlanoDeContas()).Message);
        }
    }
}
