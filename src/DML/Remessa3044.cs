/*
 * Models the 3044 remittance as JSON for Newtonsoft.Json. A header holds the institution CNPJ, a
 * timestamp and a list of operations. Each operation carries lists of payments, concessions,
 * cessions and acquisitions. Dates are written through DateConverter in the format named on each
 * property, and the ShouldSerialize methods drop empty movement lists from the output.
 */
using IXTEREN.Util.DML;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace IXTEREN.Contabil.DML
{
    public class Remessa3044Cabecalho {

        public string CnpjIF { get; set; }

        [JsonConverter(typeof(DateConverter), "yyyy-MM-dd HH:mm:ss")]
        public DateTime DataHoraRemessa { get; set; }

        public string Envia3050 { get; set; }

        private List<Remessa3044Operacao> operacoes = new List<Remessa3044Operacao>();

        /// <summary>
        /// This list is get-only and created with the header, so it is never null; it has no
        /// ShouldSerialize method, so an empty list is written as [].
        /// </summary>
        public List<Remessa3044Operacao> Operacoes { get => operacoes; }
    }

    public class Remessa3044Operacao {

        public int Acao { get; set; }

        public string Ipoc { get; set; }

        public string Class3050 { get; set; }

        public decimal SaldoDevedor { get; set; }

        [JsonConverter(typeof(DateConverter), "yyyy-MM-dd")]
        public DateTime DataSaldoDevedor { get; set; }

        public string Atraso { get; set; }

        private List<Remessa3044Pagamento> pagamentos = new List<Remessa3044Pagamento>();

        public List<Remessa3044Pagamento> Pagamentos => pagamentos;

        /// <summary>
        /// Newtonsoft finds ShouldSerializePagamentos by naming convention; returning false omits
        /// the Pagamentos property instead of writing an empty array, and the three methods below
        /// do the same for their lists.
        /// </summary>
        public bool ShouldSerializePagamentos()
        {
            return Pagamentos != null && Pagamentos.Count > 0;
        }

        private List<Remessa3044Concessao> concessoes = new List<Remessa3044Concessao>();

        public List<Remessa3044Concessao> Concessoes => concessoes;


        public bool ShouldSerializeConcessoes()
        {
            return Concessoes != null && Concessoes.Count > 0;
        }

        private List<Remessa3044Cessao> cessoes = new List<Remessa3044Cessao>();

        public List<Remessa3044Cessao> Cessoes => cessoes;

        public bool ShouldSerializeCessoes()
        {
            return Cessoes != null && Cessoes.Count > 0;
        }

        private List<Remessa3044Aquisicao> aquisicoes = new List<Remessa3044Aquisicao>();

        public List<Remessa3044Aquisicao> Aquisicoes => aquisicoes;

        public bool ShouldSerializeAquisicoes()
        {
            return Aquisicoes != null && Aquisicoes.Count > 0;
        }
    }

    public class Remessa3044Pagamento
    {
        public int Acao { get; set; }
        /// <summary>
        /// A null TpMotivo is left out of the JSON instead of being written as null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public string TpMotivo { get; set; }

        [JsonConverter(typeof(DateConverter), "yyyy-MM-dd")]
        public DateTime Data { get; set; }

        public decimal Valor { get; set; }
    }

    public class Remessa3044Concessao
    {
        public int Acao { get; set; }

        [JsonConverter(typeof(DateConverter), "yyyy-MM-dd")]
        public DateTime Data { get; set; }

        public decimal Valor { get; set; }
    }

    public class Remessa3044Cessao
    {
        public int Acao { get; set; }

        [JsonConverter(typeof(DateConverter), "yyyy-MM-dd")]
        public DateTime Data { get; set; }

        public string CdCessionario { get; set; }

        public decimal Valor { get; set; }
    }

    public class Remessa3044Aquisicao
    {
        public int Acao { get; set; }

        [JsonConverter(typeof(DateConverter), "yyyy-MM-dd")]
        public DateTime Data { get; set; }

        public string CdCedente { get; set; }

        public decimal Valor { get; set; }
    }

    /// <summary>
    /// The JsonConverter attribute's extra argument reaches this constructor and becomes
    /// DateTimeFormat, e.g. "yyyy-MM-dd" writes only the date part.
    /// </summary>
    internal class DateConverter : Newtonsoft.Json.Converters.IsoDateTimeConverter
    {
        public DateConverter(string pFormato)
        {
            DateTimeFormat = pFormato;
        }
    }
}
