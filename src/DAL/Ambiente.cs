/*
 * Holds the UDL name that BaseTabelas and the dispatchers hand to FactoryDados by default.
 */
namespace IXTEREN.Contabil.DAL
{
    internal class Ambiente
    {
        public const string SISTEMA_BPO = "BPOCONTABIL";
    }
}
