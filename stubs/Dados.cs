// Stand-in for the maker's data-access library IXTEREN.Dados (not available here): the members
// that IXTEREN.Contabil calls, over MySqlConnector against MariaDB. A connection name picks its
// connection string from the environment variable IXTEREN_CONEXAO_<NAME>, by default this
// machine's BPOCONTABIL database.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlConnector;

namespace IXTEREN.Dados
{
    public enum tpBaseConexao
    {
        SqlServer = 0,
        DB2 = 1
    }

    public interface IDispatcherBase
    {
        IDALDados DALDados { get; set; }
    }

    public interface IDALDados
    {
        int ExecuteCmd(string pProcName, ref object[] pValores);
        int ExecuteCmd(string pProcName, ref object[] pValores, int pTimeOut);
        DataSet GetDataSet(string pProcName, ref object[] pValores);
        DataSet GetDataSet(string pProcName, ref object[] pValores, int pTimeOut);
        void ExecuteCmdSemValidacao(string pProcName, string[] pParamName, ref object[] pValores, DbType[] pTipos, ParameterDirection[] pDirecao);
        void ExecuteCmdSemValidacao2(string pSQL);
        IDataReader ExecuteReader_REQUER_CLOSE_CONNECTION(string pProcName, string[] pParamName, ref object[] pValores, DbType[] pTipos, ParameterDirection[] pDirecao, int pTimeOut, out int pCodRetorno);
        void ExecuteBulkCopy(string pTableName, Dictionary<string, string> pColumnMappings, IDataReader pDataReader, int pBatchSize, int pCopyTimeout);
        void CloseConnection();
        void BeginTrans();
        void Commit();
        void Rollback();
    }

    public static class FactoryDados
    {
        public const string CONEXAO_PADRAO = "Server=localhost;Database=BPOCONTABIL;User ID=bpocontabil;Password=bpocontabil;AllowLoadLocalInfile=true;AllowUserVariables=true";

        public static IDALDados CreateDALDados(string pNomeUDL) => new DALDadosMySql(StringConexao(pNomeUDL));

        public static IDALDados CreateDALDados(string pNomeUDL, string pCodInstalacao) => CreateDALDados(pNomeUDL);

        public static IDALDados CreateDALDados(string pNomeSistema, string pTipoDeRecuperacaoUsuarioSenhaBase, string pCodigoBackOffice, tpBaseConexao pTpBase) => CreateDALDados(pNomeSistema);

        public static string StringConexao(string pNome)
        {
            return Environment.GetEnvironmentVariable("IXTEREN_CONEXAO_" + pNome) ?? CONEXAO_PADRAO;
        }
    }

    /// <summary>
    /// One connection, opened per command unless a transaction or an open reader holds it.
    /// </summary>
    internal class DALDadosMySql : IDALDados
    {
        private readonly string stringConexao;
        private MySqlConnection conexao;
        private MySqlTransaction transacao;
        private bool manterAberta;

        public DALDadosMySql(string pStringConexao)
        {
            stringConexao = pStringConexao;
        }

        private MySqlConnection Abrir()
        {
            if (conexao == null)
            {
                conexao = new MySqlConnection(stringConexao);
                conexao.Open();
            }
            return conexao;
        }

        private MySqlCommand CriarComando(string pTexto, int pTimeOut) => new MySqlCommand(pTexto, Abrir(), transacao) { CommandTimeout = pTimeOut };

        private MySqlCommand CriarChamada(string pProcName, object[] pValores, int pTimeOut)
        {
            var cmd = CriarComando($"CALL {pProcName}({string.Join(", ", pValores.Select(v => "?"))})", pTimeOut);
            foreach (var valor in pValores)
                cmd.Parameters.Add(new MySqlParameter { Value = valor is char c ? c.ToString() : valor ?? DBNull.Value });
            return cmd;
        }

        private void Liberar()
        {
            if (transacao == null && !manterAberta && conexao != null)
            {
                conexao.Dispose();
                conexao = null;
            }
        }

        public int ExecuteCmd(string pProcName, ref object[] pValores) => ExecuteCmd(pProcName, ref pValores, 600);

