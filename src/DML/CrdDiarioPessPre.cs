/*
 * Declares property contracts for daily figures of three kinds. ICrdDiarioPessPreCartaoRotativo
 * extends ICrdDiarioPessPreCartao with TxMinima, TxMaxima and QtdNovContratos.
 * ICrdDiarioPessPreComum reuses several of the same names with other types: the rates are strings
 * and the balances are ints. Because of this, values cannot be copied between the two families
 * without conversion.
 */
namespace IXTEREN.Contabil.DML
{
    public interface ICrdDiarioPessPreCartao
    {
        double TxMedJuros { get; set; }
        double TxMedEncFiscais { get; set; }
        double TxMedEncOperacionais { get; set; } 
        double SldCarAtiva { get; set; }
        double SldCedido { get; set; }
        double SldAdquirido { get; set; }
    }
    public interface ICrdDiarioPessPreCartaoRotativo : ICrdDiarioPessPreCartao
    {
        double TxMinima { get; set; }
        double TxMaxima { get; set; }
        int QtdNovContratos { get; set; }
    }
    public interface ICrdDiarioPessPreComum
    {
        string TxMedJuros { get; set; }
        string TxMedEncFiscais { get; set; }
        string TxMedEncOperacionais { get; set; }
        double VlrConcessoes { get; set; }
        double PrzDecMedConcessoes { get; set; }
        int SldCarAtiva { get; set; }
        int SldCedido { get; set; }
        int SldAdquirido { get; set; }
    }
}
