/*
 * Represents one closing check failure as a code; each code's Description attribute carries its
 * Portuguese message text.
 */
using System.ComponentModel;

namespace IXTEREN.Contabil.DML
{
    public class CriticasFechamento
    {
        public CodigoCritica CodCrit { get; set; }
        public CriticasFechamento(CodigoCritica codCrit)
        {
            CodCrit = codCrit;
        }
        /// <summary>
        /// Zero is NaoDefinido, so a default-initialized CodigoCritica reads as undefined rather
        /// than as a real failure.
        /// </summary>
        public enum CodigoCritica
        {
            [Description("Indefinida")]
            NaoDefinido = 0,
            [Description("Existem operações com data de vencimento menores que a data base. Favor ajustar.")]
            DataVencimentoMenorQueDataBase = 1,
            [Description("Existem clientes com renda não declarada. Favor ajustar.")]
            RendaDoClienteIgualZero = 2,
        }
    }
}