        public int ExecuteCmd(string pProcName, ref object[] pValores, int pTimeOut)
        {
            try
            {
                using (var cmd = CriarChamada(pProcName, pValores, pTimeOut))
                {
                    object status = cmd.ExecuteScalar();
                    return status == null || status == DBNull.Value ? 0 : Convert.ToInt32(status);
                }
            }
            finally { Liberar(); }
        }

        public DataSet GetDataSet(string pProcName, ref object[] pValores) => GetDataSet(pProcName, ref pValores, 600);

        public DataSet GetDataSet(string pProcName, ref object[] pValores, int pTimeOut)
        {
            try
            {
                using (var cmd = CriarChamada(pProcName, pValores, pTimeOut))
                {
                    var ds = new DataSet();
                    new MySqlDataAdapter(cmd).Fill(ds);
                    return ds;
                }
            }
            finally { Liberar(); }
        }

        private MySqlCommand CriarChamadaNomeada(string pProcName, string[] pParamName, object[] pValores, DbType[] pTipos, ParameterDirection[] pDirecao, int pTimeOut)
        {
            var cmd = CriarComando(pProcName, pTimeOut);
            cmd.CommandType = CommandType.StoredProcedure;
            for (int i = 0; i < pParamName.Length; i++)
                cmd.Parameters.Add(new MySqlParameter(pParamName[i].TrimStart('@'), pValores[i] ?? DBNull.Value) { DbType = pTipos[i], Direction = pDirecao[i] });
            return cmd;
        }

        public void ExecuteCmdSemValidacao(string pProcName, string[] pParamName, ref object[] pValores, DbType[] pTipos, ParameterDirection[] pDirecao)
        {
            try
            {
                using (var cmd = CriarChamadaNomeada(pProcName, pParamName, pValores, pTipos, pDirecao, 600))
                {
                    cmd.ExecuteNonQuery();
                    for (int i = 0; i < pParamName.Length; i++)
                        if (pDirecao[i] != ParameterDirection.Input) pValores[i] = cmd.Parameters[i].Value;
                }
            }
            finally { Liberar(); }
        }

        public void ExecuteCmdSemValidacao2(string pSQL)
        {
            try
            {
                using (var cmd = CriarComando(pSQL, 600)) cmd.ExecuteNonQuery();
            }
            finally { Liberar(); }
        }

        public IDataReader ExecuteReader_REQUER_CLOSE_CONNECTION(string pProcName, string[] pParamName, ref object[] pValores, DbType[] pTipos, ParameterDirection[] pDirecao, int pTimeOut, out int pCodRetorno)
        {
            manterAberta = true;
            pCodRetorno = 0;
            return CriarChamadaNomeada(pProcName, pParamName, pValores, pTipos, pDirecao, pTimeOut).ExecuteReader();
        }

        public void ExecuteBulkCopy(string pTableName, Dictionary<string, string> pColumnMappings, IDataReader pDataReader, int pBatchSize, int pCopyTimeout)
        {
            try
            {
                // A row already there (same key) is replaced, so copying a range again does not fail.
                var bulk = new MySqlBulkCopy(Abrir(), transacao) { DestinationTableName = pTableName, BulkCopyTimeout = pCopyTimeout, ConflictOption = MySqlBulkLoaderConflictOption.Replace };
                foreach (var mapa in pColumnMappings)
                    bulk.ColumnMappings.Add(new MySqlBulkCopyColumnMapping(pDataReader.GetOrdinal(mapa.Value), mapa.Key));
                bulk.WriteToServer(pDataReader);
            }
            finally { Liberar(); }
        }

        public void CloseConnection()
        {
            manterAberta = false;
            transacao = null;
            conexao?.Dispose();
            conexao = null;
        }

        public void BeginTrans()
        {
            transacao = Abrir().BeginTransaction();
        }

        public void Commit()
        {
            transacao.Commit();
            transacao = null;
            Liberar();
        }

        public void Rollback()
        {
            transacao?.Rollback();
            transacao = null;
            Liberar();
        }
    }
}
