/*
 * Maps the client-data remittance to XML through XmlSerializer attributes. EnvoDadCli carries two
 * CNPJ attributes, the remittance number, sequence and date, a reference date, a format, and a
 * list of clients. Each client may hold lists of birth records, phones and addresses. Properties
 * marked XmlAttribute become attributes of their element, and those marked XmlElement become child
 * elements, nested by the property types.
 */
using System;
using System.Collections.Generic;

namespace IXTEREN.Contabil.DML.CadastroPositivo
{
    public partial class ACPO107
    {
        /// <summary>
        /// This property has no XmlElement name, so serializing ACPO107 itself yields an element
        /// named EnvioDadoCliente. An EnvoDadCli root appears only when the nested object is
        /// serialized directly, because XmlRoot applies only to the root type.
        /// </summary>
        public EnvoDadCli EnvioDadoCliente { get; set; }

        /// <summary>
        /// [Serializable] matters to runtime serializers such as binary formatting, not to
        /// XmlSerializer, which works from the public properties and the Xml attributes.
        /// </summary>
        [Serializable]
        [System.Xml.Serialization.XmlRoot(ElementName = "EnvoDadCli")]
        public class EnvoDadCli
        {
            [System.Xml.Serialization.XmlAttribute(AttributeName = "CnpjGbd")]
            public String CnpjGestorBD { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CnpjIf")]
            public String CnpjFonte { get; set; }

            /// <summary>
            /// Unlike the CNPJs, DtRef and FmtRms, the remittance number, sequence and date are
            /// written as child elements. Both Int32 values are always emitted, as 0 when never
            /// set.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "NrRms")]
            public Int32 NumeroRemessa { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "SeqlRms")]
            public Int32 SequencialRemessa { get; set; }

            /// <summary>
            /// Dates are plain strings, so the serializer writes exactly what the caller stored;
            /// any formatting has to happen before assignment.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "DtRms")]
            public String DataRemessa { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "DtRef")]
            public String DataReferencia { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "FmtRms")]
            public String FormatoRemessa { get; set; }

            /// <summary>
            /// XmlElement on a list writes each item as its own Cli element directly under the
            /// root, with no wrapper. Three clients give three sibling Cli elements, and a null
            /// list writes none.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "Cli")]
            public List<DadCli> Clientes { get; set; }
        }

        /// <summary>
        /// XmlSerializer writes enum members by name, so NtzRlc holds text such as Crediticia
        /// rather than 2; the numbers only matter for casts in code.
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
        public class DadCli
        {
            /// <summary>
            /// Boolean attributes are written as the text true or false. String attributes left
            /// null are omitted from the element.
            /// </summary>
            [System.Xml.Serialization.XmlAttribute(AttributeName = "TipCli")]
            public Boolean Tipo { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "IdfcCli")]
            public String CpfCnpj { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "NmCli")]
            public String NomeCliente { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "NtzRlc")]
            public NaturezaRelacao NaturezaRelacao { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CmdoCli")]
            public String ComandoCliente { get; set; }

            /// <summary>
            /// Birth records, phones and addresses are each repeatable children of Cli, written
            /// unwrapped in the same way as the client list.
            /// </summary>
            [System.Xml.Serialization.XmlElement(ElementName = "NscCli")]
            public List<NscCli> NascimentoCliente { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "PncbTel")]
            public List<PncbTel> Telefone { get; set; }

            [System.Xml.Serialization.XmlElement(ElementName = "EndrCli")]
            public List<EndrCli> EnderecoCliente { get; set; }
        }

        [System.Xml.Serialization.XmlRoot(ElementName = "NscCli")]
        public class NscCli
        {
            [System.Xml.Serialization.XmlAttribute(AttributeName = "DtNsc")]
            public String DataNascimento { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CtjRfl")]
            public Boolean ContatoRefletido { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CmdoNsc")]
            public String ComandoNascimento { get; set; }
        }

        [System.Xml.Serialization.XmlRoot(ElementName = "PncbTel")]
        public class PncbTel
        {
            [System.Xml.Serialization.XmlAttribute(AttributeName = "NrTel")]
            public String Numero { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "IdfcTel")]
            public Boolean Identificacao { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CmdoTel")]
            public String ComandoTelefone { get; set; }
        }

        [System.Xml.Serialization.XmlRoot(ElementName = "EndrCli")]
        public class EndrCli
        {
            [System.Xml.Serialization.XmlAttribute(AttributeName = "TipEndr")]
            public Boolean Tipo { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "TipDmc")]
            public Boolean TipoDomicilio { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "Lgr")]
            public String Logradouro { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "NrImv")]
            public String NumeroImovel { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "Compl")]
            public String Complemento { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "Brr")]
            public String Bairro { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "Ctt")]
            public String Cidade { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "UF")]
            public String SiglaUF { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CodCnl")]
            public String CEP { get; set; }

            [System.Xml.Serialization.XmlAttribute(AttributeName = "CmdoEndr")]
            public String ComandoEndereco { get; set; }
        }
    }
}
