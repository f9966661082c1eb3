using IXTEREN.Dados;

namespace IXTEREN.Contabil.DAL
{
    /// <summary>
    /// Dispatcher com as operações transacionais (<i>BeginTrans</i>,<i>Commit</i>,<i>Rollback</i>).
    /// </summary>
    internal class DispatcherTransacionalJD : DispatcherBaseJD
    {
        /// <summary>
        /// Construtor.
        /// </summary>
        public DispatcherTransacionalJD() : base()
        {
            // Opens its own connection; AddDispatcher shares it so the other dispatchers' calls
            // fall inside BeginTrans, Commit and Rollback.
            DALDados = FactoryDados.CreateDALDados(Ambiente.SISTEMA_BPO);
        }

        /// <summary>
        /// Método que encapsula a tarefa de atualizar as propriedades do Dispatcher recebido como parametro.
        /// </summary>
        /// <param name="pDsp">Dispatcher que passará a usar a conexão deste dispatcher</param>
        public void AddDispatcher(IDispatcherBase pDsp)
        {
            pDsp.DALDados = DALDados;
        }
        public void BeginTrans()
        {
            this.DALDados.BeginTrans();
        }

        public void Commit()
        {
            this.DALDados.Commit();

        }

        public void Rollback()
        {
            this.DALDados.Rollback();
        }
    }
}
