using IXTEREN.Dados;
using IXTEREN.Util;
using System;
using System.Collections.Generic;
using System.Data;

namespace IXTEREN.Contabil.DAL
{
    /// <summary>
    /// Summary description for AcessoTabelas.
    /// </summary>
    internal class BaseTabelas
    {
        /// <summary>
        /// Every constructor ends with this set: a non-null argument is used as given, otherwise a
        /// new one comes from the factory.
        /// </summary>
        internal IDALDados dados;


        /// <summary>
        /// Construtor (RESERVADO)
        /// </summary>
        public BaseTabelas()
            : this(Ambiente.SISTEMA_BPO)
        {
        }


        /// <summary>
        /// Construtor (RESERVADO)
        /// </summary>
        public BaseTabelas(String pNomeUDL)
        {
            dados = FactoryDados.CreateDALDados(pNomeUDL);
        }


        /// <summary>
        /// Construtor (RESERVADO)
        /// </summary>
        public BaseTabelas(IDALDados pDados)
        {

            // A connection passed in is reused so that work shares the caller's transaction.
            if (pDados != null)
            {

                dados = pDados;


            }
            else
            {
                // Falls back to the default connection name, not to a caller-given one.
                dados = FactoryDados.CreateDALDados(Ambiente.SISTEMA_BPO);
            }

        }


        /// <summary>
        /// Construtor (RESERVADO)
        /// </summary>
        public BaseTabelas(IDALDados pDados, String pNomeUDL)
        {

            if (pDados != null)
            {

                dados = pDados;


            }
            else
            {
                dados = FactoryDados.CreateDALDados(pNomeUDL);
            }


        }


        /// <summary>
        /// Construtor (RESERVADO)
        /// </summary>
        public BaseTabelas(IDALDados pDados, String pNomeUDL, String pCodInstalacao)
        {

            // With no connection given, both the name and the installation code pick the new
            // connection.
            if (pDados != null)
            {

                dados = pDados;


            }
            else
            {

                dados = FactoryDados.CreateDALDados(pNomeUDL, pCodInstalacao);
            }

        }


        /// <summary>
        /// Construtor (RESERVADO)
        /// </summary>
        public BaseTabelas(IDALDados pDados, string pNomeSistema, string pTipoDeRecuperacaoUsuarioSenhaBase, string pCodigoBackOffice, tpBaseConexao pTpBase)
        {
            // Same rule: a passed connection wins, otherwise the four values build a new one.
            if (pDados != null)
            {
                dados = pDados;
            }
            else
            {
                dados = FactoryDados.CreateDALDados(pNomeSistema, pTipoDeRecuperacaoUsuarioSenhaBase, pCodigoBackOffice, pTpBase);
            }
        }


        /// <summary>
        /// Método responsável em gravar um registro na base de dados.
        /// </summary>
        /// <returns>True - se foi possível gravar o registro na base de dados/False - se o registro não foi gravado</returns>
        public bool GravarRegistro(String pRequisicao, ref object[] pChave)
        {


            if (dados.ExecuteCmd(pRequisicao, ref pChave) == 0)
            {

                return true;


            }

            return false;


        }


        /// <summary>
        /// Método responsável em recupear um registro da base dos dados.
        /// </summary>
        /// <returns>Retorna um objeto DataSet</returns>
        public DataSet ObterRegistros(String pRequisicao, ref object[] pChave)
        {

            return (dados.GetDataSet(pRequisicao, ref pChave));


        }

        /// <summary>
        /// Método responsável em recuperar registros da base dos dados informando o TimeOut.
        /// </summary>
        /// <returns>Retorna um objeto DataSet</returns>
        public DataSet ObterRegistros(String pRequisicao, ref object[] pChave, int pTimeOut)
        {
            return (dados.GetDataSet(pRequisicao, ref pChave, pTimeOut));
        }


