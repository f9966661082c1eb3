/*
 * Reads every accounting history through one procedure, mapping ID, code and title; if no table
 * comes back, the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace IXTEREN.Contabil.DAL
{
	internal class DispatcherHistoricoContabil : DispatcherBaseJD
	{
		private static readonly string PROC_HISTORICO_CONTABIL_CONSULTAR = "JD_SP_HISTORICO_CONTABIL_CONSULTAR_V1";

		public List<DML.HistoricoContabil> ConsultarHistoricosContabeis()
		{
			var result = new List<DML.HistoricoContabil>();

			var parametros = new object[] { };
			DataSet ds = AcessoTabelasJD.ObterRegistros( PROC_HISTORICO_CONTABIL_CONSULTAR, ref parametros );
			if( ds == null || ds.Tables.Count == 0 ) return result; //Não foi recuperada a lista de históricos contábeis

			foreach( DataRow dr in ds.Tables[ 0 ].Rows ) result.Add( PreencherHistoricoContabil( dr ) );

			return result;
		}

		/// <summary>
		/// The ID comes from HCIDHIST here, whereas the modality dispatcher reads it from MEIDHIST.
		/// </summary>
		private DML.HistoricoContabil PreencherHistoricoContabil( DataRow dr )
		{
			return new DML.HistoricoContabil()
			{
				ID = Convert.ToInt32( dr["HCIDHIST"] )
				, Codigo = Convert.ToString( dr["HCCODHIST"] )
				, Titulo = Convert.ToString( dr["HCTITULO"] )
			};
		}
	}
}
