/*
 * Defines an object model that XmlSerializer maps to and from an XML document. A DocTXB root holds
 * repeated referencia elements, and each referencia may carry a diario branch and a mensal branch.
 * Under each branch the path runs through crdLivre, then pesFisica, then pre, and pre holds one
 * optional child element per product class, whose data are all XML attributes. The types have no
 * behaviour and share no state, so callers must build the tree top down: a null property at any
 * level drops that element and everything beneath it from the output. Remessa3050 itself only
 * wraps the root through DocumentoTXB.
 */
namespace IXTEREN.Contabil.DML
{
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;

    /// <summary>
    /// XmlSerializer ignores [Serializable], which serves runtime or binary serialization; XML
    /// mapping depends only on the public parameterless constructor, public read-write properties
    /// and the Xml* attributes.
    /// </summary>
    [Serializable()]
    public class Remessa3050
    {
        /// <summary>
        /// Written as a diario element inside a referencia. Its only content is crdLivre, so an
        /// instance with CrdLivre left null serializes as an empty diario element rather than being
        /// dropped.
        /// </summary>
        [Serializable()]
        [XmlRoot(ElementName = "diario")]
        public class Diario
        {
            /// <summary>
            /// Typed with the outer CrdLivreDiario class, whose PesFisica property points back into
            /// this nested Diario.PesFisica, closing the path diario, crdLivre, pesFisica.
            /// </summary>
            [XmlElement(ElementName = "crdLivre")]
            public CrdLivreDiario CrdLivre { get; set; }

            /// <summary>
            /// XmlType is needed because Diario.PesFisica and Mensal.PesFisica share the simple
            /// name PesFisica; without distinct type names XmlSerializer fails when it builds a
            /// serializer that reaches both classes. The same holds for every Diario class below
            /// that shares its name with a Mensal one.
            /// </summary>
            [XmlType("PesFisicaDiario")]
            [XmlRoot(ElementName = "pesFisica")]
            public class PesFisica
            {
                /// <summary>
                /// The single child. When it is null, pesFisica is written with no content.
                /// </summary>
                [XmlElement(ElementName = "pre")]
                public Pre Pre { get; set; }
            }

            /// <summary>
            /// Every property here is optional: a null one is omitted on write, and on read an
            /// element absent from the XML leaves its property null, so consumers must test each
            /// one before use.
            /// </summary>
            [XmlType("PreDiario")]
            [XmlRoot(ElementName = "pre")]
            public class Pre
            {
                /// <summary>
                /// No Order is set on these XmlElement attributes, so the element sequence follows
                /// the order reflection returns the properties, which in practice is the
                /// declaration order; moving a property moves its element in the output.
                /// </summary>
                [XmlElement(ElementName = "crdPesNaoConsignado")]
                public CrdPesNaoConsignado CrdPesNaoConsignado { get; set; }

                [XmlElement(ElementName = "crdPesConApoINSS")]
                public CrdPesConApoINSS CrdPesConApoINSS { get; set; }

                [XmlElement(ElementName = "chqEspecial")]
                public ChqEspecial ChqEspecial { get; set; }

                [XmlElement(ElementName = "crdPesConTraSetPublico")]
                public CrdPesConTraSetPublico CrdPesConTraSetPublico { get; set; }

                [XmlElement(ElementName = "carCrdRotativo")]
                public CarCrdRotativo CarCrdRotativo { get; set; }

                [XmlElement(ElementName = "carCrdRotativoNormal")]
                public CarCrdRotativoNormal CarCrdRotativoNormal { get; set; }

                [XmlElement(ElementName = "carCrdRotativoAtraso")]
                public CarCrdRotativoAtraso CarCrdRotativoAtraso { get; set; }

                [XmlElement(ElementName = "carCrdParcelado")]
                public CarCrdParcelado CarCrdParcelado { get; set; }
            }

