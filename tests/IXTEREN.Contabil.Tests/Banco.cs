/*
 * Base class for the database tests. Its constructor empties every table in Tabelas with foreign
 * key checks off, resets the regulatory file rows and reloads the two account types. Because xUnit
 * builds a new instance for each test, every test starts from that same state. The assembly
 * attribute below turns off parallel runs, since all test classes share one database and wipe it
 * when they are constructed. The helpers insert rows by column position with ? parameters, and
 * each helper call opens its own connection from FactoryDados.StringConexao("BPOCONTABIL").
 */
using IXTEREN.Contabil.BLL;
using IXTEREN.Contabil.DML;
using IXTEREN.Dados;
using MySqlConnector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IXTEREN.Contabil.Tests
{
    /// <summary>
    /// Direct access to the test database: clears it before each test and inserts the rows a test needs.
    /// </summary>
    public abstract class Banco
    {
        /// <summary>
        /// These tables are emptied before each test, so a table missing from this list keeps rows
        /// from earlier tests. ARQUIVO_REGULATORIO and TIPOS_CONTA_LANCAMENTO are not in the list;
        /// the constructor resets them with UPDATE, DELETE and INSERT instead.
        /// </summary>
        private static readonly string[] Tabelas =
        {
            "PARAMETROS_CONTABIL", "PLANO_CONTAS", "HISTORICO_CONTABIL", "MODALIDADE_EVENTO_HISTORICO", "MODALIDADE_CONTA_LANCAMENTO",
            "MODALIDADE_PARAMETRO_CONTABIL", "LANCAMENTO_A_PROCESSAR", "LANCAMENTO_CONTABIL", "EXTRATO_CONTABIL", "INT_AUTBANK",
            "INT_3040_CLIENTE", "INT_3040_OPERACAO", "INT_3050_DIARIO", "INT_3050_MENSAL", "INT_3044_EVENTO", "INT_CADASTRO_POSITIVO",
            "MODALIDADE", "CLIENTE", "CLIENTE_ENDERECO", "CLIENTE_TELEFONE", "OPERACAO", "PARCELA", "OPERACAO_SALDO", "FERIADO",
            "EVENTO_3044", "CLIENTE_3040", "OPERACAO_3040", "CREDITO_3050_DIARIO", "CREDITO_3050_MENSAL"
        };

        protected Banco()
        {
            // Foreign key checks are off while the tables are truncated, so the truncate order
            // does not matter, and they are turned back on before the remaining statements.
            // ARQUIVO_REGULATORIO keeps its rows but loses every directory and sequence number, so
            // a test must set any directory or sequence it relies on.
            Executar("SET FOREIGN_KEY_CHECKS = 0; " + string.Concat(Tabelas.Select(t => $"TRUNCATE TABLE {t}; ")) +
                     "SET FOREIGN_KEY_CHECKS = 1; UPDATE ARQUIVO_REGULATORIO SET ARDIRGER = '', ARNROULTSEQ = 0, ARNROULTPROCESS = 0; " +
                     "DELETE FROM TIPOS_CONTA_LANCAMENTO; INSERT INTO TIPOS_CONTA_LANCAMENTO VALUES (1, 'Disponibilidades', 'Ativo', 'C'), (2, 'Saldo da operação', 'Ativo', 'C')");
        }

        /// <summary>
        /// Only the general parameters are filled in. GravarParametros passes only
        /// pImpedeConsolidacao, so the CNPJ there is always this default.
        /// </summary>
        protected static Parametros NovosParametros(string pCnpj = "12.345.678/0001-90", bool pImpedeConsolidacao = false) => new Parametros
        {
            ParametrosGerais = new ParametrosGerais
            {
                Cnpj = pCnpj, NomeContato = "Ana", TelContato = "1130000000", EmailContato = "ana@ixteren.test",
                NomeInstituicao = "Financeira Teste", SalarioMinimo = 1412, ImpedeConsolidacao3040 = pImpedeConsolidacao
            }
        };

        /// <summary>
        /// Saves the parameters with the given closing date (none when null).
        /// </summary>
        protected static void GravarParametros(DateTime? pDataFechamento = null, bool pImpedeConsolidacao = false)
        {
            new BoParametros().AtualizarParametros(NovosParametros(pImpedeConsolidacao: pImpedeConsolidacao));
            // The closing date is written with SQL after the parameters are saved. A null
            // pDataFechamento reaches the database as NULL through the DBNull conversion in
            // Consultar.
            Executar("UPDATE PARAMETROS_CONTABIL SET PCDTFCHCNT = ?", pDataFechamento);
        }

        /// <summary>
        /// The values go in by column position, so this helper and the other INSERT helpers must
        /// follow the table layout. The description is built from the code: code 1.1.3 gives Conta
        /// 1.1.3.
        /// </summary>
        protected static void IncluirConta(int pId, string pCodigo, string pNatureza = "D", string pCosif = "S")
            => Executar("INSERT INTO PLANO_CONTAS VALUES (?, ?, ?, ?, 'A', '1', ?)", pId, pCodigo, "Conta " + pCodigo, pNatureza, pCosif);

        protected static void IncluirHistorico(int pId) => Executar("INSERT INTO HISTORICO_CONTABIL VALUES (?, ?, ?)", pId, "H" + pId, "Histórico " + pId);

        /// <summary>
        /// A product whose operations book against its own funds and balance accounts and histories:
        /// accounts 10m+1 (funds), 10m+2 (balance); histories 10m+1 (entry), 10m+2 (instalment).
        /// </summary>
        protected static void ConfigurarModalidade(int pModalidade)
        {
            // Worked example for pModalidade 3: accounts 31 (1.1.3) and 32 (1.6.3), and histories
            // 31 and 32. Event 1 is linked to history 31 and account 31, and event 2 to history 32
            // and account 32.
            int b = pModalidade * 10;
            IncluirConta(b + 1, $"1.1.{pModalidade}");
            IncluirConta(b + 2, $"1.6.{pModalidade}");
            IncluirHistorico(b + 1);
            IncluirHistorico(b + 2);
            // The product gets the codes 'O' and '0108', which the back-office enums name
            // OutrosCredito and CDC.
            Executar("INSERT INTO MODALIDADE VALUES (?, ?, 'O', '0108')", pModalidade, "Produto " + pModalidade);
            Executar("INSERT INTO MODALIDADE_EVENTO_HISTORICO VALUES (?, 1, ?), (?, 2, ?)", pModalidade, b + 1, pModalidade, b + 2);
            Executar("INSERT INTO MODALIDADE_CONTA_LANCAMENTO VALUES (?, 1, ?), (?, 2, ?)", pModalidade, b + 1, pModalidade, b + 2);
        }

        /// <summary>
        /// Every client is a natural person ('F'), and a null pEmail is stored as NULL.
        /// </summary>
        protected static void IncluirCliente(int pCodigo, string pCpf, decimal pRenda = 5000, string pEmail = null)
            => Executar("INSERT INTO CLIENTE VALUES (?, ?, ?, 'F', ?, ?)", pCodigo, pCpf, "Cliente " + pCodigo, pEmail, pRenda);

        /// <summary>
        /// An open operation of 12 instalments, the first a month after the contract, the last a year after.
        /// </summary>
        protected static void IncluirOperacao(string pNumero, int pCliente, int pModalidade, DateTime pDataBase, decimal pValor, string pCartao = null)
            => Executar("INSERT INTO OPERACAO (OPNROPER, OPCODCLI, OPCODMDOP, OPIPOC, OPDTBASE, OPVLRFIN, OPQTDPARC, OPDT1VCTO, OPDTULTVCTO, PRNRCARTAO) VALUES (?, ?, ?, ?, ?, ?, 12, ?, ?, ?)",
                        pNumero, pCliente, pModalidade, "IPOC-" + pNumero, pDataBase, pValor, pDataBase.AddMonths(1), pDataBase.AddYears(1), pCartao);

        /// <summary>
        /// pData and pValor each fill two columns. ObterBaixasParcelas picks the row up when
        /// PADTPGTO equals the day it is asked for.
        /// </summary>
        protected static void PagarParcela(string pOperacao, int pParcela, DateTime pData, decimal pValor)
            => Executar("INSERT INTO PARCELA VALUES (?, ?, ?, ?, ?, ?)", pOperacao, pParcela, pData, pValor, pData, pValor);

        /// <summary>
        /// Runs SQL whose values are passed by position as ? parameters.
        /// </summary>
        protected static void Executar(string pSql, params object[] pValores) => Consultar(pSql, pValores);

        /// <summary>
        /// A query that returns no rows yields null, which Convert.ToInt64 turns into 0.
        /// </summary>
        protected static long Contar(string pSql, params object[] pValores) => Convert.ToInt64(Consultar(pSql, pValores));

        /// <summary>
        /// Returns the first column of the first row, or null when the statement returns no rows,
        /// as an INSERT does; Executar discards this value. Null arguments are sent as
        /// DBNull.Value.
        /// </summary>
        protected static object Consultar(string pSql, params object[] pValores)
        {
            using var conexao = new MySqlConnection(FactoryDados.StringConexao("BPOCONTABIL"));
            conexao.Open();
            using var cmd = new MySqlCommand(pSql, conexao);
            foreach (var valor in pValores) cmd.Parameters.Add(new MySqlParameter { Value = valor ?? DBNull.Value });
            return cmd.ExecuteScalar();
        }
    }
}
