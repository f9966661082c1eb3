/*
 * Tests of the Cadastro Positivo load and query, and of the 3044 load and file, each running on
 * the database that Banco empties before every test. CadastroPositivoTests seeds three clients,
 * card, CDC and instalment products, and operations contracted or paid on 2026-03-31, then reads
 * the remittance after EfetuarCargaCadastroPositivo. Remessa3044Tests seeds balances and
 * back-office 3044 events. GerarArquivo sees only the rows that EfetuarCarga3044 copied into
 * INT_3044_EVENTO, so the load must run first. Both classes set the closing date to their test day
 * through GravarParametros.
 */
using IXTEREN.Contabil.BLL;
using IXTEREN.Contabil.DML.CadastroPositivo;
using Newtonsoft.Json.Linq;
using Xunit;
using static IXTEREN.Contabil.DML.TiposRegulatorios;

namespace IXTEREN.Contabil.Tests
{
    public class CadastroPositivoTests : Banco
    {
        private static readonly DateTime Dia = new DateTime(2026, 3, 31);
        private readonly BoRegulatorios bo = new BoRegulatorios();

        public CadastroPositivoTests()
        {
            GravarParametros(Dia);
            // Banco clears every generation directory, so only the Cadastro Positivo one is set
            // here, to the temp folder.
            new BoArquivosRegulatorios().AtualizarDiretoriosGeracao(new Dictionary<TipoArquivo, string> { [TipoArquivo.CadastroPositivo] = Path.GetTempPath() });
            // Moves the ACPO111 sequence from the 0 that Banco leaves to 1. The first test then
            // expects remittance number 1 for the cadastral data and 2 for the credit history.
            new BoArquivosRegulatorios().IncrementarSequencialArquivo(TipoArquivo.CadastroPositivo_ACPO111, 1);
            // Product 1 is CDC ('0108'), 2 is a credit card ('0301') and 3 is instalment credit
            // ('0401'). None of the seeded operations uses product 3; only the test that adds A3
            // does.
            Executar("INSERT INTO MODALIDADE VALUES (1, 'CDC', 'O', '0108'), (2, 'Cartão', 'O', '0301'), (3, 'Parcelado', 'O', '0401')");
            IncluirCliente(1, "111.111.111-11", pEmail: "um@ixteren.test");
            IncluirCliente(2, "222.222.222-22");
            IncluirCliente(3, "333.333.333-33");
            Executar("INSERT INTO CLIENTE_TELEFONE VALUES (1, '11', '1111-1111'), (2, '11', '9999-8888')");
            Executar("INSERT INTO CLIENTE_ENDERECO VALUES (1, 'Rua A', '10', NULL, 'Centro', '01001-000', 'São Paulo', 'SP')");
            // Client 1 contracts A1 and the card operation A2 on the day. Client 2's B1 is a month
            // old, with instalment 1 paid on the day. Client 3's C1 is a month old with nothing on
            // the day, and the tests expect client 3 to be left out.
            IncluirOperacao("A1", 1, 1, Dia, 1000m);
            IncluirOperacao("A2", 1, 2, Dia, 500m, "5555444433332222");
            // A2's balance on the day is 321.5, below its financed 500, and the card assertion
            // expects 321.5 as SaldoDevedor.
            Executar("INSERT INTO OPERACAO_SALDO VALUES ('A2', ?, 321.5, 0)", Dia);
            IncluirOperacao("B1", 2, 1, Dia.AddMonths(-1), 800m);
            PagarParcela("B1", 1, Dia, 80m);
            IncluirOperacao("C1", 3, 1, Dia.AddMonths(-1), 800m);
        }