            /// <summary>
            /// Rate attributes in this class are strings, written exactly as the caller formatted
            /// them, including decimal separator and precision, and a null rate drops the
            /// attribute. The amount, term and balance attributes are value types and are always
            /// written, a zero coming out as "0".
            /// </summary>
            [XmlType("CrdPesNaoConsignadoDiario")]
            [XmlRoot(ElementName = "crdPesNaoConsignado")]
            public class CrdPesNaoConsignado : ICrdDiarioPessPreComum
            {
                [XmlAttribute(AttributeName = "txMedJuros")]
                public string TxMedJuros { get; set; }

                [XmlAttribute(AttributeName = "txMedEncFiscais")]
                public string TxMedEncFiscais { get; set; }

                [XmlAttribute(AttributeName = "txMedEncOperacionais")]
                public string TxMedEncOperacionais { get; set; }

                /// <summary>
                /// XmlSerializer formats a double through XmlConvert with the invariant culture, so
                /// 1500.25 is written as "1500.25" whatever the thread culture is.
                /// </summary>
                [XmlAttribute(AttributeName = "vlrConcessoes")]
                public double VlrConcessoes { get; set; }

                [XmlAttribute(AttributeName = "przDecMedConcessoes")]
                public double PrzDecMedConcessoes { get; set; }

                /// <summary>
                /// Balances are int here. Reading a document whose value has a fractional part,
                /// such as "10.5", or a value outside Int32 range makes Deserialize throw an
                /// InvalidOperationException.
                /// </summary>
                [XmlAttribute(AttributeName = "sldCarAtiva")]
                public int SldCarAtiva { get; set; }

                [XmlAttribute(AttributeName = "sldCedido")]
                public int SldCedido { get; set; }

                [XmlAttribute(AttributeName = "sldAdquirido")]
                public int SldAdquirido { get; set; }
            }

            /// <summary>
            /// Same attribute names and types as CrdPesNaoConsignado in this branch; only the
            /// element name and XmlType name differ.
            /// </summary>
            [XmlType("CrdPesConApoINSSDiario")]
            [XmlRoot(ElementName = "crdPesConApoINSS")]
            public class CrdPesConApoINSS : ICrdDiarioPessPreComum
            {
                [XmlAttribute(AttributeName = "txMedJuros")]
                public string TxMedJuros { get; set; }

                [XmlAttribute(AttributeName = "txMedEncFiscais")]
                public string TxMedEncFiscais { get; set; }

                [XmlAttribute(AttributeName = "txMedEncOperacionais")]
                public string TxMedEncOperacionais { get; set; }

                [XmlAttribute(AttributeName = "vlrConcessoes")]
                public double VlrConcessoes { get; set; }

                [XmlAttribute(AttributeName = "przDecMedConcessoes")]
                public double PrzDecMedConcessoes { get; set; }

                [XmlAttribute(AttributeName = "sldCarAtiva")]
                public int SldCarAtiva { get; set; }

                [XmlAttribute(AttributeName = "sldCedido")]
                public int SldCedido { get; set; }

                [XmlAttribute(AttributeName = "sldAdquirido")]
                public int SldAdquirido { get; set; }
            }

            /// <summary>
            /// Every attribute here is a double, including txMedJurosAjustada, which only this
            /// class carries. The class has no przDecMedConcessoes and implements no interface, and
            /// all eight attributes are always present in the output.
            /// </summary>
            [XmlType("ChqEspecialDiario")]
            [XmlRoot(ElementName = "chqEspecial")]
            public class ChqEspecial
            {
                [XmlAttribute(AttributeName = "txMedJuros")]
                public double TxMedJuros { get; set; }

                [XmlAttribute(AttributeName = "txMedJurosAjustada")]
                public double TxMedJurosAjustada { get; set; }

                [XmlAttribute(AttributeName = "txMedEncFiscais")]
                public double TxMedEncFiscais { get; set; }

                [XmlAttribute(AttributeName = "txMedEncOperacionais")]
                public double TxMedEncOperacionais { get; set; }

                [XmlAttribute(AttributeName = "vlrConcessoes")]
                public double VlrConcessoes { get; set; }

                /// <summary>
                /// Balances in this class are double rather than int, so fractional amounts survive
                /// a write and read round trip.
                /// </summary>
                [XmlAttribute(AttributeName = "sldCarAtiva")]
                public double SldCarAtiva { get; set; }

