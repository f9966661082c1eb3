namespace IXTEREN.Contabil.DML
{
    public class ParametrosGerais
    {
        /// <summary>
        /// Cnpj da instituição financeira declarante
        /// </summary>
        public string Cnpj { get; set; }

        /// <summary>
        /// Nome da pessoa de contato responsável por esta remessa
        /// </summary>
        public string NomeContato { get; set; }

        /// <summary>
        /// Telefone de contato da pessoa responsável por esta remessa
        /// </summary>
        public string TelContato { get; set; }

        /// <summary>
        /// Email de contato da pessoa responsável por esta remessa
        /// </summary>
        public string EmailContato { get; set; }

        /// <summary>
        /// Nome usado para recupar dados na base da Regulatórios online
        /// </summary>
        public string NomeInstituicao { get; set; }

        /// <summary>
        /// Salário mínimo considerado, serve para acumular por faixas de valores para a Remessa 3040
        /// </summary>
        public double SalarioMinimo { get; set; }

        /// <summary>
        /// Impede consolidação 3040, para integrações que utilizam a 3044
        /// </summary>
        public bool ImpedeConsolidacao3040 { get; set; }
    }
}
