/*
 * Converts TiposBack.TipoProdutoModalidade to and from text: it parses a default-value string into
 * the enum, tests for FGTS credit, and maps each modality to a four-digit operation modality code.
 */
namespace IXTEREN.Contabil.DML
{
    using IXTEREN.Back.DML;
    using IXTEREN.Util.DML;

    public static class TiposBackExtensions
    {
        public static TiposBack.TipoProdutoModalidade StrToTipoProdutoModalidate(string defaultValue)
        {
            // The lookup goes through EnumUtil.GetEnumByDefaultValue, with Imobiliario passed
            // alongside the text, and the result is cast back to the enum.
            return (TiposBack.TipoProdutoModalidade)EnumUtil.GetEnumByDefaultValue(defaultValue, typeof(TiposBack.TipoProdutoModalidade), TiposBack.TipoProdutoModalidade.Imobiliario);
        }

        public static bool IsFgts(this TiposBack.TipoProdutoModalidade tipo)
        {
            return tipo == TiposBack.TipoProdutoModalidade.FGTSCredito;
        }

        public static string ToModalidadeOperacao(this TiposBack.TipoProdutoModalidade tipo, string valorDefault = "0210")
        {
            // When IXTEREN.Clientes.Sigla.Cliente matches the client checked here, the modality is
            // ignored and valorDefault is returned, which is "0210" unless the caller passes
            // another value; otherwise valorDefault is unused, and unmatched modalities get
            // "0299".
            if (IXTEREN.Clientes.Sigla.Cliente == IXTEREN.Clientes.Sigla.Clientes.Jalratix)
                return valorDefault;

            switch (tipo)
            {
                case TiposBack.TipoProdutoModalidade.BensMoveis: return "0202";
                case TiposBack.TipoProdutoModalidade.Consorcio: return "0204";
                case TiposBack.TipoProdutoModalidade.FGTSCredito: return "0203";
                case TiposBack.TipoProdutoModalidade.Imobiliario: return "0203";
                case TiposBack.TipoProdutoModalidade.OutrosCredito: return "0210";
                case TiposBack.TipoProdutoModalidade.BensMoveisConsignados: return "0202";
                default: return "0299";
            }
        }


    }
}
