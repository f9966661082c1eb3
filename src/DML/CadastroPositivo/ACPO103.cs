/*
 * Maps an XML document rooted at EnvoRlcCncd for XmlSerializer. Header values are child elements,
 * and clients follow as repeated Cli elements. Each client holds type, identification, status
 * code, a timestamp and a CNPJ as string attributes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IXTEREN.Contabil.DML.CadastroPositivo
{
    public class ACPO103
    {
        public EnvoRlcCncd EnvioRelacaoCancelados { get; set; }

        [XmlRoot(ElementName = "EnvoRlcCncd")]
        public class EnvoRlcCncd
        {
            [XmlElement(ElementName = "CnpjOgm")]
            public string CnpjOrigem { get; set; }
            [XmlElement(ElementName = "NmOgm")]
            public string NomeOrigem { get; set; }
            [XmlElement(ElementName = "NrRms")]
            public int NumeroRemessa { get; set; }
            /// <summary>
            /// An unset int is still written as 0, and non-numeric text fails on reading.
            /// </summary>
            [XmlElement(ElementName = "SeqlRms")]
            public int SequencialRemessa { get; set; }
            [XmlElement(ElementName = "DtRms")]
            public string DataRemessa { get; set; }
            [XmlElement(ElementName = "Cli")]
            public List<Cli> Clientes { get; set; }
        }

        [XmlRoot(ElementName = "Cli")]
        public class Cli
        {
            [XmlAttribute(AttributeName = "TipCli")]
            public string Tipo { get; set; }
            [XmlAttribute(AttributeName = "IdfcCli")]
            public string Identificacao { get; set; }
            [XmlAttribute(AttributeName = "CdEstCli")]
            public string CodigoStatus { get; set; }
            /// <summary>
            /// DataHoraCancelamento reads and writes TsCnctRbt, the same attribute name the other
            /// Cli classes use.
            /// </summary>
            [XmlAttribute(AttributeName = "TsCnctRbt")]
            public string DataHoraCancelamento { get; set; }
            /// <summary>
            /// This maps attribute CnpjGstCnct, not the CnpjGstCnctRbt used in ACPO101, ACPO102 and
            /// ACPO105. A document carrying only CnpjGstCnctRbt leaves this property null when
            /// read.
            /// </summary>
            [XmlAttribute(AttributeName = "CnpjGstCnct")]
            public string CnpjGestorCancelamento { get; set; }
        }
    }
}
