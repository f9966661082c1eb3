/*
 * Base for the accounting dispatchers, giving each one a lazily built BaseTabelas for running
 * procedures. DALDados can be set from outside, for example by
 * DispatcherTransacionalJD.AddDispatcher. DALDados and CodigoInstalacao are read only when
 * AcessoTabelasJD is first used, and the BaseTabelas built then is reused afterwards.
 */
using System;
using IXTEREN.Dados;

namespace IXTEREN.Contabil.DAL
{
    /// <summary>
    /// Summary description for DALDispacher.
    /// </summary>
    internal abstract class DispatcherBaseJD : IDispatcherBase
    {

        private IDALDados fDALDados;

        private BaseTabelas acessoTabela;
        private string codInstalacao;

        internal string CodigoInstalacao
        {
            get { return codInstalacao; }
            set { codInstalacao = value; }
        }
        #region IDispatcherBase implementation

        public IDALDados DALDados
        {
            get { return fDALDados; }
            set { fDALDados = value; }
        }

        /// <summary>
        /// Padrão para valores nulos.
        /// </summary>
        /// <param name="obj">Objeto</param>
        /// <returns>Objeto</returns>
        public object TratarValoresNulos(object obj)
        {
            if (obj != null)
            {
                return obj;
            }
            return DBNull.Value;
        }

        #endregion

        internal BaseTabelas AcessoTabelasJD
        {
            get { return RetornaAcesso(Ambiente.SISTEMA_BPO); }
        }

        private BaseTabelas RetornaAcesso(string pAmbiente)
        {
            // Built once per dispatcher, so later changes to DALDados or CodigoInstalacao do not
            // reach the cached instance.
            if (acessoTabela == null)
            {
                // A non-empty installation code wins over the ambiente argument. In every branch,
                // BaseTabelas uses a non-null DALDados instead of creating its own.
                if (!String.IsNullOrEmpty(codInstalacao))
                {
                    acessoTabela = new BaseTabelas(DALDados, pAmbiente, codInstalacao);
                }
                else
                    if (pAmbiente == string.Empty)
                {
                    acessoTabela = new BaseTabelas(DALDados);
                }
                else
                {
                    acessoTabela = new BaseTabelas(DALDados, pAmbiente);
                }
            }
            return acessoTabela;
        }

        internal DispatcherBaseJD()
        { }
        internal DispatcherBaseJD(string pCodInstalacao)
        {
            codInstalacao = pCodInstalacao;
        }
    }
}
