using IXTEREN.Dados;

namespace IXTEREN.Contabil.DAL
{
    /// <summary>
    /// Summary description for BaseBo.
    /// </summary>
    public class BaseBo
    {
        /// <summary>
        /// Holds an installation code and a transactional dispatcher for business objects; both are
        /// plain settable fields.
        /// </summary>
        private string codInstalacao;
        private DispatcherTransacionalJD dspTransacional;

        /// <summary>
        /// Código que identifica a Instância da UDL.
        /// </summary>
        public string CodigoInstalacao
        {
            get { return codInstalacao; }
            set { codInstalacao = value; }
        }

        internal DispatcherTransacionalJD DSPTransacional
        {
            get { return dspTransacional; }
            set { dspTransacional = value; }

        }
    }
}
