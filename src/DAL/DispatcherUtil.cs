using IXTEREN.Util;
using IXTEREN.Clientes.DML;
using IXTEREN.Dados;
using IXTEREN.Dados.DB2;
using IXTEREN.Conta.DML;
using IXTEREN.Administrativo.DML;
using IXTEREN.Dados.Sql;

namespace IXTEREN.Contabil.DAL
{
    /// <summary>
    /// Descrição resumida de DispatcherUtil.
    /// </summary>
    internal class DispatcherUtil : DispatcherBaseJD
    {
        /// <summary>
        /// Construtor.
        /// </summary>
        public DispatcherUtil()
        { }
    }
}
