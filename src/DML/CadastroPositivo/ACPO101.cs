/*
 * Maps one XML document to objects for XmlSerializer. The EnvoCnctRbt root writes its header
 * values as attributes: CNPJ, name, remittance number, sequence and date. Each client becomes a
 * repeated Cli child element that carries its own attributes. Dates and timestamps are kept as
 * strings, so their text passes through unparsed.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IXTEREN.Contabil.DML.CadastroPositivo
{
    public class ACPO101
    {
        public EnvoCnctRbt EnvioCancelamentoReabertura { get; set; }

        /// <summary>
        /// XmlRoot names the element only when this class is serialized directly. Serializing
        /// ACPO101 itself gives an ACPO101 root that wraps an EnvioCancelamentoReabertura element.
        /// </summary>
        [XmlRoot(ElementName = "EnvoCnctRbt")]
        public class EnvoCnctRbt
        {
            [XmlAttribute(AttributeName = "CnpjOgm")]
            public string CnpjOrigem { get; set; }
            [XmlAttribute(AttributeName = "NmOgm")]
            public string NomeOrigem { get; set; }
            /// <summary>
            /// These int attributes are always written, as 0 when unset, and non-numeric text makes
            /// deserialization throw.
            /// </summary>
            [XmlAttribute(AttributeName = "NrRms")]
            public int NumeroRemessa { get; set; }
            [XmlAttribute(AttributeName = "SeqlRms")]
            public int SequencialRemessa { get; set; }
            [XmlAttribute(AttributeName = "DtRms")]
            public string DataRemessa { get; set; }
            /// <summary>
            /// Each list item is written as a sibling Cli element with no wrapper element, and a
            /// null list writes none.
            /// </summary>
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
            [XmlAttribute(AttributeName = "TsCnctRbt")]
            public string DataHoraCancelamentoReabertura { get; set; }
            [XmlAttribute(AttributeName = "CnpjGstCnctRbt")]
            public string CnpjGestorCancelamentoReabertura { get; set; }
        }
    }
}
