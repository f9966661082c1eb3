/*
 * Launch-account types; NaoDefinido is left out of the check of table IDs against the enum.
 */
namespace IXTEREN.Contabil.DML
{
	public enum TipoContaLancamento
	{
		NaoDefinido = 0,
		Disponibilidades = 1,
		SaldoOperacao = 2
	}
}