                [XmlAttribute(AttributeName = "sldCedido")]
                public double SldCedido { get; set; }

                [XmlAttribute(AttributeName = "sldAdquirido")]
                public double SldAdquirido { get; set; }
            }

            /// <summary>
            /// Same shape as CrdPesNaoConsignado: string rates, double amount and term, int
            /// balances.
            /// </summary>
            [XmlType("CrdPesConTraSetPublicoDiario")]
            [XmlRoot(ElementName = "crdPesConTraSetPublico")]
            public class CrdPesConTraSetPublico : ICrdDiarioPessPreComum
            {

                [XmlAttribute(AttributeName = "txMedJuros")]
                public string TxMedJuros { get; set; }

                [XmlAttribute(AttributeName = "txMedEncFiscais")]
                public string TxMedEncFiscais { get; set; }

                [XmlAttribute(AttributeName = "txMedEncOperacionais")]
                public string TxMedEncOperacionais { get; set; }

                [XmlAttribute(AttributeName = "vlrConcessoes")]
                public double VlrConcessoes { get; set; }

                [XmlAttribute(AttributeName = "przDecMedConcessoes")]
                public double PrzDecMedConcessoes { get; set; }

                [XmlAttribute(AttributeName = "sldCarAtiva")]
                public int SldCarAtiva { get; set; }

                [XmlAttribute(AttributeName = "sldCedido")]
                public int SldCedido { get; set; }

                [XmlAttribute(AttributeName = "sldAdquirido")]
                public int SldAdquirido { get; set; }
            }

            /// <summary>
            /// All attributes are double. It lacks txMinima, txMaxima and qtdNovContratos, which
            /// sets it apart from the two classes that follow.
            /// </summary>
            [XmlType("CarCrdRotativoDiario")]
            [XmlRoot(ElementName = "carCrdRotativo")]
            public class CarCrdRotativo : ICrdDiarioPessPreCartao
            {
                [XmlAttribute(AttributeName = "txMedJuros")]
                public double TxMedJuros { get; set; }

                [XmlAttribute(AttributeName = "txMedEncFiscais")]
                public double TxMedEncFiscais { get; set; }

                [XmlAttribute(AttributeName = "txMedEncOperacionais")]
                public double TxMedEncOperacionais { get; set; }

                [XmlAttribute(AttributeName = "vlrConcessoes")]
                public double VlrConcessoes { get; set; }

                [XmlAttribute(AttributeName = "sldCarAtiva")]
                public double SldCarAtiva { get; set; }

                [XmlAttribute(AttributeName = "sldCedido")]
                public double SldCedido { get; set; }

                [XmlAttribute(AttributeName = "sldAdquirido")]
                public double SldAdquirido { get; set; }
            }

            /// <summary>
            /// Adds txMinima, txMaxima and qtdNovContratos to the CarCrdRotativo attribute set.
            /// CarCrdRotativoAtraso below has the identical layout and interface, differing only in
            /// its element and XmlType names.
            /// </summary>
            [XmlType("CarCrdRotativoNormalDiario")]
            [XmlRoot(ElementName = "carCrdRotativoNormal")]
            public class CarCrdRotativoNormal : ICrdDiarioPessPreCartaoRotativo
            {
                [XmlAttribute(AttributeName = "txMedJuros")]
                public double TxMedJuros { get; set; }

                [XmlAttribute(AttributeName = "txMedEncFiscais")]
                public double TxMedEncFiscais { get; set; }

                [XmlAttribute(AttributeName = "txMedEncOperacionais")]
                public double TxMedEncOperacionais { get; set; }

                [XmlAttribute(AttributeName = "txMinima")]
                public double TxMinima { get; set; }

                [XmlAttribute(AttributeName = "txMaxima")]
                public double TxMaxima { get; set; }

                [XmlAttribute(AttributeName = "vlrConcessoes")]
                public double VlrConcessoes { get; set; }

                /// <summary>
                /// The only int on this class; the same fractional-value and range rule as the int
                /// balances applies when reading.
                /// </summary>
                [XmlAttribute(AttributeName = "qtdNovContratos")]
                public int QtdNovContratos { get; set; }

