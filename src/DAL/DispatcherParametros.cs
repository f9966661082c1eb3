using System;
using System.Data;
using IXTEREN.Dados;

namespace IXTEREN.Contabil.DAL
{
    ///<summary>
    ///Dispatcher para a conexão com as procedures do banco de dados da tabela Parametros
    ///</summary>
    internal class DispatcherParametros : DispatcherBaseJD
    {
        #region Constantes
        /// <summary>
        /// Nome da procedure para consultar os parametros
        /// </summary>
        private const string PROC_CONTABIL_CONSULTAR_PARAMETROS = "JD_SP_CONTABIL_CONSULTAR_PARAMETROS_V6";

        /// <summary>
        /// Nome da procedure para incluir os parametros
        /// </summary>
        private const string PROC_CONTABIL_INCLUIR_PARAMETROS = "JD_SP_CONTABIL_INCLUIR_PARAMETROS_V5";

        /// <summary>
        /// Nome da procedure para alterar os parametros
        /// </summary>
        private const string PROC_CONTABIL_ALTERAR_PARAMETROS = "JD_SP_CONTABIL_ALTERAR_PARAMETROS_V4";
        #endregion

        /// <summary>
        /// Nome da procedure para atualizar a última data de execução da 3044
        /// </summary>
        private const string PROC_CONTABIL_ATUALIZAR_ULT_DATA_3044 = "JD_SP_CONTABIL_ATUALIZAR_ULT_DATA_3044_V1";

        /// <summary>
        /// Construtor padrão da classe
        /// </summary>
        public DispatcherParametros()
        {
        }

        /// <summary>
        /// Consultar os parâmetros
        /// </summary>
        /// <returns></returns>
        public DML.Parametros Consultar()
        {
            object[] arCamposProcConsultar = new object[0];
            DataSet dsResult = AcessoTabelasJD.ObterRegistros(PROC_CONTABIL_CONSULTAR_PARAMETROS, ref arCamposProcConsultar);
            // Only the first row is used; if the procedure returns none, null is returned, so
            // callers must handle the case where no parameters exist yet.
            if (dsResult.Tables[0].Rows.Count > 0)
            {
                DataRow objDataRow = dsResult.Tables[0].Rows[0];
                return PreencherParametros(objDataRow);
            }
            return null;            
        }

        /// <summary>
        /// Inclui os parâmetros
        /// </summary>
        /// <param name="parametros"></param>
        /// <returns></returns>
        public bool Incluir(DML.Parametros parametros)
        {
            object[] arCamposProcIncluir = PreencherParametrosProcInclusaoAlteracao(parametros);
            // Success means the call returned exactly 0; any other return code is reported as
            // false. The 600 passed in is the same value used by the other commands here.
            return AcessoTabelasJD.ExecutarRequisicao(PROC_CONTABIL_INCLUIR_PARAMETROS, ref arCamposProcIncluir, 600) == 0;
        }

        /// <summary>
        /// Altera os parâmetros
        /// </summary>
        /// <param name="parametros"></param>
        /// <returns></returns>
        public bool Alterar(DML.Parametros parametros)
        {
            // Uses the same field list as the insert, so both procedures must accept the same
            // parameters in the same order.
            object[] arCamposProcAlterar = PreencherParametrosProcInclusaoAlteracao(parametros);
            return AcessoTabelasJD.ExecutarRequisicao(PROC_CONTABIL_ALTERAR_PARAMETROS, ref arCamposProcAlterar, 600) == 0;
        }

