/*
 * Builds the 3040 and 3050 regulatory documents through BoRegulatorios. A load step copies the
 * day's back-office rows into interface tables, and Consultar3040 or Consultar3050 then assembles
 * a document object that is serialized with XmlSerializer. The 3040 fixture seeds three clients
 * whose totals decide who is sent singly and who is aggregated. The 3050 fixture loads five days
 * ending on a Friday, plus a monthly load. Generation also depends on the closing date set by
 * GravarParametros and on the output directory, which tests point at the temp folder or at a
 * missing path.
 */
using System.Xml.Serialization;
using IXTEREN.Contabil.BLL;
using IXTEREN.Contabil.DML;
using Xunit;
using static IXTEREN.Contabil.DML.TiposRegulatorios;

namespace IXTEREN.Contabil.Tests
{
    public class Remessa3040Tests : Banco
    {
        private static readonly DateTime Dia = new DateTime(2026, 3, 31);
        private readonly BoRegulatorios bo = new BoRegulatorios();

        public Remessa3040Tests()
        {
            // Consultar3040 fails with "Diretório inválido" when this directory does not exist, so
            // the temp folder is used.
            new BoArquivosRegulatorios().AtualizarDiretoriosGeracao(new Dictionary<TipoArquivo, string> { [TipoArquivo.Remessa3040] = Path.GetTempPath() });
            // One increment sets the counter to 1, and the generated document carries the next
            // number, 2.
            new BoArquivosRegulatorios().IncrementarSequencialArquivo(TipoArquivo.Remessa3040, 1);
            foreach (var cpf in new[] { "111.111.111-11", "222.222.222-22", "333.333.333-33" })
                Executar("INSERT INTO CLIENTE_3040 (C3DTREF, CODCLIENTE, ININIRELACTCLI) VALUES (?, ?, '2020-01-01')", Dia, cpf);
            // Client 1 totals 260 and goes one by one; clients 2 and 3 (under 200) are aggregated.
            Operacao("111.111.111-11", "P1-111.111.111-11", 150, 75, 0);
            Operacao("111.111.111-11", "P2", 100, -45, 45);
            Operacao("111.111.111-11", "P5", 10, -400, 400, "HH");
            Operacao("222.222.222-22", "P3", 150, -400, 400, "HH");
            Operacao("333.333.333-33", "P4", 50, -20, 20);
        }

        /// <summary>
        /// A negative pDiasAVencer puts maturity in the past, days overdue are stored separately,
        /// and the contract code is "C" plus the IPOC.
        /// </summary>
        private static void Operacao(string pCliente, string pIpoc, decimal pValor, int pDiasAVencer, int pDiasAtraso, string pClasse = "A")
            => Executar("INSERT INTO OPERACAO_3040 (O3DTREF, CODCLIENTE, INIPOC, CODCONTRATO, INDTCONTR, INVLRCONTR, INDTVENCOP, INCLASSOP, INDIAATRASO, INPROVCONSTTD) VALUES (?, ?, ?, ?, '2025-01-10', ?, ?, ?, ?, 1.5)",
                        Dia, pCliente, pIpoc, "C" + pIpoc, pValor, Dia.AddDays(pDiasAVencer), pClasse, pDiasAtraso);

        /// <summary>
        /// Stores Dia as the closing date, runs the 3040 load and returns the document; callers
        /// change only the consolidation flag.
        /// </summary>
        private Remessa3040.Doc3040 Gerar(bool pImpedeConsolidacao = false)
        {
            GravarParametros(Dia, pImpedeConsolidacao);
            Assert.True(bo.EfetuarCarga3040(Dia, 3));
            return bo.Consultar3040(Dia).Documento3040;
        }

        [Fact]
        public void Consultar3040_MontaODocumentoDosClientesCarregados()
        {
            var doc = Gerar();

            // DtBase keeps only the year and month of the 31st.
            Assert.Equal(("12345678", "2026-03", 2, "Ana"), (doc.CNPJ, doc.DtBase, doc.Remessa, doc.NomeResp));
            var cli = Assert.Single(doc.Cli);
            // CPF punctuation is stripped from the client code and inside IPOCs, e.g.
            // "111.111.111-11" becomes "11111111111".
            Assert.Equal((1, "11111111111"), (doc.TotalCli, cli.Cd));
            Assert.Equal(new[] { "P1-11111111111", "P2", "P5" }, cli.Op.Select(o => o.IPOC));
            Assert.Equal(2, doc.Agreg.Count);

            var xml = new StringWriter();
            new XmlSerializer(typeof(Remessa3040.Doc3040)).Serialize(xml, doc);
            Assert.Contains("<Cli Cd=\"11111111111\"", xml.ToString());
            Assert.Contains("<Venc v320=\"150.00\" />", xml.ToString());
        }