        [Fact]
        public void ConsultarCadastroPositivo_DadosCadastraisEHistorico()
        {
            Assert.True(bo.EfetuarCargaCadastroPositivo(Dia));
            var remessa = bo.ConsultarCadastroPositivo(Dia, RemessaCadastroPositivo.Formato.Incremental);

            var envio = remessa.DadosCadastraisConsumidores.EnvioCadastro;
            // DataRemessa is the day written as ddMMyyyy, so 2026-03-31 gives 31032026.
            // Identificacao keeps only the digits of the CPF.
            Assert.Equal((1, "31032026"), (envio.NumeroRemessa, envio.DataRemessa));
            Assert.Equal(new[] { "11111111111", "22222222222" }, envio.Clientes.Select(c => c.Identificacao));
            var um = envio.Clientes[0];
            // The CEP 01001-000 comes back as 01001000.
            Assert.Equal((1, "01001000", "um@ixteren.test"), (um.Tipo, um.Enderecos.Single().CEP, um.EnderecosEletronicos.Single().Email));
            Assert.Null(um.Telefones);
            var dois = envio.Clientes[1];
            Assert.Equal(("11", "99998888"), (dois.Telefones.Single().DDD, dois.Telefones.Single().Numero));
            Assert.Null(dois.EnderecosEletronicos);
            Assert.Null(dois.Enderecos);

            var historico = remessa.HistoricoCreditoConsumidores.EnvioHistoricoCredito;
            Assert.Equal(("I", 2), (historico.FormatoRemessa, historico.NumeroRemessa));
            // Client 1 has A1 and A2, and client 2 has only B1.
            Assert.Equal(new[] { 2, 1 }, historico.Clientes.Select(c => c.Operacao.Count));
            var cartao = historico.Clientes[0].Operacao[1];
            // Index 1 of client 1's operations is A2. Its card number 5555444433332222 gives 2222,
            // its last four digits.
            Assert.Equal(("0301", 2222, 321.5), (cartao.Modalidade, cartao.DetalheOperacao.NumeroPlasticoCartao, cartao.DetalheOperacao.SaldoDevedor));
            // A1 and A2, contracted on the day, carry I; B1, contracted a month before, carries A.
            Assert.Equal(new[] { "I", "I", "A" }, historico.Clientes.SelectMany(c => c.Operacao).Select(o => o.ComandoOperacao));
        }

        [Fact]
        public void ConsultarCadastroPositivo_CompletoNaoLevaComandosDeOperacao()
        {
            bo.EfetuarCargaCadastroPositivo(Dia);
            // Without a format argument, the remittance is marked C and no operation carries a
            // command.
            var historico = bo.ConsultarCadastroPositivo(Dia).HistoricoCreditoConsumidores.EnvioHistoricoCredito;
            Assert.Equal("C", historico.FormatoRemessa);
            Assert.All(historico.Clientes.SelectMany(c => c.Operacao), o => Assert.Null(o.ComandoOperacao));
        }

        [Fact]
        public void ConsultarCadastroPositivo_ModalidadeParceladaEDataFutura()
        {
            IncluirOperacao("A3", 1, 3, Dia, 300m);
            bo.EfetuarCargaCadastroPositivo(Dia);
            // The load accepts an operation of product 3 ('0401'), but the query then throws on
            // it.
            Assert.Throws<NotImplementedException>(() => bo.ConsultarCadastroPositivo(Dia));

            // A day after today is refused with ArgumentOutOfRangeException, even when the closing
            // date is set to that same day.
            Executar("UPDATE PARAMETROS_CONTABIL SET PCDTFCHCNT = ?", DateTime.Today.AddDays(1));
            Assert.Throws<ArgumentOutOfRangeException>(() => bo.ConsultarCadastroPositivo(DateTime.Today.AddDays(1)));
        }
    }

    public class Remessa3044Tests : Banco
    {
        private static readonly DateTime Dia = new DateTime(2026, 3, 31);
        private readonly string arquivo = Path.Combine(Path.GetTempPath(), "remessa3044-teste.json");

