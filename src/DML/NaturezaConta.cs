/*
 * Accounting account nature, stored as 0 for Credora and 1 for Devedora.
 */
namespace IXTEREN.Contabil.DML
{
	public enum NaturezaConta
	{
		Credora = 0,
		Devedora = 1
	}
}
