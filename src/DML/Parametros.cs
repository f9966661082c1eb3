/*
 * Groups the general and accounting-closing parameter sets into one object.
 */
namespace IXTEREN.Contabil.DML
{
    public class Parametros
    {
        public ParametrosGerais ParametrosGerais { get; set; }
        public ParametrosFechamentoContabil ParametrosFechamentoContabil { get; set; }
    }
}
