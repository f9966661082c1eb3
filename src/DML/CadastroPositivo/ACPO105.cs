/*
 * Maps an XML document rooted at EnvoMovtoCnctRbt for XmlSerializer. Header values are child
 * elements, and each client is a repeated Cli element with string attributes. The layout matches
 * ACPO103 except for the root element name and the gestor CNPJ attribute name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IXTEREN.Contabil.DML.CadastroPositivo
{
    public class ACPO105
    {
        /// <summary>
        /// This property shares its name with ACPO103's, but it holds an EnvoMovtoCnctRbt, so the
        /// two cannot be assigned to each other.
        /// </summary>
        public EnvoMovtoCnctRbt EnvioRelacaoCancelados { get; set; }

        [XmlRoot(ElementName = "EnvoMovtoCnctRbt")]
        public class EnvoMovtoCnctRbt
        {
            [XmlElement(ElementName = "CnpjOgm")]
            public string CnpjOrigem { get; set; }
            [XmlElement(ElementName = "NmOgm")]
            public string NomeOrigem { get; set; }
            [XmlElement(ElementName = "NrRms")]
            public int NumeroRemessa { get; set; }
            /// <summary>
            /// Int elements are always written, as 0 when unset.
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
            [XmlAttribute(AttributeName = "TsCnctRbt")]
            public string DataHoraCancelamento { get; set; }
            /// <summary>
            /// This maps CnpjGstCnctRbt, as ACPO101 and ACPO102 do, rather than ACPO103's
            /// CnpjGstCnct.
            /// </summary>
            [XmlAttribute(AttributeName = "CnpjGstCnctRbt")]
            public string CnpjGestorCancelamentoReabertura { get; set; }
        }
    }
}
