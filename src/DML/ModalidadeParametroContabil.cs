/*
 * Holds a modality's loss methodology, which defaults to "C" when none is stored.
 */
namespace IXTEREN.Contabil.DML
{
	public class ModalidadeParametroContabil
	{
		public int CodigoModalidade { get; set; }

		public string MetodologiaPrejuizo { get; set; }
	}
}
