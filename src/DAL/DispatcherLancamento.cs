/*
 * Writes entries queued for processing and reads balance variations for a reference date, both
 * through stored procedures.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace IXTEREN.Contabil.DAL
{
	internal class DispatcherLancamento : DispatcherBaseJD
	{
		private static readonly string PROC_LANCAMENTO_A_PROCESSAR_INCLUIR = "JD_SP_LANCAMENTO_A_PROCESSAR_INCLUIR_V1";

		public void IncluirLancamentoAProcessar( DML.LancamentoAProcessar pLancamento )
		{
			object[] parametros = new object[]
			{
				 pLancamento.IdHistorico
				,pLancamento.IdContaDebito
				,pLancamento.IdContaCredito
				,pLancamento.Valor
				,pLancamento.Data
				,pLancamento.NumeroOperacao
				,pLancamento.CodigoUsuario
				,pLancamento.Status
			};

			// Null values become DBNull.Value; among these fields, only the strings NumeroOperacao
			// and Status can be null.
			parametros = parametros.Select( p => p == null ? DBNull.Value : p ).ToArray();

			AcessoTabelasJD.ExecutarRequisicao( PROC_LANCAMENTO_A_PROCESSAR_INCLUIR, ref parametros, 600 );
		}

		private static readonly string PROC_CONTABIL_VARIACAO_SALDO_CONSULTAR = "JD_SP_CONTABIL_VARIACAO_SALDO_CONSULTAR_V1";

		/// <summary>
		/// An iterator: the procedure runs only when the result is enumerated, and runs again on
		/// each new enumeration. Each tuple holds the modality code, operation number, variation
		/// and reference date.
		/// </summary>
		public IEnumerable<Tuple<int, string, decimal, DateTime>> ConsultarVariacoesDeSaldo( DateTime pDtRef )
		{
			var parametros = new object[] { pDtRef };
			DataSet ds = AcessoTabelasJD.ObterRegistros( PROC_CONTABIL_VARIACAO_SALDO_CONSULTAR, ref parametros );

			if( ds != null && ds.Tables.Count != 0 )
			{
				if( ds.Tables[ 0 ].Rows.Count == 0 ) yield break;

				foreach( DataRow dr in ds.Tables[ 0 ].Rows )
				{
					yield return Tuple.Create( Convert.ToInt32( dr["OPCODMDOP"] )
											 , Convert.ToString( dr["OSNROPER"] )
											 , Convert.ToDecimal( dr["OSVARIACAO"] )
											 , Convert.ToDateTime( dr["OSDTREF"] ));
				}
			}
		}
	}
}