        public Remessa3044Tests()
        {
            GravarParametros(Dia);
            File.Delete(arquivo);
            // A1 has a balance of 1650.5 on the day and 1700 the day before, while B1 has only 90,
            // ten days earlier. The load test expects 1650.50 and 90.00, so each event takes its
            // operation's latest balance on or before the day, stamped with the day.
            Executar("INSERT INTO OPERACAO_SALDO VALUES ('A1', ?, 1650.5, 0), ('A1', ?, 1700, 0), ('B1', ?, 90, 0)", Dia, Dia.AddDays(-1), Dia.AddDays(-10));
            // Event types 1, 3, 6 and 7 appear in the file as concessoes, pagamentos, cessoes and
            // aquisicoes. C1's event on 2026-02-27 falls before the range that starts on
            // 2026-03-01 and is not copied.
            Executar("INSERT INTO EVENTO_3044 (INNROPER, INNRPARC, INIPOC, INCLS3050, INTPEVENTO, INDTEVENTO, INVLREVENTO) VALUES " +
                     "('A1', 0, 'IPOC-A1', '0101', 1, '2026-03-02', 2000), ('A1', 1, 'IPOC-A1', '0101', 3, '2026-03-30', 349.5), " +
                     "('B1', 0, 'IPOC-B1', '0202', 6, '2026-03-15', 0), ('B1', 0, 'IPOC-B1', '0202', 7, '2026-03-16', 0), " +
                     "('C1', 0, 'IPOC-C1', '0101', 1, '2026-02-27', 10)");
        }

        [Fact]
        public void EfetuarCarga3044_CopiaOIntervaloEGuardaAData()
        {
            Assert.True(new BoRegulatorios().EfetuarCarga3044(Dia, new DateTime(2026, 3, 1)));

            Assert.Equal("A1|1|1650.50|2026-03-31;A1|3|1650.50|2026-03-31;B1|6|90.00|2026-03-31;B1|7|90.00|2026-03-31",
                Consultar("SELECT GROUP_CONCAT(CONCAT_WS('|', INNROPER, INTPEVENTO, INSALDOOPER, INDTSALDO) ORDER BY INNROPER, INTPEVENTO SEPARATOR ';') FROM INT_3044_EVENTO"));
            // The load records the day as DataUltimaApuracao3044.
            Assert.Equal(Dia, new BoParametros().Consultar().ParametrosFechamentoContabil.DataUltimaApuracao3044);
        }

        [Fact]
        public void GerarArquivo_UmaOperacaoPorIpocComTodosOsEventos()
        {
            new BoRegulatorios().EfetuarCarga3044(Dia, new DateTime(2026, 3, 1));

            Assert.True(new BoRemessa3044Contabil().GerarArquivo(Dia, arquivo));

            var texto = File.ReadAllText(arquivo);
            // Values are written with two decimals: 1650.5 gives 1650.50 and 2000 gives 2000.00.
            Assert.Contains("\"saldoDevedor\": 1650.50", texto);
            Assert.Contains("\"valor\": 2000.00", texto);
            var json = JObject.Parse(texto);
            // cnpjIF is the first eight digits of the default CNPJ 12.345.678/0001-90.
            Assert.Equal("12345678", (string)json["cnpjIF"]);
            var operacoes = (JArray)json["operacoes"];
            // There is one entry per IPOC, with each event type in its own list. A type with no
            // events leaves its key out, as pagamentos does for B1.
            Assert.Equal(new[] { "IPOC-A1", "IPOC-B1" }, operacoes.Select(o => (string)o["ipoc"]));
            Assert.Equal(("2026-03-02", "2026-03-30"), ((string)operacoes[0]["concessoes"][0]["data"], (string)operacoes[0]["pagamentos"][0]["data"]));
            Assert.Equal(("2026-03-15", "2026-03-16"), ((string)operacoes[1]["cessoes"][0]["data"], (string)operacoes[1]["aquisicoes"][0]["data"]));
            Assert.Null(operacoes[1]["pagamentos"]);
        }

        [Fact]
        public void GerarArquivo_SemEventosNaoGeraArquivoESem3050Falha()
        {
            // No load has run, so INT_3044_EVENTO is empty: the result is false and no file is
            // written.
            Assert.False(new BoRemessa3044Contabil().GerarArquivo(Dia, arquivo));
            Assert.False(File.Exists(arquivo));

            // B1's events are loaded without a 3050 class. The load succeeds, but generating the
            // file throws an exception naming operation B1.
            Executar("UPDATE EVENTO_3044 SET INCLS3050 = NULL WHERE INNROPER = 'B1'");
            new BoRegulatorios().EfetuarCarga3044(Dia, new DateTime(2026, 3, 1));
            Assert.Contains("Operação B1", Assert.Throws<Exception>(() => new BoRemessa3044Contabil().GerarArquivo(Dia, arquivo)).Message);
        }
    }
}