                [XmlAttribute(AttributeName = "sldCarAtiva")]
                public double SldCarAtiva { get; set; }

                [XmlAttribute(AttributeName = "sldCedido")]
                public double SldCedido { get; set; }

                [XmlAttribute(AttributeName = "sldAdquirido")]
                public double SldAdquirido { get; set; }
            }

            [XmlType("CarCrdRotativoAtrasoDiario")]
            [XmlRoot(ElementName = "carCrdRotativoAtraso")]
            public class CarCrdRotativoAtraso : ICrdDiarioPessPreCartaoRotativo
            {
                [XmlAttribute(AttributeName = "txMedJuros")]
                public double TxMedJuros { get; set; }

                [XmlAttribute(AttributeName = "txMedEncFiscais")]
                public double TxMedEncFiscais { get; set; }

                [XmlAttribute(AttributeName = "txMedEncOperacionais")]
                public double TxMedEncOperacionais { get; set; }

                [XmlAttribute(AttributeName = "txMinima")]
                public double TxMinima { get; set; }

                [XmlAttribute(AttributeName = "txMaxima")]
                public double TxMaxima { get; set; }

                [XmlAttribute(AttributeName = "vlrConcessoes")]
                public double VlrConcessoes { get; set; }

                [XmlAttribute(AttributeName = "qtdNovContratos")]
                public int QtdNovContratos { get; set; }

                [XmlAttribute(AttributeName = "sldCarAtiva")]
                public double SldCarAtiva { get; set; }

                [XmlAttribute(AttributeName = "sldCedido")]
                public double SldCedido { get; set; }

                [XmlAttribute(AttributeName = "sldAdquirido")]
                public double SldAdquirido { get; set; }
            }

            /// <summary>
            /// Carries no XmlType because its simple name occurs only inside Diario, so the default
            /// type name stays unique. If Mensal gains a class with this name, one of the two will
            /// need a distinct XmlType. Its attribute layout matches CrdPesNaoConsignado.
            /// </summary>
            [XmlRoot(ElementName = "carCrdParcelado")]
            public class CarCrdParcelado : ICrdDiarioPessPreComum
            {

                [XmlAttribute(AttributeName = "txMedJuros")]
                public string TxMedJuros { get; set; }

                [XmlAttribute(AttributeName = "txMedEncFiscais")]
                public string TxMedEncFiscais { get; set; }

                [XmlAttribute(AttributeName = "txMedEncOperacionais")]
                public string TxMedEncOperacionais { get; set; }

                [XmlAttribute(AttributeName = "vlrConcessoes")]
                public double VlrConcessoes { get; set; }

                [XmlAttribute(AttributeName = "przDecMedConcessoes")]
                public double PrzDecMedConcessoes { get; set; }

                [XmlAttribute(AttributeName = "sldCarAtiva")]
                public int SldCarAtiva { get; set; }

                [XmlAttribute(AttributeName = "sldCedido")]
                public int SldCedido { get; set; }

                [XmlAttribute(AttributeName = "sldAdquirido")]
                public int SldAdquirido { get; set; }
            }
        }

        /// <summary>
        /// CrdLivreDiario and CrdLivreMensal both map to element "crdLivre", so each carries a
        /// distinct XmlType name to keep the two types apart in one serializer.
        /// </summary>
        [XmlType("CrdLivreDiario")]
        [XmlRoot(ElementName = "crdLivre")]
        public class CrdLivreDiario
        {
            /// <summary>
            /// References the Diario nested type. This is why the two crdLivre classes cannot merge
            /// into one: each must point to its own branch's PesFisica.
            /// </summary>
            [XmlElement(ElementName = "pesFisica")]
            public Diario.PesFisica PesFisica { get; set; }
        }

        [XmlType("CrdLivreMensal")]
        [XmlRoot(ElementName = "crdLivre")]
        public class CrdLivreMensal
        {
            /// <summary>
            /// Mensal counterpart of the property above. The shared element name pesFisica resolves
            /// here to the type named PesFisicaMensal.
            /// </summary>
            [XmlElement(ElementName = "pesFisica")]
            public Mensal.PesFisica PesFisica { get; set; }
        }

