/*
 * Maps the contestation remittance to XML for XmlSerializer. EnvoCtaIf carries its CNPJs and the
 * remittance number, sequence and date, all as attributes, plus one Cta child element. That
 * element holds the contestation identifier, type, reception timestamp, justification and manager
 * CNPJ. Cli and Opr define client and operation attribute sets with the same XML names used in the
 * credit-history model.
 */
using System;

namespace IXTEREN.Contabil.DML.CadastroPositivo
{
    public class ACPO125
    {
        public EnvoCtaIf EnvioContestacaoIF { get; set; }

        [Serializable]
        [System.Xml.Serialization.XmlRoot(ElementName = "EnvoCtaIf")]
        public class EnvoCtaIf
        {
            [System.Xml.Serialization.XmlAttribute(AttributeName = "CnpjCtrl")]
            public String CnpjCentralizador { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CnpjIf")]
            public String CnpjFonte { get; set; }

            /// <summary>
            /// Unlike the other two envelopes, the remittance number, sequence and date are
            /// attributes here, not child elements.
            /// </summary>
            [System.Xml.Serialization.XmlAttribute(AttributeName = "NrRms")]
            public Int32 NumeroRemessa { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "SeqlRms")]
            public Int32 SequencialRemessa { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "DtRms")]
            public String DataRemessa { get; set; }


            /// <summary>
            /// Each envelope carries a single contestation, and a null reference omits the Cta
            /// element.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "Cta")]
            public Cta Contestacao { get; set; }

        }

        [System.Xml.Serialization.XmlRoot(ElementName = "Cta")]
        public class Cta
        {
            /// <summary>
            /// An Int64 holds identifiers beyond the Int32 range, and XmlSerializer writes it as a
            /// plain number.
            /// </summary>
            [System.Xml.Serialization.XmlAttribute(AttributeName = "IdCtaPCPO")]
            public Int64 IDContestacaoPCPO { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "TipCta")]
            public String Tipo { get; set; }

            /// <summary>
            /// The timestamp is a string written as supplied, so its format is set entirely by the
            /// caller.
            /// </summary>
            [System.Xml.Serialization.XmlAttribute(AttributeName = "TsAclt")]
            public String DataHoraAcolhimento { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "JstCta")]
            public String Justificativa { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CnpjGbd")]
            public String CnpjGestorBD { get; set; }
        }

        [System.Xml.Serialization.XmlRoot(ElementName = "Cli")]
        public class Cli
        {
            [System.Xml.Serialization.XmlAttribute(AttributeName = "TipCli")]
            public String Tipo { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "IdfcCli")]
            public String Identificacao { get; set; }
        }

        [System.Xml.Serialization.XmlRoot(ElementName = "Opr")]
        public class Opr
        {

            [System.Xml.Serialization.XmlAttribute(AttributeName = "NrUnco")]
            public String NumeroUnico { get; set; }

            /// <summary>
            /// PrfAg is an Int32 attribute, so any leading zeros in an agency prefix are dropped on
            /// output.
            /// </summary>
            [System.Xml.Serialization.XmlAttribute(AttributeName = "PrfAg")]
            public Int32 PrefixoAgencia { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "NrCtr")]
            public String NumeroContrato { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CnpjCtrc")]
            public String CnpjContratacao { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CdMdld")]
            public String Modalidade { get; set; }

        }


    }
}
