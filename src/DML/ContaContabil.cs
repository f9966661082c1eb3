/*
 * Data holder for one chart-of-accounts entry, filled by the modality dispatcher.
 */
namespace IXTEREN.Contabil.DML
{
	public class ContaContabil
	{
		public int ID { get; set; }
		public string Codigo { get; set; }
		public string Nome { get; set; }
		public NaturezaConta NaturezaConta { get; set; }
		public string Atributos { get; set; }
		public string CodEstBan { get; set; }
		public bool IsCosif { get; set; }
	}
}
