/*
 * Checks that BoParametros inserts its one parameter row on the first save, updates that row
 * afterwards, and can set the 3044 date by itself.
 */
using IXTEREN.Contabil.BLL;
using Xunit;

namespace IXTEREN.Contabil.Tests
{
    public class ParametrosTests : Banco
    {
        [Fact]
        public void AtualizarParametros_IncluiNaPrimeiraVezEAlteraDepois()
        {
            var bo = new BoParametros();
            // Until parameters are saved, Consultar returns null.
            Assert.Null(bo.Consultar());

            Assert.True(bo.AtualizarParametros(NovosParametros("12.345.678/0001-90", true)));
            var lidos = bo.Consultar();
            Assert.Equal("12.345.678/0001-90", lidos.ParametrosGerais.Cnpj);
            Assert.Equal("Financeira Teste", lidos.ParametrosGerais.NomeInstituicao);
            Assert.Equal(1412.0, lidos.ParametrosGerais.SalarioMinimo);
            Assert.True(lidos.ParametrosGerais.ImpedeConsolidacao3040);
            // Closing dates not given by NovosParametros read back as DateTime.MinValue.
            Assert.Equal(DateTime.MinValue, lidos.ParametrosFechamentoContabil.DataFechamento);
            Assert.Equal(DateTime.MinValue, lidos.ParametrosFechamentoContabil.DataPreFechamento);
            Assert.Equal(DateTime.MinValue, lidos.ParametrosFechamentoContabil.DataUltimaApuracao3044);

            Assert.True(bo.AtualizarParametros(NovosParametros("98.765.432/0001-10", false)));
            lidos = bo.Consultar();
            // The second save must leave exactly one row in PARAMETROS_CONTABIL.
            Assert.Equal(1L, Contar("SELECT COUNT(*) FROM PARAMETROS_CONTABIL"));
            Assert.Equal("98.765.432/0001-10", lidos.ParametrosGerais.Cnpj);
            Assert.False(lidos.ParametrosGerais.ImpedeConsolidacao3040);

            bo.AtualizarUltimaData3044(new DateTime(2026, 5, 31));
            Assert.Equal(new DateTime(2026, 5, 31), bo.Consultar().ParametrosFechamentoContabil.DataUltimaApuracao3044);
        }
    }
}
