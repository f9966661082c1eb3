namespace IXTEREN.Contabil.DML
{
    /// <summary>
    /// The enum values are explicit integers and may be stored or compared as numbers, so they
    /// should stay fixed.
    /// </summary>
    public static class TiposRegulatorios
    {
        /// <summary>
        /// Tipos de arquivo regulatório
        /// </summary>
        public enum TipoArquivo
        {
            Remessa3040 = 0,
            Remessa3050 = 1,
            CadastroPositivo = 2,
            CadastroPositivo_ACPO107 = 3,
            CadastroPositivo_ACPO111 = 4,
            Remessa3044 = 5,
        }

        /// <summary>
        /// Tipos de operação de crédito de pessoa física com somente os valores de interesse no relatório 3050
        /// </summary>
        public enum TipoOpeCrePesFis3050
        {
            ChequeEspecial = 0,
            CreditoPessoalNaoConsignado = 1,
            CreditoPessoalConsignadoParaTrabalhadoresSetorPublico = 2,
            CreditoPessoalConsignadoParaAposentadosPensionistasINSS = 3,
            CartaoDeCreditoRotativo = 4,
            CartaoDeCreditoRotativoEmCursoNormal = 5,
            CartaoDeCreditoRotativoEmAtraso = 6,
            CartaoDeCreditoParcelado = 7,
            CartaoDeCreditoComprasAVista = 8,
        }
    }
}
