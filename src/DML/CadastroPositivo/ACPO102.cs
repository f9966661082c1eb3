/*
 * Maps an XML document with the same client attributes as ACPO101, plus an occurrence code at
 * header level (CdOcr) and per client (CdOcrCli). Unlike ACPO101, the header values here are child
 * elements of the RtnCnctRbt root rather than attributes, while each Cli still holds its data as
 * attributes. All dates, codes and identifiers stay strings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IXTEREN.Contabil.DML.CadastroPositivo
{
    public class ACPO102
    {
        public RtnCnctRbt RetornoProcesssamentoCancelamentoReabertura { get; set; }

        [XmlRoot(ElementName = "RtnCnctRbt")]
        public class RtnCnctRbt
        {
            [XmlElement(ElementName = "CnpjOgm")]
            public string CnpjOrigem { get; set; }
            [XmlElement(ElementName = "NmOgm")]
            public string NomeOrigem { get; set; }
            /// <summary>
            /// The int elements are always emitted, as 0 when unset, and non-numeric content fails
            /// deserialization.
            /// </summary>
            [XmlElement(ElementName = "NrRms")]
            public int NumeroRemessa { get; set; }
            [XmlElement(ElementName = "SeqlRms")]
            public int SequencialRemessa { get; set; }
            [XmlElement(ElementName = "DtRms")]
            public string DataRemessa { get; set; }
            [XmlElement(ElementName = "CdOcr")]
            public string CodigoOcorrencia { get; set; }
            /// <summary>
            /// Clients are written as repeated Cli elements directly under the root, with no
            /// wrapper element.
            /// </summary>
            [XmlElement(ElementName = "Cli")]
            public List<Cli> Clientes { get; set; }
        }

        /// <summary>
        /// This Cli is a separate type from ACPO101.Cli despite the shared element name, so
        /// instances cannot be assigned between them and must be copied property by property.
        /// </summary>
        [XmlRoot(ElementName = "Cli")]
        public class Cli
        {
            [XmlAttribute(AttributeName = "TipCli")]
            public string Tipo { get; set; }
            [XmlAttribute(AttributeName = "IdfcCli")]
            public string Identificacao { get; set; }
            [XmlAttribute(AttributeName = "CdEstCli")]
            public string CodigoStatus { get; set; }
            [XmlAttribute(AttributeName = "TsCnctRbt")]
            public string DataHoraCancelamentoReabertura { get; set; }
            [XmlAttribute(AttributeName = "CnpjGstCnctRbt")]
            public string CnpjGestorCancelamentoReabertura { get; set; }
            [XmlAttribute(AttributeName = "CdOcrCli")]
            public string CodigoOcorrenciaCliente { get; set; }
        }
    }
}