        [Fact]
        public void Consultar3040_VencimentosEAtrasosPorFaixa()
        {
            var ops = Gerar().Cli[0].Op;
            // P1, 75 days from maturity, falls in V130; an operation not overdue has DiaAtraso
            // null rather than "0".
            Assert.Equal("150.00", ops[0].Venc.V130);
            Assert.Null(ops[0].DiaAtraso);
            // P2, 45 days overdue, falls in V220 with special characteristic "19"; P5, class HH
            // and 400 days overdue, falls in V320, and V280 stays null.
            Assert.Equal(("100.00", "45", "19"), (ops[1].Venc.V220, ops[1].DiaAtraso, ops[1].CaracEspecial));
            Assert.Equal(("HH", "10.00", null), (ops[2].ClassOp, ops[2].Venc.V320, ops[2].Venc.V280));
        }

        [Fact]
        public void Consultar3040_AgregaPorFaixaDeValorEDesempenho()
        {
            var agregados = Gerar().Agreg.OrderBy(a => a.FaixaVlr).ToList();
            // Sorted by value band: P4 (50) is band 1 with performance "02", one operation and one
            // client; P3 (150, HH, overdue) is band 2 with "05".
            Assert.Equal(("1", "02", 1, 1, "1.5"), (agregados[0].FaixaVlr, agregados[0].DesempOp, agregados[0].QtdOp, agregados[0].QtdCli, agregados[0].ProvConsttd));
            Assert.Equal(("2", "05", "19"), (agregados[1].FaixaVlr, agregados[1].DesempOp, agregados[1].CaracEspecial));
        }

        [Fact]
        public void Consultar3040_ImpedeConsolidacaoEnviaTodosOsClientes()
        {
            // With consolidation blocked, every client is sent singly and no aggregate is built.
            var doc = Gerar(pImpedeConsolidacao: true);
            Assert.Equal(3, doc.TotalCli);
            Assert.Empty(doc.Agreg);
        }

        [Fact]
        public void Consultar3040_RecusaDataPastaEFechamento()
        {
            GravarParametros(Dia.AddDays(-1));
            // With the closing on the 30th, asking for the 30th throws ArgumentException, and
            // asking for the unclosed 31st fails with "Data inválida".
            Assert.Throws<ArgumentException>(() => bo.Consultar3040(Dia.AddDays(-1)));
            Assert.Contains("Data inválida", Assert.Throws<Exception>(() => bo.Consultar3040(Dia)).Message);
            new BoArquivosRegulatorios().AtualizarDiretoriosGeracao(new Dictionary<TipoArquivo, string> { [TipoArquivo.Remessa3040] = "/nao/existe" });
            // The date is still unclosed, yet the directory error wins, so the directory is
            // checked before the closing date.
            Assert.Contains("Diretório inválido", Assert.Throws<Exception>(() => bo.Consultar3040(Dia)).Message);
        }
    }

    public class Remessa3050Tests : Banco
    {
        /// <summary>
        /// 30 October 2026 is a Friday; the fixture covers Monday the 26th to Friday the 30th.
        /// </summary>
        private static readonly DateTime Sexta = new DateTime(2026, 10, 30);
        private readonly BoRegulatorios bo = new BoRegulatorios();

