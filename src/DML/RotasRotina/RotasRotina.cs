/*
 * Lists the routines of the system. Each member carries a RotaRotina attribute that pairs a code
 * string with a page path and an empty string array. Most paths point under ~/Pages, while Logout
 * points under ~/Login.
 */
using IXTEREN.Util.Atributos;

namespace IXTEREN.Contabil.DML.RotasRotina
{
    /// <summary>
    /// Only Abertura has an explicit value; the rest count up from it, from 1 for PreFechamento to
    /// 8 for Logout. Inserting a member in the middle renumbers every member after it.
    /// </summary>
    public enum RotasRotina
    {
        [RotaRotina("CTABRECONT", "~/Pages/Fechamento/ICAbertura", new string[] { })]
        Abertura = 0,
        [RotaRotina("CTPREFCHCONT", "~/Pages/Fechamento/ICPreFechamento", new string[] { })]
        PreFechamento,
        [RotaRotina("CTFCHCONT", "~/Pages/Fechamento/ICFechamento", new string[] { })]
        Fechamento,

        // INTEGRAÇÃO
        [RotaRotina("BPOCONT_CTARQ3040", "~/Pages/Integracao/ICRemessa3040", new string[] { })]
        Remessa3040,
        [RotaRotina("BPOCONT_CTARQ3050", "~/Pages/Integracao/ICRemessa3050", new string[] { })]
        Remessa3050,
        [RotaRotina("BPOCONT_CTARQCDPOS", "~/Pages/Integracao/ICRemessaCadastroPositivo", new string[] { })]
        RemessaCadastroPositivo,

        // RELATORIOS
        [RotaRotina("BPOCONT_CTRLPOSCONT", "~/Pages/Relatorios/ICRLPosicaoContabil", new string[] { })]
        RelatorioPosicaoContabil,

        // PARÂMETROS
        [RotaRotina("BPOCONT_CTPARAM", "~/Pages/Parametros/ICParametrosContabil", new string[] { })]
        ParametroContabil,

        // OUTRAS ROTAS
        [RotaRotina("BPOCONT_CTSAIR", "~/Login/ICLogout", new string[] { })]
        Logout
    }
}
