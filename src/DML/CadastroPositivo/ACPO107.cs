/*
 * Maps a client-registration XML document for XmlSerializer. The EnvoCad root holds header values,
 * including an occurrence code, as child elements, followed by repeated Cli elements. Each Cli
 * keeps its type, identification and name as attributes. It also nests any number of EndCli
 * address, TelCli phone and EndEtnCli email elements, and each of those stores its values as
 * attributes.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IXTEREN.Contabil.DML.CadastroPositivo
{
    public partial class ACPO107
    {
        public EnvoCad EnvioCadastro { get; set; }

        /// <summary>
        /// Serializable affects runtime serialization only. XmlSerializer does not need it and
        /// works from the public properties.
        /// </summary>
        [XmlRoot(ElementName = "EnvoCad")]
        [System.Serializable]
        public class EnvoCad
        {
            [XmlElement(ElementName = "CnpjOgm")]
            public string CnpjOrigem { get; set; }
            [XmlElement(ElementName = "NmOgm")]
            public string NomeOrigem { get; set; }
            [XmlElement(ElementName = "NrRms")]
            public int NumeroRemessa { get; set; }
            [XmlElement(ElementName = "SeqlRms")]
            public int SequencialRemessa { get; set; }
            [XmlElement(ElementName = "DtRms")]
            public string DataRemessa { get; set; }
            [XmlElement(ElementName = "CdOcr")]
            public string CodigoOcorrencia { get; set; }
            [XmlElement(ElementName = "Cli")]
            public List<Cli> Clientes { get; set; }
        }

        [XmlRoot(ElementName = "Cli")]
        public class Cli
        {
            /// <summary>
            /// Tipo is an int here, unlike the string Tipo in the other Cli classes. A non-numeric
            /// TipCli value therefore makes deserialization throw, and an unset value is written as
            /// 0.
            /// </summary>
            [XmlAttribute(AttributeName = "TipCli")]
            public int Tipo { get; set; }
            [XmlAttribute(AttributeName = "IdfcCli")]
            public string Identificacao { get; set; }
            [XmlAttribute(AttributeName = "NmCli")]
            public string NomeCliente { get; set; }
            /// <summary>
            /// Each of the three lists writes repeated child elements directly under Cli with no
            /// wrapper, and a null list writes nothing.
            /// </summary>
            [XmlElement(ElementName = "EndCli")]
            public List<EndCli> Enderecos { get; set; }
            [XmlElement(ElementName = "TelCli")]
            public List<TelCli>Telefones { get; set; }
            [XmlElement(ElementName = "EndEtnCli")]
            public List<EndEtnCli> EnderecosEletronicos { get; set; }
        }

        [XmlRoot(ElementName = "EndCli")]
        public class EndCli
        {
            [XmlAttribute(AttributeName = "LgrEndCli")]
            public string Logradouro { get; set; }
            [XmlAttribute(AttributeName = "NrEndCli")]
            public string Numero { get; set; }
            [XmlAttribute(AttributeName = "CmptEndCli")]
            public string Complemento { get; set; }
            [XmlAttribute(AttributeName = "BaiEndCli")]
            public string Bairro { get; set; }
            /// <summary>
            /// CEP is a string, so leading zeros and any punctuation in the text are kept as given.
            /// </summary>
            [XmlAttribute(AttributeName = "CepEndCli")]
            public string CEP { get; set; }
            [XmlAttribute(AttributeName = "MunEndCli")]
            public string Municipio { get; set; }
            [XmlAttribute(AttributeName = "UfEndCli")]
            public string UF { get; set; }
            
        }

        [XmlRoot(ElementName = "TelCli")]
        public class TelCli
        {
            /// <summary>
            /// DDD and number are strings, which keeps leading zeros that an int would drop.
            /// </summary>
            [XmlAttribute(AttributeName = "DddTelCli")]
            public string DDD { get; set; }
            [XmlAttribute(AttributeName = "NrTelCli")]
            public string Numero { get; set; }
        }

        [XmlRoot(ElementName = "EndEtnCli")]
        public class EndEtnCli
        {

            /// <summary>
            /// Only the email attribute is mapped, and XmlSerializer ignores any other attribute on
            /// EndEtnCli when reading.
            /// </summary>
            [XmlAttribute(AttributeName = "EmaiCli")]
            public string Email { get; set; }
        }
    }
}
