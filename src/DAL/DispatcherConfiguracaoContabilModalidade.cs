/*
 * Data access for per-modality accounting configuration, built on stored procedures called through
 * AcessoTabelasJD. Queries return DataSets whose rows private Preencher helpers map into DML
 * objects by column name. Commands run through ExecutarRequisicao with 600 as the last argument.
 * The history and launch-account readers pad their results with null entries for unconfigured
 * types, so callers see every type. ConsultarContasLancamentoModalidade combines three queries:
 * the modality's configuration, the chart of accounts, and the launch-account types, whose IDs are
 * checked against the TipoContaLancamento enum.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IXTEREN.Util;

namespace IXTEREN.Contabil.DAL
{
	internal class DispatcherConfiguracaoContabilModalidade : DispatcherBaseJD
	{
		/// <summary>
		/// Used only to log the ID sets when the launch-account type table and the enum disagree.
		/// </summary>
		private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Parameters go to these procedures as positional object arrays, so each array's order
		/// must match the procedure's parameter order.
		/// </summary>
		private static readonly string PROC_CONFIG_CONTABIL_MODALIDADE_CONSULTAR = "JD_SP_CONFIG_CONTABIL_MODALIDADE_CONSULTAR_V1";

		private static readonly string PROC_TIPOS_CONTA_LANCAMENTO_CONSULTAR = "JD_SP_TIPOS_CONTA_LANCAMENTO_CONSULTAR_V1";

		private static readonly string PROC_MODALIDADE_PARAMETRO_CONTABIL_CONSULTAR = "JD_SP_MODALIDADE_PARAMETRO_CONTABIL_CONSULTAR_V1";
		private static readonly string PROC_MODALIDADE_PARAMETRO_CONTABIL_ATUALIZAR = "JD_SP_MODALIDADE_PARAMETRO_CONTABIL_ATUALIZAR_V1";

		private static readonly string PROC_MODALIDADE_EVENTO_HISTORICO_CONSULTAR = "JD_SP_MODALIDADE_EVENTO_HISTORICO_CONSULTAR_V1";
		private static readonly string PROC_MODALIDADE_EVENTO_HISTORICO_INCLUIR = "JD_SP_MODALIDADE_EVENTO_HISTORICO_INCLUIR_V1";
		private static readonly string PROC_MODALIDADE_EVENTO_HISTORICO_LIMPAR = "JD_SP_MODALIDADE_EVENTO_HISTORICO_LIMPAR_V1";

		private static readonly string PROC_MODALIDADE_CONTA_LANCAMENTO_CONSULTAR = "JD_SP_MODALIDADE_CONTA_LANCAMENTO_CONSULTAR_V1";

		private static readonly string PROC_PLANO_CONTAS_CONSULTAR = "JD_SP_PLANO_CONTAS_CONSULTAR_V1";

		/// <summary>
		/// Loads configuration for all modalities at once: table 0 holds event-to-history rows and
		/// table 1 holds launch-account rows; any further tables are ignored.
		/// </summary>
		public DML.ConfiguracaoContabilPorModalidade ObterDataSetConfiguracoes()
		{
			var parametros = new object[] { };
			DataSet ds = AcessoTabelasJD.ObterRegistros( PROC_CONFIG_CONTABIL_MODALIDADE_CONSULTAR, ref parametros );

			if( ds == null || ds.Tables.Count < 2 )
				throw new Exception( "As configurações contábeis das modalidades não são válidas" );

			// Each table goes to the helper that knows its columns; swapping them would make the
			// DataRow indexer throw on a missing column name.
			return new DML.ConfiguracaoContabilPorModalidade( PreencherHistoricos( ds.Tables[ 0 ] ), PreencherContasLancamento( ds.Tables[ 1 ] ) );
		}

		/// <summary>
		/// Example: the enum yields {1, 2}. A table with IDs 1 and 2 passes, while tables with {1}
		/// or {1, 2, 3} throw. Rows with a repeated ID collapse in the set, still pass, and each is
		/// added to the list.
		/// </summary>
		public List<DML.TipoContaLancamentoDetalhes> ConsultarTiposContasLancamento()
		{
			var parametros = new object[] { };
			DataSet ds = AcessoTabelasJD.ObterRegistros( PROC_TIPOS_CONTA_LANCAMENTO_CONSULTAR, ref parametros );

			if( ds == null || ds.Tables.Count < 1 )
				throw new Exception( "Os tipos de contas de lançamento não foram encontrados" );

			// Every enum value except NaoDefinido must exist in the table and vice versa; a
			// missing or extra ID fails the whole query.
			var tiposValidos = new HashSet<int>( (from int id in Enum.GetValues( typeof( DML.TipoContaLancamento ) )
												  where id != (int) DML.TipoContaLancamento.NaoDefinido
												  select id).ToList() );
			var tiposTabela = new HashSet<int>();
			foreach( DataRow dr in ds.Tables[ 0 ].Rows ) tiposTabela.Add( Convert.ToInt32( dr["TCIDCTLANC"] ) );

			if( !tiposValidos.SetEquals( tiposTabela ) )
			{
				// Both ID sets are logged so the mismatch can be diagnosed, while the user only
				// sees a generic message.
				_logger.Error( "Não há correspondência entre os IDs presentes na tabela TIPOS_CONTA_LANCAMENTO e os presentes no enum. Os IDs na tabela são: {idsTabela}; os IDs no enum são: {idsEnum}", string.Join( ", ", tiposTabela ), string.Join( ", ", tiposValidos ) );
				throw new Exception( "Foi encontrado um erro de configuração: não há correspondência entre os IDs de tipos de contas de lançamento. Por favor, entre em contato com o suporte." );
			}

			var detalhes = new List<DML.TipoContaLancamentoDetalhes>();

			// The list keeps table order; sorting happens only where a comparer is supplied.
			foreach( DataRow dr in ds.Tables[ 0 ].Rows )
			{
				detalhes.Add( new DML.TipoContaLancamentoDetalhes()
				{
					ID = Convert.ToInt32( dr["TCIDCTLANC"] )
					, Nome = Convert.ToString( dr["TCNOME"] )
					, NomeGrupo = Convert.ToString( dr["TCNOMEGRUPO"] )
					, MetodologiaPrejuizo = Convert.ToString( dr["TCMETODPREJ"] )
				} );
			}

			return detalhes;
		}

		/// <summary>
		/// Returns null only when no table comes back. An empty table still yields an object, with
		/// MetodologiaPrejuizo set to "C", and when several rows exist only the first is read.
		/// </summary>
		public DML.ModalidadeParametroContabil ConsultarModalidadeParametroContabil( int pCodigoModalidade )
		{
			var parametros = new object[] { pCodigoModalidade };
			DataSet ds = AcessoTabelasJD.ObterRegistros( PROC_MODALIDADE_PARAMETRO_CONTABIL_CONSULTAR, ref parametros );

			if( ds == null || ds.Tables.Count == 0 ) 
				return null;

			DML.ModalidadeParametroContabil modalidadeParametroContabil = new DML.ModalidadeParametroContabil()
			{
				CodigoModalidade = pCodigoModalidade,
                MetodologiaPrejuizo = ds.Tables[0].Rows.Count == 0 ? "C"
                    : Convert.ToString(ds.Tables[0].Rows[0]["MCMETODPREJ"])
			};

			return modalidadeParametroContabil;
		}

		/// <summary>
		/// Each row becomes (modality code, launch type, account ID). Tuple equality is structural,
		/// so identical rows collapse. The enum cast does not validate, so unknown type numbers are
		/// kept as they are.
		/// </summary>
		private HashSet<Tuple<int, DML.TipoContaLancamento, int>> PreencherContasLancamento( DataTable dt )
		{
			var mts = new HashSet<Tuple<int, DML.TipoContaLancamento, int>>();

			foreach( DataRow dr in dt.Rows )
			{
				mts.Add( Tuple.Create( Convert.ToInt32( dr["MLCODMOD"] )
									  , (DML.TipoContaLancamento) Convert.ToInt32( dr["MLIDTPCTLANC"] )
									  , Convert.ToInt32( dr["MLIDCONTA"] )
									  ) );
			}

			return mts;
		}

		/// <summary>
		/// Same shape as the launch-account helper: (modality code, event type, history ID), with
		/// duplicates collapsing and no check on the event number.
		/// </summary>
		private HashSet<Tuple<int, DML.TipoEventoContabil, int>> PreencherHistoricos( DataTable dt )
		{
			var meh = new HashSet<Tuple<int, DML.TipoEventoContabil, int>>();

			foreach( DataRow dr in dt.Rows )
			{
				meh.Add( Tuple.Create( Convert.ToInt32( dr["MECODMOD"] )
									  , (DML.TipoEventoContabil) Convert.ToInt32( dr["METPEVENTO"] )
									  , Convert.ToInt32( dr["MEIDHIST"] )
									  ) );
			}

			return meh;
		}



		/// <summary>
		/// Sends the modality code, then the methodology, with no validation of the methodology
		/// text here.
		/// </summary>
		public void AtualizarModalidadeParametroContabil( DML.ModalidadeParametroContabil pModalidadeParametroContabil )
		{
			object[] parametros = new object[]
			{
				 pModalidadeParametroContabil.CodigoModalidade
				,pModalidadeParametroContabil.MetodologiaPrejuizo
			};

			AcessoTabelasJD.ExecutarRequisicao( PROC_MODALIDADE_PARAMETRO_CONTABIL_ATUALIZAR, ref parametros, 600 );
		}

		/// <summary>
		/// Returns every event type except NaoDefinido, sorted by enum value; events without
		/// configuration map to null.
		/// </summary>
		public IDictionary<DML.TipoEventoContabil, DML.HistoricoContabil> ConsultarHistoricosPorEventoModalidade( int pCodigoModalidade )
		{
			// The SortedDictionary orders entries by the enum's underlying value.
			var result = new SortedDictionary<DML.TipoEventoContabil, DML.HistoricoContabil>();

			object[] parametros = new object[] { pCodigoModalidade };
			DataSet ds = AcessoTabelasJD.ObterRegistros( PROC_MODALIDADE_EVENTO_HISTORICO_CONSULTAR, ref parametros );

			// With no table, the empty dictionary is returned without the null padding added
			// below.
			if( ds == null || ds.Tables.Count == 0 ) return result;

			foreach( DataRow dr in ds.Tables[ 0 ].Rows )
			{
				// The history ID comes from the configuration row's MEIDHIST column, while code
				// and title come from the joined history columns.
				DML.HistoricoContabil hist = PreencherHistoricoContabil( dr );
				// Add throws if the procedure returns two rows for the same event type.
				result.Add( (DML.TipoEventoContabil) Convert.ToInt32( dr["METPEVENTO"] ), hist );
			}

			//Adicionar os tipos de eventos não-configurados com "null" para que possam ser informados depois
			foreach( DML.TipoEventoContabil valor in Enum.GetValues( typeof( DML.TipoEventoContabil ) ) )
			{
				if( valor == DML.TipoEventoContabil.NaoDefinido ) continue;
				if( result.ContainsKey( valor ) ) continue;

				result.Add( valor, null );
			}

			return result;
		}

		private DML.HistoricoContabil PreencherHistoricoContabil( DataRow dr )
		{
			return new DML.HistoricoContabil()
			{
				ID = Convert.ToInt32( dr["MEIDHIST"] )
				, Codigo = Convert.ToString( dr["HCCODHIST"] )
				, Titulo = Convert.ToString( dr["HCTITULO"] )
			};
		}

		/// <summary>
		/// Replaces the whole configuration: one clear, then one insert per dictionary entry. For
		/// example, {1: 10, 3: 12} clears and then inserts two rows, while an empty dictionary only
		/// clears. The business layer wraps this in a transaction.
		/// </summary>
		public void AtualizarHistoricosPorEventoModalidade( int pCodigoModalidade, IDictionary<int, int> pTipoEventoParaIdHistorico )
		{
			// Remove as configurações de eventos da modalidade
			var parametros = new object[] { pCodigoModalidade };
			AcessoTabelasJD.ExecutarRequisicao( PROC_MODALIDADE_EVENTO_HISTORICO_LIMPAR, ref parametros, 600 );

			// Percorre os eventos que devem ser configurados e guarda as configurações no BD
			foreach( var tipoEventoIdHistorico in pTipoEventoParaIdHistorico )
			{
				// A fresh array is built for each entry because parametros is passed by ref and
				// the call may replace it.
				parametros = new object[] {
					pCodigoModalidade
					, tipoEventoIdHistorico.Key
					, tipoEventoIdHistorico.Value
				};

				AcessoTabelasJD.ExecutarRequisicao( PROC_MODALIDADE_EVENTO_HISTORICO_INCLUIR, ref parametros, 600 );
			}
		}

		/// <returns>Uma coleção com todas as contas contábeis do plano de contas</returns>
		public List<DML.ContaContabil> ConsultarPlanoDeContas()
		{
			var parametros = new object[] { };
			DataSet ds = AcessoTabelasJD.ObterRegistros( PROC_PLANO_CONTAS_CONSULTAR, ref parametros );
			var lstPlanoContas = new List<DML.ContaContabil>();

			// No table gives an empty list rather than an error.
			if( ds == null || ds.Tables.Count == 0 ) return lstPlanoContas;

			foreach( DataRow dr in ds.Tables[ 0 ].Rows ) lstPlanoContas.Add( PreencherContaContabil( dr ) );

			return lstPlanoContas;
		}

		/// <summary>
		/// An unknown nature or Cosif flag in any row throws, which fails the whole list and every
		/// caller that loads the chart.
		/// </summary>
		private DML.ContaContabil PreencherContaContabil( DataRow dr )
		{
			return new DML.ContaContabil()
			{
				ID = Convert.ToInt32( dr["PCIDCONTA"] )
				, Codigo = Convert.ToString( dr["PCCODCONTA"] )
				, Nome = Convert.ToString( dr["PCNOMECONTA"] )
				, NaturezaConta = NaturezaContaStrToEnum( Convert.ToString( dr["PCCREDDEV"] ) )
				, Atributos = Convert.ToString( dr["PCATRIBUTOS"] )
				, CodEstBan = Convert.ToString( dr["PCESTBAN"] )
				, IsCosif = CosifStrToBool( Convert.ToString( dr["PCCOSIFSN"] ) )
			};
		}

		/// <summary>
		/// Matching ignores case, so "c" gives Credora and "D" gives Devedora; any other text
		/// throws with the value in the message.
		/// </summary>
		private DML.NaturezaConta NaturezaContaStrToEnum( string pNaturezaContaStr )
		{
			if( "C".Equals( pNaturezaContaStr, StringComparison.InvariantCultureIgnoreCase ) )
				return DML.NaturezaConta.Credora;
			else if( "D".Equals( pNaturezaContaStr, StringComparison.InvariantCultureIgnoreCase ) )
				return DML.NaturezaConta.Devedora;
			else
				throw new Exception( "A natureza de conta informada (\"" + pNaturezaContaStr + "\") é desconhecida" );
		}

		/// <summary>
		/// Accepts only "S" or "N" in any case; anything else throws.
		/// </summary>
		private bool CosifStrToBool( string pCosifStr )
		{
			if( "S".Equals( pCosifStr, StringComparison.InvariantCultureIgnoreCase ) )
				return true;
			else if( "N".Equals( pCosifStr, StringComparison.InvariantCultureIgnoreCase ) )
				return false;
			else
				throw new Exception( "O valor informado para o parâmetro de pertencimento ou não à norma Cosif (\"" + pCosifStr + "\") não é válido" );
		}

		/// <summary>
		/// Unlike the history reader, a missing table throws here. Each configured row must point
		/// to an existing account and launch-account type, or the whole call fails.
		/// </summary>
		public IDictionary<DML.TipoContaLancamentoDetalhes, DML.ContaContabil> ConsultarContasLancamentoModalidade( int pCodigoModalidade )
		{
			//Recupera a configuração de conta de lançamento
			var parametros = new object[] { pCodigoModalidade };
			DataSet ds = AcessoTabelasJD.ObterRegistros( PROC_MODALIDADE_CONTA_LANCAMENTO_CONSULTAR, ref parametros );

			if( ds == null || ds.Tables.Count == 0 ) throw new Exception( "A consulta à configuração de contas de lançamento não retornou uma tabela" );

			//Recupera os dados do plano de contas
			var planoContas = ConsultarPlanoDeContas();
			// Throws first if the type table and the enum IDs disagree, so no configuration row is
			// read in that case.
			var tiposContaLancamento = ConsultarTiposContasLancamento();
			// The comparer orders keys by group name, then type name, ignoring case, so two types
			// with equal names would count as one key.
			var result = new SortedDictionary<DML.TipoContaLancamentoDetalhes, DML.ContaContabil>( new DML.TipoContaLancamentoDetalhesComparer() );

			foreach( DataRow dr in ds.Tables[ 0 ].Rows )
			{
				var idConta = Convert.ToInt32( dr["MLIDCONTA"] );
				var idTipoContaLancamento = Convert.ToInt32( dr["MLIDTPCTLANC"] );

				// Find scans the list and returns the first account with that ID.
				var conta = planoContas.Find( c => c.ID == idConta );
				var tipoContaLancamento = tiposContaLancamento.Find( t => t.ID == idTipoContaLancamento );

				if( conta == null || tipoContaLancamento == null )
				{
					throw new Exception( "Uma configuração faz referência a uma conta ou tipo de conta inexistente" );
				}

				// A second configuration row for the same type makes Add throw.
				result.Add( tipoContaLancamento, conta );
			}

			// Adicionar os não configurados como nulo para exibição
			foreach( var tipoContaLancamento in tiposContaLancamento )
			{
				// Example: with types 1 and 2 and only type 1 configured, type 2 is added with a
				// null account. Keys are ordered by name, not by ID.
				if( !result.ContainsKey( tipoContaLancamento ) ) result.Add( tipoContaLancamento, null );
			}

			return result;
		}
	}
}