        /// <summary>
        /// Preenche os campos com os parametros necessarios para execução das procedures 
        /// utilizadas na inclusão e na alteração
        /// </summary>
        /// <param name="parametros"></param>
        /// <returns></returns>
        private object[] PreencherParametrosProcInclusaoAlteracao(DML.Parametros parametros)
        {
            // The order of this array is the order the procedures receive their parameters;
            // inserting or reordering an entry shifts every value after it. The flag is sent as
            // "S" or "N" because that is how it is stored and read back.
            return new object[] {
                parametros.ParametrosGerais.Cnpj,
                parametros.ParametrosGerais.TelContato,
                parametros.ParametrosGerais.NomeContato,
                parametros.ParametrosGerais.EmailContato,
                parametros.ParametrosGerais.NomeInstituicao,
                parametros.ParametrosGerais.SalarioMinimo,
                parametros.ParametrosGerais.ImpedeConsolidacao3040 ? "S" : "N"
            };
        }

        /// <summary>
        /// Método responsável por preencher a DML Parametros com os dados provenientes do banco de dados.
        /// </summary>
        /// <param name="pDataRow">Linha com os dados</param>
        /// <returns>Parâmetros preenchidos</returns>
        private DML.Parametros PreencherParametros(DataRow pDataRow)
        {
            /* Iniciando dados da DML */
            DML.Parametros objParametros = new DML.Parametros();
            // Both child objects are created before any field is set, so callers always get
            // non-null sections when a row was found.
            objParametros.ParametrosGerais = new DML.ParametrosGerais();
            objParametros.ParametrosFechamentoContabil = new DML.ParametrosFechamentoContabil();

            objParametros.ParametrosGerais.Cnpj = pDataRow["PCCNPJ"].ToString();
            objParametros.ParametrosGerais.EmailContato = pDataRow["PCEMAILCONTATO"].ToString();
            objParametros.ParametrosGerais.TelContato = pDataRow["PCTELCONTATO"].ToString();
            objParametros.ParametrosGerais.NomeContato = pDataRow["PCNMCONTATO"].ToString();
            objParametros.ParametrosGerais.NomeInstituicao = pDataRow["PCNMINSTITUICAO"].ToString();
            // A null minimum wage comes back as 0, so callers cannot tell an empty value from a
            // stored zero.
            objParametros.ParametrosGerais.SalarioMinimo = pDataRow["PCSALARIOMINIMO"] == DBNull.Value ? 0 : Convert.ToDouble(pDataRow["PCSALARIOMINIMO"]);
            // Any value other than "S" or "s", including null or an empty column, reads as false.
            objParametros.ParametrosGerais.ImpedeConsolidacao3040 = string.Equals("S", pDataRow["PCIMPEDECSLD3040"].ToString(), StringComparison.OrdinalIgnoreCase);
            // Each empty closing date comes back as DateTime.MinValue instead of null; callers
            // must test for that value to spot a date never set.
            objParametros.ParametrosFechamentoContabil.DataPreFechamento = pDataRow["PCDTPREFCHCNT"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(pDataRow["PCDTPREFCHCNT"]);
            objParametros.ParametrosFechamentoContabil.DataFechamento = pDataRow["PCDTFCHCNT"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(pDataRow["PCDTFCHCNT"]);
            objParametros.ParametrosFechamentoContabil.DataTemporariaFechamento = pDataRow["PCDTFCHCNTTMP"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(pDataRow["PCDTFCHCNTTMP"]);
            objParametros.ParametrosFechamentoContabil.DataUltimaApuracao3044 = pDataRow["PCDTULT3044"] == DBNull.Value ? DateTime.MinValue : Convert.ToDateTime(pDataRow["PCDTULT3044"]);

            return objParametros;
        }

        /// <summary>
        /// Atualiza a última data de execução da 3044
        /// </summary>
        /// <param name="pDataReferencia">Data de referência da execução</param>
        public void AtualizarUltimaData3044(DateTime pDataReferencia)
        {
            object[] arCamposProcAtualizarParametros = new Object[] {
                pDataReferencia
            };
            
            // The return code is ignored here, so a failed update is not reported to the caller.
            AcessoTabelasJD.ExecutarRequisicao(PROC_CONTABIL_ATUALIZAR_ULT_DATA_3044, ref arCamposProcAtualizarParametros, 600);
        }
    }
}
