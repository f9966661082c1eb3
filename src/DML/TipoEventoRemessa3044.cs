/*
 * Values 1 to 9 are explicit. GerarArquivo compares them with the stored INTPEVENTO, so
 * renumbering a member changes which rows match it.
 */
namespace IXTEREN.Contabil.DML
{
    public enum TipoEventoRemessa3044
    {
        NovaOperacao = 1,
        DesembolsoAdicional = 2,
        PagamentoParcialOuTotal = 3,
        RenegociacaoQueEliminaAtraso = 4,
        RenegociacaoQueAlteraSaldoDevedor = 5,
        CessaoSemRetencaoDeRisco = 6,
        AquisicaoComAssuncaoDeRisco = 7,
        AssuncaoDeDivida = 8,
        RecompraCessao = 9,
    }
}
