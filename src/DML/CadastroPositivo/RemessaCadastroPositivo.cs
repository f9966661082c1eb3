/*
 * Pairs the client-data and credit-history models in one remittance. Formato tags each member with
 * a letter through DefaultValue, which only reflection can read.
 */
using System.ComponentModel;


namespace IXTEREN.Contabil.DML.CadastroPositivo
{
    public class RemessaCadastroPositivo
    {
        public enum Formato
        {
            [DefaultValue("C")]
            Completo = 0,
            [DefaultValue("I")]
            Incremental = 1,
            [DefaultValue("R")]
            Resumido = 2
        }

        public ACPO107 DadosCadastraisConsumidores { get; set; }
        public ACPO111 HistoricoCreditoConsumidores { get; set; }


    }
}