        public Remessa3050Tests()
        {
            GravarParametros(Sexta);
            new BoArquivosRegulatorios().AtualizarDiretoriosGeracao(new Dictionary<TipoArquivo, string> { [TipoArquivo.Remessa3050] = Path.GetTempPath() });
            for (var dia = Sexta.AddDays(-4); dia <= Sexta; dia = dia.AddDays(1))
            {
                // Credit type 1 feeds CrdPesNaoConsignado and type 5 feeds CarCrdRotativoNormal in
                // the assertions below.
                Executar("INSERT INTO CREDITO_3050_DIARIO (C5DTREF, INTPCREDITO, INTXMEDJUROS, INVLRCONCESSOES, INSLDCARATIVA) VALUES (?, 1, 2.456, 300, 2500.75), (?, 5, 9.5, 0, 3200)", dia, dia);
                bo.EfetuarCarga3050(dia, 2);
            }
            Executar("INSERT INTO CREDITO_3050_MENSAL (C5DTREF, INTPCREDITO, INSLDCARATE14, INQTDCONATE14) VALUES (?, 1, 4999, 0), (?, 5, 4999, 3)", Sexta, Sexta);
            // The monthly load falls on Friday, the last business day of October, since the 31st
            // is a Saturday.
            Assert.True(bo.EfetuarCarga3050_CargaMensal(Sexta, 2));
        }

        [Fact]
        public void Consultar3050_CincoReferenciasEMensalNoUltimoDiaUtil()
        {
            var doc = bo.Consultar3050(Sexta).DocumentoTXB;

            Assert.Equal(("12345678", "2026-10-30", 1), (doc.CnpjInstituicao, doc.DataBase, doc.IndRemessa));
            // Five references run from Monday to Friday, and only the last one carries the monthly
            // block.
            Assert.Equal(new[] { "2026-10-26", "2026-10-27", "2026-10-28", "2026-10-29", "2026-10-30" }, doc.Referencia.Select(r => r.DataRef));
            Assert.All(doc.Referencia.Take(4), r => Assert.Null(r.Mensal));
            var pre = doc.Referencia[4].Diario.CrdLivre.PesFisica.Pre;
            // Common figures are whole thousands; revolving card figures keep their value.
            Assert.Equal(("2.46", 300.0, 2), (pre.CrdPesNaoConsignado.TxMedJuros, pre.CrdPesNaoConsignado.VlrConcessoes, pre.CrdPesNaoConsignado.SldCarAtiva));
            Assert.Equal(3200.0, pre.CarCrdRotativoNormal.SldCarAtiva);
            var mensal = doc.Referencia[4].Mensal.CrdLivre.PesFisica.Pre;
            Assert.Equal((4.0, 4999.0, 3.0), (mensal.CrdPesNaoConsignado.SldCarAte14, mensal.CarCrdRotativoNormal.SldCarAte14, mensal.CarCrdRotativoNormal.QtdConAte14));

            var xml = new StringWriter();
            new XmlSerializer(typeof(Remessa3050.DocTXB)).Serialize(xml, doc);
            Assert.Contains("sldCarAtiva=\"2\"", xml.ToString());
            // The serialized document must not declare a namespace.
            Assert.DoesNotContain("xmlns=", xml.ToString());
        }

        [Fact]
        public void Consultar3050_SoNaSextaOuNaQuintaAntesDeFeriado()
        {
            // Wednesday and Thursday are refused; once Friday is a holiday, Thursday is accepted
            // and still has five references.
            Assert.Throws<ArgumentException>(() => bo.Consultar3050(Sexta.AddDays(-2)));
            Assert.Throws<ArgumentException>(() => bo.Consultar3050(Sexta.AddDays(-1)));
            Executar("INSERT INTO FERIADO VALUES (?, 'Feriado')", Sexta);
            Assert.Equal(5, bo.Consultar3050(Sexta.AddDays(-1)).DocumentoTXB.Referencia.Count);
        }

        [Fact]
        public void Consultar3050_RecusaPastaInexistenteEDataNaoFechada()
        {
            // A day with no daily load gives null.
            Assert.Null(bo.ConsultarCarga_3050_Diario(Sexta.AddDays(1)));
            // A week after the closing date fails with "Data inválida"; the directory check below
            // uses the closed Friday.
            Assert.Contains("Data inválida", Assert.Throws<Exception>(() => bo.Consultar3050(Sexta.AddDays(7))).Message);
            new BoArquivosRegulatorios().AtualizarDiretoriosGeracao(new Dictionary<TipoArquivo, string> { [TipoArquivo.Remessa3050] = "/nao/existe" });
            Assert.Contains("Diretório inválido", Assert.Throws<Exception>(() => bo.Consultar3050(Sexta)).Message);
        }
    }
}
