/*
 * Kinds of accounting event used to pick a modality's history id.
 */
namespace IXTEREN.Contabil.DML
{
	public enum TipoEventoContabil
	{
		NaoDefinido = 0,
		EntradaOperacao = 1,
		BaixaParcelaNormal = 2
	}
}
