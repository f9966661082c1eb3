using System;
using System.Collections.Generic;

namespace IXTEREN.Contabil.DML
{
	public class TipoContaLancamentoDetalhes
	{
		public int ID { get; set; }
		public string Nome { get; set; }
		public string NomeGrupo { get; set; }
		public string MetodologiaPrejuizo { get; set; }
	}

	/// <summary>
	/// Orders posting types by group name, then type name, case-insensitively with invariant
	/// culture.
	/// </summary>
	public class TipoContaLancamentoDetalhesComparer : IComparer<TipoContaLancamentoDetalhes>
	{
		/// <summary>
		/// Compara dois objetos do tipo TipoContaLancamentoDetalhes pelo nome do grupo e nome do tipo da conta,
		/// ignorando maiúsculas e minúsculas.
		/// </summary>
		public int Compare( TipoContaLancamentoDetalhes x, TipoContaLancamentoDetalhes y )
		{
			// Two types with equal group and name compare as 0, so a SortedDictionary keyed by
			// this comparer treats them as the same key.
			var cmp = StringComparer.Create( System.Globalization.CultureInfo.InvariantCulture, true );

			var nomeGrupoEh = cmp.Compare( x.NomeGrupo, y.NomeGrupo );
			if( nomeGrupoEh != 0 ) return nomeGrupoEh;

			return cmp.Compare( x.Nome, y.Nome );
		}
	}
}
