/*
 * Maps the credit-history remittance to XML for XmlSerializer. EnvoHstCrd holds CNPJ attributes,
 * the remittance number, sequence and date as child elements, and the reference date, format and
 * occurrence code as attributes, plus a repeatable client list. Each client holds repeatable
 * operations. Each operation nests one detail block, past and future instalments, past and future
 * closed invoices, the previous and current closing, and payments of the previous closed invoice.
 * Every date except one is a string written as supplied, and every value and balance field is a
 * Double.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Contabil.DML.CadastroPositivo
{
    public class ACPO111
    {
        /// <summary>
        /// Serializing ACPO111 itself yields an element named after this property. An EnvoHstCrd
        /// root comes only from serializing the nested object directly.
        /// </summary>
        public EnvoHstCrd EnvioHistoricoCredito { get; set; }

        /// <summary>
        /// [Serializable] has no effect on XmlSerializer output; the Xml attributes alone decide
        /// names and placement.
        /// </summary>
        [Serializable]
        [System.Xml.Serialization.XmlRoot(ElementName = "EnvoHstCrd")]
        public class EnvoHstCrd
        {
            [System.Xml.Serialization.XmlAttribute(AttributeName = "CnpjIf")]
            public String CnpjFonte { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CnpjGbd")]
            public String CnpjGestorBancoDados { get; set; }

            /// <summary>
            /// The remittance number, sequence and date are child elements, unlike the surrounding
            /// attributes. The Int32 pair is always written, as 0 if never set.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "NrRms")]
            public Int32 NumeroRemessa { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "SeqlRms")]
            public Int32 SequencialRemessa { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "DtRms")]
            public String DataRemessa { get; set; }

            /// <summary>
            /// String attributes left null are omitted from the output, so an unset reference date
            /// or occurrence code simply does not appear.
            /// </summary>
            [System.Xml.Serialization.XmlAttribute(AttributeName = "DtRefBaseItno")]
            public String DataReferenciaBaseInterna { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "FmtRms")]
            public String FormatoRemessa { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CdOcr")]
            public String CodigoOcorrencia { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "Cli")]
            public List<Cli> Clientes { get; set; }
        }

        /// <summary>
        /// Cli.NaturezaRelacao is an Int32, so a member of this enum must be cast before
        /// assignment, and the attribute then carries the number. For example, Consorcio is written
        /// as 4, while ACPO107's enum-typed property writes the member name.
        /// </summary>
        public enum NaturezaRelacao
        {
            Indefinido = 0,
            Comercial = 1,
            Crediticia = 2,
            ServicosContinuados = 3,
            Consorcio = 4,
            CrediticiaEConsorcio = 5,
            Outros = 9
        }

        [System.Xml.Serialization.XmlRoot(ElementName = "Cli")]
        public class Cli
        {
            /// <summary>
            /// TipCli is an Int32 here and is written as a number, whereas the client-data envelope
            /// declares the same attribute name as a Boolean.
            /// </summary>
            [System.Xml.Serialization.XmlAttribute(AttributeName = "TipCli")]
            public Int32 Tipo { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "IdfcCli")]
            public String Identificacao { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "NmCli")]
            public String NomeCliente { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "NtzRlc")]
            public Int32 NaturezaRelacao { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CmdoCli")]
            public String ComandoCliente { get; set; }

            /// <summary>
            /// Each operation becomes its own Opr element directly under Cli, with no wrapper, and
            /// a null list writes none.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "Opr")]
            public List<Opr> Operacao { get; set; }
        }

        [System.Xml.Serialization.XmlRoot(ElementName = "Opr")]
        public class Opr
        {

            [System.Xml.Serialization.XmlAttribute(AttributeName = "NrUnco")]
            public String NumeroUnico { get; set; }

            /// <summary>
            /// PrfAg is an Int32, so leading zeros are lost: a prefix entered as 0042 is written as
            /// 42.
            /// </summary>
            [System.Xml.Serialization.XmlAttribute(AttributeName = "PrfAg")]
            public Int32 PrefixoAgencia { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "NrCtr")]
            public String NumeroContrato { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "DtCtrc")]
            public String DataContratacao { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CdMdld")]
            public String Modalidade { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "DtAprc")]
            public String DataApuracao { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CnpjCtrc")]
            public String CnpjContratacao { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CmdoOpr")]
            public String ComandoOperacao { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "IdfcCliCtrt")]
            public String IdentificacaoClienteContratante { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "TipRst")]
            public String TipoRestricao { get; set; }

            /// <summary>
            /// DetalheOperacao is a single block, and a null reference omits DetOpr entirely. The
            /// lists that follow may repeat their elements any number of times or be left out.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "DetOpr")]
            public DetOpr DetalheOperacao { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "PclAnt")]
            public List<PclAnt> ParcelasAnteriores { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "PclFut")]
            public List<PclFut> ParcelasFuturas { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "FatFchdAnt")]
            public List<FatFchdAnt> FaturasFechadasAnterior { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "FatFchdFut")]
            public List<FatFchdFut> FaturasFechadasFuturamente { get; set; }

            /// <summary>
            /// The previous and current closing are single elements, not lists, so at most one of
            /// each appears per operation.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "FchtAnt")]
            public FchtAnt FechamentoAnterior { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "FchtAtu")]
            public FchtAtu FechamentoAtual { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "PgtoFatFchdAnt")]
            public List<PgtoFatFchdAnt> PagamentosFaturaFechadaAnterior { get; set; }
        }

        [System.Xml.Serialization.XmlRoot(ElementName = "DetOpr")]
        public class DetOpr
        {
            [System.Xml.Serialization.XmlAttribute(AttributeName = "InPreFix")]
            public String IndicadorPreFixado { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "DtVnctUltPcl")]
            public String DataVencimentoUltimaParcela { get; set; }

            /// <summary>
            /// XmlSerializer writes Double values with invariant formatting, so 1234.5 appears as
            /// 1234.5 with a dot, whatever the machine culture. Value-type attributes are written
            /// even when 0.
            /// </summary>
            [System.Xml.Serialization.XmlAttribute(AttributeName = "VlCtrdFut")]
            public Double ValorContratadoFuturo { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "QtPcl")]
            public Int32 QuantidadeParcelas { get; set; }

            /// <summary>
            /// The card number is an Int32, so it cannot exceed 2147483647 and loses any leading
            /// zeros when written.
            /// </summary>
            [System.Xml.Serialization.XmlAttribute(AttributeName = "NrPlstCrt")]
            public Int32 NumeroPlasticoCartao { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "SdoDvdr")]
            public Double SaldoDevedor { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "DtVnctOpr")]
            public String DataVencimento { get; set; }

        }

        [System.Xml.Serialization.XmlRoot(ElementName = "PclAnt")]
        public class PclAnt
        {
            /// <summary>
            /// This due date is an Int32, the only date in the file that is not a string. The
            /// caller must supply it already as a number, and it is written without separators.
            /// </summary>
            [System.Xml.Serialization.XmlAttribute(AttributeName = "DtVnctPclAnt")]
            public Int32 DataVencimento { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "PercPclAnt")]
            public String PeriodicidadeParcelaAnterior { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "VlPclAnt")]
            public Double Valor { get; set; }
            
            [System.Xml.Serialization.XmlAttribute(AttributeName = "CmdoPclAnt")]
            public String ComandoParcelaAnterior { get; set; }

            /// <summary>
            /// Holds at most one payment block per past instalment, nested as a child element; a
            /// null reference omits it.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "PgtoPclAnt")]
            public PgtoPclAnt PagamentoParcelaAnterior { get; set; }
        }

        [System.Xml.Serialization.XmlRoot(ElementName = "PgtoPclAnt")]
        public class PgtoPclAnt
        {
            [System.Xml.Serialization.XmlAttribute(AttributeName = "DtPgtoPclAnt")]
            public String DataPagamento { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "VlPgtoPclAnt")]
            public Double ValorPagamento { get; set; }

            /// <summary>
            /// The loose payment has its own date, value, type and command attributes alongside the
            /// regular payment's date and value. Both Double values are written even when never
            /// set.
            /// </summary>
            [System.Xml.Serialization.XmlAttribute(AttributeName = "DtPgtoAvls")]
            public String DataPagamentoAvulso { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "VlPgtoAvls")]
            public Double ValorPagamentoAvulso { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "TipPgtoAvls")]
            public String TipoPagamento { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CmdoPgtoAvls")]
            public String ComandoPagamentoAvulso { get; set; }
        }

        [System.Xml.Serialization.XmlRoot(ElementName = "PclFut")]
        public class PclFut
        {
            /// <summary>
            /// Describes the remaining schedule through the next due date and value plus two
            /// counts; as Int32 values, the counts appear even when 0.
            /// </summary>
            [System.Xml.Serialization.XmlAttribute(AttributeName = "DtVnctPrxPcl")]
            public String DataVencimentoProximaParcela { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "PercPclFut")]
            public String PeriodicidadeParcelasFuturas { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "VlPrxPcl")]
            public Double ValorProximaParcela { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "QtPclVncr")]
            public Int32 QuantidadeParcelasAVencer { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "QtPclPgr")]
            public Int32 QuantidadeParcelasAPagar { get; set; }
        }

        /// <summary>
        /// FatFchdAnt and FatFchdFut have the same shape and differ only in element and attribute
        /// names, which end in Ant or Fut. A value must therefore be set on the class that matches
        /// its period.
        /// </summary>
        [System.Xml.Serialization.XmlRoot(ElementName = "FatFchdAnt")]
        public class FatFchdAnt
        {
            [System.Xml.Serialization.XmlAttribute(AttributeName = "DtVnctFatFchdAnt")]
            public String DataVencimento { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "VlTtlPgrFatFchdAnt")]
            public Double ValorTotalAPagar { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "VlMinPgrFatFchdAnt")]
            public Double ValorMinimoAPagar { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CmdoFatFchdAnt")]
            public String ComandoFaturaFechadaAnterior { get; set; }
        }

        [System.Xml.Serialization.XmlRoot(ElementName = "FatFchdFut")]
        public class FatFchdFut
        {
            [System.Xml.Serialization.XmlAttribute(AttributeName = "DtVnctFatFchdFut")]
            public String DataVencimento { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "VlTtlPgrFatFchdFut")]
            public Double ValorTotalAPagar { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "VlMinPgrFatFchdFut")]
            public Double ValorMinimoAPagar { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CmdoFatFchdFut")]
            public String ComandoFaturaFechadaFutura { get; set; }
        }

        /// <summary>
        /// FchtAnt and FchtAtu likewise mirror each other, each carrying a date, the used balance
        /// and a command attribute.
        /// </summary>
        [System.Xml.Serialization.XmlRoot(ElementName = "FchtAnt")]
        public class FchtAnt
        {
            [System.Xml.Serialization.XmlAttribute(AttributeName = "DtFchtAnt")]
            public String DataFechamentoAnterior { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "SdoUtlzFchtAnt")]
            public Double SaldoUtilizado { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CmdoFchtAnt")]
            public String ComandoFechamentoAnterior { get; set; }
        }

        [System.Xml.Serialization.XmlRoot(ElementName = "FchtAtu")]
        public class FchtAtu
        {
            [System.Xml.Serialization.XmlAttribute(AttributeName = "DtFchtAtu")]
            public String DataFechamento { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "SdoUtlzFchtAtu")]
            public Double SaldoUtilizado { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CmdoFchtAtu")]
            public String ComandoFechamentoAtual { get; set; }
        }

        /// <summary>
        /// Carries only a date and a value, with no command attribute, unlike most of the blocks in
        /// this file.
        /// </summary>
        [System.Xml.Serialization.XmlRoot(ElementName = "PgtoFatFchdAnt")]
        public class PgtoFatFchdAnt
        {
            [System.Xml.Serialization.XmlAttribute(AttributeName = "DtPgtoFatFchdAnt")]
            public String DataPagamento { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "VlPgtoFatFchdAnt")]
            public Double ValorPagamento { get; set; }
        }
    }
}
