using IXTEREN.Util;
using IXTEREN.Dados;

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