        /// <summary>
        /// Written as a mensal element beside diario in a referencia. Its nested classes other than
        /// PesFisica carry no XmlType and keep their simple names, which remain unique because each
        /// Diario class that shares a name is renamed with a Diario suffix.
        /// </summary>
        [XmlRoot(ElementName = "mensal")]
        public class Mensal
        {
            [XmlElement(ElementName = "crdLivre")]
            public CrdLivreMensal CrdLivre { get; set; }

            /// <summary>
            /// Same shape as Diario.PesFisica, but typed to Mensal.Pre, so the product classes
            /// reached under mensal differ from those under diario.
            /// </summary>
            [XmlType("PesFisicaMensal")]
            [XmlRoot(ElementName = "pesFisica")]
            public class PesFisica
            {
                [XmlElement(ElementName = "pre")]
                public Pre Pre { get; set; }
            }

            /// <summary>
            /// Compared with Diario.Pre, this set adds carCrdComVista and lacks carCrdParcelado.
            /// Its properties are also declared in a different order, which changes the element
            /// sequence written.
            /// </summary>
            [XmlRoot(ElementName = "pre")]
            public class Pre
            {
                [XmlElement(ElementName = "chqEspecial")]
                public ChqEspecial ChqEspecial { get; set; }

                [XmlElement(ElementName = "crdPesConTraSetPublico")]
                public CrdPesConTraSetPublico CrdPesConTraSetPublico { get; set; }

                [XmlElement(ElementName = "crdPesConApoINSS")]
                public CrdPesConApoINSS CrdPesConApoINSS { get; set; }

                [XmlElement(ElementName = "carCrdRotativo")]
                public CarCrdRotativo CarCrdRotativo { get; set; }

                [XmlElement(ElementName = "carCrdRotativoNormal")]
                public CarCrdRotativoNormal CarCrdRotativoNormal { get; set; }

                [XmlElement(ElementName = "carCrdRotativoAtraso")]
                public CarCrdRotativoAtraso CarCrdRotativoAtraso { get; set; }

                [XmlElement(ElementName = "carCrdComVista")]
                public CarCrdComVista CarCrdComVista { get; set; }

                [XmlElement(ElementName = "crdPesNaoConsignado")]
                public CrdPesNaoConsignado CrdPesNaoConsignado { get; set; }
            }