        /// <summary>
        /// Método responsável em executar uma stored procedure com retorno na base dos dados.
        /// </summary>
        /// <returns>Retorna código de exceção da transação (0) se sucesso.</returns>
        public int ExecutarRequisicao(String pRequisicao, ref object[] pChave, int pTimeOut = 600)
        {
            return (dados.ExecuteCmd(pRequisicao, ref pChave, pTimeOut));
        }


        /// <summary>
        /// Método para execução de uma requisição sem validação de retorno.
        /// </summary>
        /// <param name="pRequisicao">Nome da requisição</param>
        /// <param name="pParamName">nomes dos parâmetros da requisição</param>
        /// <param name="pValor">valores dos parâmetros da requisição</param>
        /// <param name="pTipos">tipos dos parâmetros da requisição</param>
        /// <param name="pDirection">desenção dos paramêtros</param>
        public void ExecutarRequisicao(String pRequisicao, String[] pParamName, ref object[] pValor, DbType[] pTipos, ParameterDirection[] pDirection)
        {

            dados.ExecuteCmdSemValidacao(pRequisicao, pParamName, ref pValor, pTipos, pDirection);


        }
        /// <summary>
        /// Método para execução de um select não muda valor das Tabelas
        /// </summary>
        /// <param name="pSQL">SelectSQL Id</param>
        public void ExecutarQuery(String pSQL)
        {

            dados.ExecuteCmdSemValidacao2(pSQL);
        }



        /// <summary>
        /// Método responsável em verificar se um registro existe na base de dados.
        /// </summary>
        /// <returns>True - se o registro existe na base de dados/False - se o registro não existe</returns>
        public bool VerificarExistenciaDeRegistro(String pRequisicao, ref object[] pChave)
        {

            if (dados.ExecuteCmd(pRequisicao, ref pChave) == 0)
            {

                return true;


            }

            return false;


        }


        /// <summary>
        /// Método para executar uma procedure e retornar um DataReader
        /// </summary>
        /// <param name="pProcName">Nome da Procédure</param>
        /// <param name="pParamName">Nomes dos parametros da Procédure</param>
        /// <param name="pValor">Valores dos parametros da Procédure</param>
        /// <param name="pTipo">Tipo dos parametros da Procédure</param>
        /// <param name="pDirecao">Direção dos parametros da Procédure</param>
        /// <param name="codRetorno">Código de retorno da tentativa de execução da Procédure</param>
        /// <returns>Retorna o DataReader com o resultado da execução da Procédure.</returns>
        public IDataReader ExecuteReader(string pProcName, string[] pParamName, ref object[] pValor, DbType[] pTipo, ParameterDirection[] pDirecao, int timeOut, out int codRetorno)
        {

            return dados.ExecuteReader_REQUER_CLOSE_CONNECTION(pProcName, pParamName, ref pValor, pTipo, pDirecao, timeOut, out codRetorno);

        }

        /// <summary>
        /// Método para executar bulk copy
        /// </summary>
        /// <param name="pTableName">Tabela onde os valores serão inseridor</param>
        /// <param name="pColumnMappings">Dicionário onde a key é o nome da coluna que será inserida no BD, e o Value é o nome da coluna correspondente no DataReader</param>
        /// <param name="pDataReader">DataReader com os valores que serão inseridos</param>
        /// <param name="pBatchSize">Tamanho do batch que será sccessivamente inserido</param>
        /// <param name="pCopyTimeout">Timeout SqlBulkCopy.BulkCopyTimeout</param>
        public void ExecuteBulkCopy(string pTableName, Dictionary<string, string> pColumnMappings, IDataReader pDataReader, int pBatchSize, int pCopyTimeout)
        {

            dados.ExecuteBulkCopy(pTableName, pColumnMappings, pDataReader, pBatchSize, pCopyTimeout);
            
        }

        public void CloseConnection()
        {

            dados.CloseConnection();
        }

    }
}
