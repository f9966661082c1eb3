/*
 * Holds per-file-type generation state: the last remittance and process numbers and the output
 * directory.
 */
namespace IXTEREN.Contabil.DML
{
    using static TiposRegulatorios;

    public class ArquivoRegulatorio
    {
        public TipoArquivo TipoArquivo { get; set; }
        public int UltimoNumeroRemessa { get; set; }
        public int UltimoNumeroProcesso { get; set; }
        public string DiretorioGeracao { get; set; }
    }
}