            /// <summary>
            /// The Mensal product classes use a different attribute set from their Diario
            /// namesakes: sldBaiPrejuizo, the sldCarAte14, sldCarAte60, sldCarAte90 and
            /// sldCarMaior90 series, and przMedCarteira. All are double and so always written.
            /// </summary>
            [XmlRoot(ElementName = "chqEspecial")]
            public class ChqEspecial : ICrdMensalPessPreComum
            {
                [XmlAttribute(AttributeName = "sldBaiPrejuizo")]
                public double SldBaiPrejuizo { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte14")]
                public double SldCarAte14 { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte60")]
                public double SldCarAte60 { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte90")]
                public double SldCarAte90 { get; set; }
                [XmlAttribute(AttributeName = "sldCarMaior90")]
                public double SldCarMaior90 { get; set; }
                [XmlAttribute(AttributeName = "przMedCarteira")]
                public double PrzMedCarteira { get; set; }
            }

            /// <summary>
            /// Identical layout to ChqEspecial above. Each class here that implements
            /// ICrdMensalPessPreComum declares these same six double attributes.
            /// </summary>
            [XmlRoot(ElementName = "crdPesConTraSetPublico")]
            public class CrdPesConTraSetPublico : ICrdMensalPessPreComum
            {
                [XmlAttribute(AttributeName = "sldBaiPrejuizo")]
                public double SldBaiPrejuizo { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte14")]
                public double SldCarAte14 { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte60")]
                public double SldCarAte60 { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte90")]
                public double SldCarAte90 { get; set; }
                [XmlAttribute(AttributeName = "sldCarMaior90")]
                public double SldCarMaior90 { get; set; }
                [XmlAttribute(AttributeName = "przMedCarteira")]
                public double PrzMedCarteira { get; set; }
            }

            [XmlRoot(ElementName = "crdPesNaoConsignado")]
            public class CrdPesNaoConsignado : ICrdMensalPessPreComum
            {
                [XmlAttribute(AttributeName = "sldBaiPrejuizo")]
                public double SldBaiPrejuizo { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte14")]
                public double SldCarAte14 { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte60")]
                public double SldCarAte60 { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte90")]
                public double SldCarAte90 { get; set; }
                [XmlAttribute(AttributeName = "sldCarMaior90")]
                public double SldCarMaior90 { get; set; }
                [XmlAttribute(AttributeName = "przMedCarteira")]
                public double PrzMedCarteira { get; set; }
            }

            [XmlRoot(ElementName = "crdPesConApoINSS")]
            public class CrdPesConApoINSS : ICrdMensalPessPreComum
            {
                [XmlAttribute(AttributeName = "sldBaiPrejuizo")]
                public double SldBaiPrejuizo { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte14")]
                public double SldCarAte14 { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte60")]
                public double SldCarAte60 { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte90")]
                public double SldCarAte90 { get; set; }
                [XmlAttribute(AttributeName = "sldCarMaior90")]
                public double SldCarMaior90 { get; set; }
                [XmlAttribute(AttributeName = "przMedCarteira")]
                public double PrzMedCarteira { get; set; }
            }

            /// <summary>
            /// Under mensal, CarCrdRotativo takes the common six-attribute layout, unlike the
            /// Diario class of the same name, which holds rates, concessions and balances.
            /// </summary>
            [XmlRoot(ElementName = "carCrdRotativo")]
            public class CarCrdRotativo : ICrdMensalPessPreComum
            {
                [XmlAttribute(AttributeName = "sldBaiPrejuizo")]
                public double SldBaiPrejuizo { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte14")]
                public double SldCarAte14 { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte60")]
                public double SldCarAte60 { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte90")]
                public double SldCarAte90 { get; set; }
                [XmlAttribute(AttributeName = "sldCarMaior90")]
                public double SldCarMaior90 { get; set; }
                [XmlAttribute(AttributeName = "przMedCarteira")]
                public double PrzMedCarteira { get; set; }
            }

            /// <summary>
            /// Extends the common layout with qtdConAte14 through qtdConMaior90, all declared as
            /// double, so a fractional value reads back without error, unlike the int attributes in
            /// the Diario branch.
            /// </summary>
            [XmlRoot(ElementName = "carCrdRotativoNormal")]
            public class CarCrdRotativoNormal : ICrdMensalCarRotativo
            {
                [XmlAttribute(AttributeName = "sldBaiPrejuizo")]
                public double SldBaiPrejuizo { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte14")]
                public double SldCarAte14 { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte60")]
                public double SldCarAte60 { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte90")]
                public double SldCarAte90 { get; set; }
                [XmlAttribute(AttributeName = "sldCarMaior90")]
                public double SldCarMaior90 { get; set; }
                [XmlAttribute(AttributeName = "qtdConAte14")]
                public double QtdConAte14 { get; set; }
                [XmlAttribute(AttributeName = "qtdConAte60")]
                public double QtdConAte60 { get; set; }
                [XmlAttribute(AttributeName = "qtdConAte90")]
                public double QtdConAte90 { get; set; }
                [XmlAttribute(AttributeName = "qtdConMaior90")]
                public double QtdConMaior90 { get; set; }
                [XmlAttribute(AttributeName = "przMedCarteira")]
                public double PrzMedCarteira { get; set; }
            }

            /// <summary>
            /// Same ten attributes and interface as CarCrdRotativoNormal.
            /// </summary>
            [XmlRoot(ElementName = "carCrdRotativoAtraso")]
            public class CarCrdRotativoAtraso : ICrdMensalCarRotativo
            {
                [XmlAttribute(AttributeName = "sldBaiPrejuizo")]
                public double SldBaiPrejuizo { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte14")]
                public double SldCarAte14 { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte60")]
                public double SldCarAte60 { get; set; }
                [XmlAttribute(AttributeName = "sldCarAte90")]
                public double SldCarAte90 { get; set; }
                [XmlAttribute(AttributeName = "sldCarMaior90")]
                public double SldCarMaior90 { get; set; }
                [XmlAttribute(AttributeName = "qtdConAte14")]
                public double QtdConAte14 { get; set; }
                [XmlAttribute(AttributeName = "qtdConAte60")]
                public double QtdConAte60 { get; set; }
                [XmlAttribute(AttributeName = "qtdConAte90")]
                public double QtdConAte90 { get; set; }
                [XmlAttribute(AttributeName = "qtdConMaior90")]
                public double QtdConMaior90 { get; set; }
                [XmlAttribute(AttributeName = "przMedCarteira")]
                public double PrzMedCarteira { get; set; }
            }

            /// <summary>
            /// Exists only in the Mensal branch, implements no interface and holds two doubles that
            /// are always written. A fresh instance yields vlrConcessoes="0" and sldCarAtiva="0".
            /// </summary>
            [XmlRoot(ElementName = "carCrdComVista")]
            public class CarCrdComVista
            {
                [XmlAttribute(AttributeName = "vlrConcessoes")]
                public double VlrConcessoes { get; set; }
                [XmlAttribute(AttributeName = "sldCarAtiva")]
                public double SldCarAtiva { get; set; }
            }
        }

        /// <summary>
        /// XmlRoot supplies the element name only when an instance is serialized directly. When it
        /// is reached through Remessa3050.DocumentoTXB, the property name DocumentoTXB becomes the
        /// element name instead.
        /// </summary>
        [Serializable()]
        [XmlRoot(ElementName = "DocTXB")]
        public class DocTXB
        {
            /// <summary>
            /// Because XmlElement sits on a list, each item becomes a sibling referencia element
            /// with no wrapper element. A null or empty list writes none, and reading adds one item
            /// per referencia found.
            /// </summary>
            [XmlElement(ElementName = "referencia")]
            public List<Referencia> Referencia { get; set; }
            /// <summary>
            /// Held as a string, so the text goes out exactly as given; leading zeros in "00123"
            /// are kept, and null drops the attribute.
            /// </summary>
            [XmlAttribute(AttributeName = "cnpjInstituicao")]
            public string CnpjInstituicao { get; set; }
            /// <summary>
            /// A string rather than a DateTime, so no date formatting is applied; the caller
            /// supplies the text in its final form.
            /// </summary>
            [XmlAttribute(AttributeName = "dataBase")]
            public string DataBase { get; set; }
            /// <summary>
            /// An int, so the attribute is always written, as "0" when unset.
            /// </summary>
            [XmlAttribute(AttributeName = "indRemessa")]
            public int IndRemessa { get; set; }
            [XmlAttribute(AttributeName = "nmContato")]
            public string NmContato { get; set; }
            [XmlAttribute(AttributeName = "telContato")]
            public string TelContato { get; set; }
        }

        /// <summary>
        /// One entry of the DocTXB list: a dataRef attribute plus up to one diario and one mensal
        /// child.
        /// </summary>
        [Serializable()]
        [XmlRoot(ElementName = "referencia")]
        public class Referencia
        {
            /// <summary>
            /// Like dataBase, kept as text with no conversion, and omitted when null.
            /// </summary>
            [XmlAttribute(AttributeName = "dataRef")]
            public string DataRef { get; set; }
            /// <summary>
            /// Diario and Mensal are independent. Either may be null and is then omitted, and both
            /// may appear in the same referencia.
            /// </summary>
            [XmlElement(ElementName = "diario")]
            public Diario Diario { get; set; }
            [XmlElement(ElementName = "mensal")]
            public Mensal Mensal { get; set; }
        }

        /// <summary>
        /// XmlSerializer requires a public parameterless constructor. This one leaves DocumentoTXB
        /// null, so serializing a fresh instance yields a Remessa3050 element with no DocumentoTXB
        /// child.
        /// </summary>
        public Remessa3050()
        { }

        /// <summary>
        /// The outer class's only property, and the way into the nested types. Having no Xml
        /// attribute, it serializes under the element name DocumentoTXB.
        /// </summary>
        public DocTXB DocumentoTXB { get; set; }
    }
}
