/*
 * Pass-through that lists every accounting history through the history dispatcher.
 */
using System.Collections.Generic;

namespace IXTEREN.Contabil.BLL
{
	public class BoHistoricoContabil
	{
		public List<DML.HistoricoContabil> ConsultarHistoricosContabeis()
		{
			return new DAL.DispatcherHistoricoContabil().ConsultarHistoricosContabeis();
		}
	}
}
