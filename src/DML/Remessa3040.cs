/*
 * Defines the object model that XmlSerializer turns into a 3040 XML document. Doc3040 is the root
 * and holds repeated Cli elements, each with its Op children, plus repeated Agreg elements. Most
 * values are held as preformatted strings, so the serializer writes them exactly as the caller
 * built them. Properties marked XmlIgnore, such as the numeric day counts on Op, drive code but
 * never reach the XML. Op carries a Venc with a fixed set of band attributes. Agreg instead
 * carries a VencAgreg, which is filled by folding operations through Accumulate and writes its own
 * v-prefixed band attributes.
 */
namespace IXTEREN.Contabil.DML
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;
    using IXTEREN.Util.DML;

    public class Remessa3040
    {
        /// <summary>
        /// Doc3040 carries its own XmlRoot, so serializing Documento3040 directly yields a root
        /// element named Doc3040.
        /// </summary>
        public Doc3040 Documento3040 { get; set; }

        [Serializable()]
        [XmlRoot(ElementName = "Doc3040")]
        public class Doc3040
        {

            [XmlAttribute(AttributeName = "DtBase")]
            public string DtBase { get; set; }
            [XmlAttribute(AttributeName = "CNPJ")]
            public string CNPJ { get; set; }
            [XmlAttribute(AttributeName = "NomeResp")]
            public string NomeResp { get; set; }
            [XmlAttribute(AttributeName = "TelResp")]
            public string TelResp { get; set; }
            [XmlAttribute(AttributeName = "EmailResp")]
            public string EmailResp { get; set; }
            [XmlAttribute(AttributeName = "TpArq")]
            public string TpArq { get; set; }
            [XmlAttribute(AttributeName = "MetodDifTJE")]
            public string MetodDifTJE { get; set; }
            [XmlAttribute(AttributeName = "MetodApPE")]
            public string MetodApPE { get; set; }
            /// <summary>
            /// XmlSerializer always writes value-type attributes such as Remessa and TotalCli, so 0
            /// appears in the XML when they are not set.
            /// </summary>
            [XmlAttribute(AttributeName = "Remessa")]
            public int Remessa { get; set; }
            [XmlAttribute(AttributeName = "Parte")]
            public string Parte { get; set; }
            [XmlAttribute(AttributeName = "TotalCli")]
            public int TotalCli { get; set; }

            /// <summary>
            /// XmlElement on a list writes each item as a sibling Cli element directly under
            /// Doc3040, with no wrapping list element; a null list writes nothing.
            /// </summary>
            [XmlElement(ElementName = "Cli")]
            public List<Cli> Cli { get; set; }

            [XmlElement(ElementName = "Agreg")]
            public List<Agreg> Agreg { get; set; }
        }

        [XmlRoot(ElementName = "Agreg")]
        public class Agreg
        {

            [XmlAttribute(AttributeName = "NatuOp")]
            public string NatuOp { get; set; }
            [XmlAttribute(AttributeName = "Mod")]
            public string Mod { get; set; }
            [XmlAttribute(AttributeName = "OrigemRec")]
            public string OrigemRec { get; set; }
            [XmlAttribute(AttributeName = "VincME")]
            public string VincME { get; set; }
            [XmlAttribute(AttributeName = "FaixaVlr")]
            public string FaixaVlr { get; set; }
            [XmlAttribute(AttributeName = "Localiz")]
            public string Localiz { get; set; }
            [XmlAttribute(AttributeName = "TpCli")]
            public string TpCli { get; set; }
            /// <summary>
            /// Excluded from serialization, so it is never written to the Agreg element, whatever
            /// its value.
            /// </summary>
            [XmlIgnore]
            public string TpCtrl { get; set; }
            [XmlAttribute(AttributeName = "DesempOp")]
            public string DesempOp { get; set; }
            [XmlAttribute(AttributeName = "CaracEspecial")]
            public string CaracEspecial { get; set; }
            [XmlAttribute(AttributeName = "ProvConsttd")]
            public string ProvConsttd { get; set; }
            [XmlAttribute(AttributeName = "QtdOp")]
            public int QtdOp { get; set; }
            [XmlAttribute(AttributeName = "QtdCli")]
            public int QtdCli { get; set; }
            /// <summary>
            /// Uses the hand-written VencAgreg writer instead of the fixed attributes of Venc, so
            /// only bands that received values appear on the aggregate.
            /// </summary>
            [XmlElement(ElementName = "Venc")]
            public VencAgreg Venc { get; set; }
        }

        /// <summary>
        /// Holds one client with its operations; FatAnual is serialized by XmlSerializer's own
        /// invariant double formatting, while the other values are caller-formatted strings.
        /// </summary>
        [XmlRoot(ElementName = "Cli")]
        public class Cli
        {
            [XmlElement(ElementName = "Op")]
            public List<Op> Op { get; set; }
            [XmlAttribute(AttributeName = "Cd")]
            public string Cd { get; set; }
            [XmlAttribute(AttributeName = "Tp")]
            public string Tp { get; set; }
            [XmlAttribute(AttributeName = "Autorzc")]
            public string Autorzc { get; set; }
            [XmlAttribute(AttributeName = "PorteCli")]
            public string PorteCli { get; set; }
            [XmlAttribute(AttributeName = "IniRelactCli")]
            public string IniRelactCli { get; set; }
            [XmlAttribute(AttributeName = "FatAnual")]
            public double FatAnual { get; set; }
        }

        /// <summary>
        /// Holds one operation; its string attributes are written as given, and null strings are
        /// left out, so unset optional values do not appear.
        /// </summary>
        [XmlRoot(ElementName = "Op")]
        public class Op
        {
            [XmlAttribute(AttributeName = "IPOC")]
            public string IPOC { get; set; }
            [XmlAttribute(AttributeName = "Contrt")]
            public string Contrt { get; set; }
            [XmlAttribute(AttributeName = "Mod")]
            public string Mod { get; set; }
            [XmlAttribute(AttributeName = "Cosif")]
            public string Cosif { get; set; }
            [XmlAttribute(AttributeName = "OrigemRec")]
            public string OrigemRec { get; set; }
            [XmlAttribute(AttributeName = "Indx")]
            public string Indx { get; set; }
            [XmlAttribute(AttributeName = "PercIndx")]
            public string PercIndx { get; set; }
            [XmlAttribute(AttributeName = "VarCamb")]
            public string VarCamb { get; set; }
            [XmlAttribute(AttributeName = "CEP")]
            public string CEP { get; set; }
            [XmlAttribute(AttributeName = "TaxEft")]
            public string TaxEft { get; set; }
            [XmlAttribute(AttributeName = "DtContr")]
            public string DtContr { get; set; }
            [XmlAttribute(AttributeName = "VlrContr")]
            public string VlrContr { get; set; }
            [XmlAttribute(AttributeName = "NatuOp")]
            public string NatuOp { get; set; }
            [XmlAttribute(AttributeName = "DtVencOp")]
            public string DtVencOp { get; set; }
            [XmlAttribute(AttributeName = "ClassOp")]
            public string ClassOp { get; set; }
            [XmlAttribute(AttributeName = "ProvConsttd")]
            public string ProvConsttd { get; set; }
            /// <summary>
            /// This text is what reaches the XML; ObterFaixaEValor never parses it and reads only
            /// the numeric counts below, which are set separately.
            /// </summary>
            [XmlAttribute(AttributeName = "DiaAtraso")]
            public string DiaAtraso { get; set; }
            /// <summary>
            /// Read by VencAgreg.ObterFaixaEValor to pick a band; zero or negative means not
            /// overdue.
            /// </summary>
            [XmlIgnore]
            public int DiasAtrasoNum { get; set; }
            /// <summary>
            /// Read only when DiasAtrasoNum is zero or negative; any value of 30 or less, including
            /// negatives, falls in band 110.
            /// </summary>
            [XmlIgnore]
            public int DiasAVencerNum { get; set; }
            [XmlAttribute(AttributeName = "DtaProxParcela")]
            public string DtaProxParcela { get; set; }
            [XmlAttribute(AttributeName = "VlrProxParcela")]
            public string VlrProxParcela { get; set; }
            [XmlAttribute(AttributeName = "QtdParcelas")]
            public int QtdParcelas { get; set; }
            [XmlAttribute(AttributeName = "CaracEspecial")]
            public string CaracEspecial { get; set; }

            [XmlElement(ElementName = "Venc")]
            public Venc Venc { get; set; }
            [XmlElement(ElementName = "Gar")]
            public Gar Gar { get; set; }

            [XmlElement(ElementName = "Inf")]
            public List<Inf> Inf { get; set; }

            /// <summary>
            /// When left null, XmlSerializer writes no ContInstFinRes4966 element for the
            /// operation.
            /// </summary>
            [XmlElement(ElementName = "ContInstFinRes4966")]
            public ContInstFinRes4966 ContInstFinRes4966 { get; set; }
        }

        /// <summary>
        /// Fixed set of band attributes for a single operation; XmlSerializer omits a property left
        /// null, so only filled bands appear.
        /// </summary>
        [XmlRoot(ElementName = "Venc")]
        public class Venc
        {
            [XmlAttribute(AttributeName = "v20")]
            public string V20 { get; set; }
            [XmlAttribute(AttributeName = "v40")]
            public string V40 { get; set; }
            [XmlAttribute(AttributeName = "v60")]
            public string V60 { get; set; }
            [XmlAttribute(AttributeName = "v80")]
            public string V80 { get; set; }
            [XmlAttribute(AttributeName = "v110")]
            public string V110 { get; set; }
            [XmlAttribute(AttributeName = "v120")]
            public string V120 { get; set; }
            [XmlAttribute(AttributeName = "v130")]
            public string V130 { get; set; }
            [XmlAttribute(AttributeName = "v140")]
            public string V140 { get; set; }
            [XmlAttribute(AttributeName = "v150")]
            public string V150 { get; set; }
            [XmlAttribute(AttributeName = "v160")]
            public string V160 { get; set; }
            [XmlAttribute(AttributeName = "v165")]
            public string V165 { get; set; }
            [XmlAttribute(AttributeName = "v170")]
            public string V170 { get; set; }
            [XmlAttribute(AttributeName = "v175")]
            public string V175 { get; set; }
            [XmlAttribute(AttributeName = "v180")]
            public string V180 { get; set; }
            [XmlAttribute(AttributeName = "v190")]
            public string V190 { get; set; }
            [XmlAttribute(AttributeName = "v199")]
            public string V199 { get; set; }
            [XmlAttribute(AttributeName = "v205")]
            public string V205 { get; set; }
            [XmlAttribute(AttributeName = "v210")]
            public string V210 { get; set; }
            [XmlAttribute(AttributeName = "v220")]
            public string V220 { get; set; }
            [XmlAttribute(AttributeName = "v230")]
            public string V230 { get; set; }
            [XmlAttribute(AttributeName = "v240")]
            public string V240 { get; set; }
            [XmlAttribute(AttributeName = "v245")]
            public string V245 { get; set; }
            [XmlAttribute(AttributeName = "v250")]
            public string V250 { get; set; }
            [XmlAttribute(AttributeName = "v255")]
            public string V255 { get; set; }
            [XmlAttribute(AttributeName = "v260")]
            public string V260 { get; set; }
            [XmlAttribute(AttributeName = "v270")]
            public string V270 { get; set; }
            [XmlAttribute(AttributeName = "v280")]
            public string V280 { get; set; }
            [XmlAttribute(AttributeName = "v290")]
            public string V290 { get; set; }
            [XmlAttribute(AttributeName = "v310")]
            public string V310 { get; set; }
            [XmlAttribute(AttributeName = "v320")]
            public string V320 { get; set; }
            [XmlAttribute(AttributeName = "v330")]
            public string V330 { get; set; }

        }

        /// <summary>
        /// Sums operation values per maturity band for an aggregate and serializes them itself
        /// through IXmlSerializable; the element name comes from the XmlElement on Agreg.Venc.
        /// </summary>
        [XmlRoot(ElementName = "Venc")]
        public class VencAgreg : IXmlSerializable
        {
            //mantém a chave da faixa e o soma assim da para definir em outros localis como o schemea por ex
            Dictionary<string, double> m_valoresPorFaixa;

            /// <summary>
            /// en-US is used both to parse VlrContr and to write sums, so amounts use a dot decimal
            /// separator in both directions, e.g. "1234.5" parses to 1234.5 and is written as
            /// "1234.50".
            /// </summary>
            static readonly CultureInfo culture = new CultureInfo("en-US");
            public VencAgreg()
            {
                m_valoresPorFaixa = new Dictionary<string, double>();
            }

            /// <summary>
            /// Copies each entry into this instance's own dictionary, so later changes to the
            /// passed dictionary do not affect it.
            /// </summary>
            public VencAgreg(Dictionary<string, double> valoresPorFaixa) : this()
            {
                foreach (var item in valoresPorFaixa)
                {
                    this.m_valoresPorFaixa[item.Key] = item.Value;
                }
            }

            (string Faixa, double Valor) ObterFaixaEValor(Op pOperacao)
            {
                // Every branch below sets a band, so the empty start value is never returned: the
                // not-overdue ranges cover every int, the overdue ranges cover every int from 1
                // up, and the HH ranges cover every month count.
                string faixa = string.Empty;
                // A null VlrContr gives 0 through Convert, while text that is not a number throws
                // FormatException and stops the accumulation.
                double valor = Convert.ToDouble(pOperacao.VlrContr, culture);

                int diasAtraso = pOperacao.DiasAtrasoNum;
                int diasAVencer = pOperacao.DiasAVencerNum;

                // Not overdue, so the band follows days to maturity, e.g. 45 days gives 120, 400
                // days gives 160, and anything over 5400 gives 190.
                if (diasAtraso <= 0)
                {
                    if (diasAVencer <= 30) faixa = "110";
                    else if (diasAVencer >= 31 && diasAVencer <= 60) faixa = "120";
                    else if (diasAVencer >= 61 && diasAVencer <= 90) faixa = "130";
                    else if (diasAVencer >= 91 && diasAVencer <= 180) faixa = "140";
                    else if (diasAVencer >= 181 && diasAVencer <= 360) faixa = "150";
                    else if (diasAVencer >= 361 && diasAVencer <= 720) faixa = "160";
                    else if (diasAVencer >= 721 && diasAVencer <= 1080) faixa = "165";
                    else if (diasAVencer >= 1081 && diasAVencer <= 1440) faixa = "170";
                    else if (diasAVencer >= 1441 && diasAVencer <= 1800) faixa = "175";
                    else if (diasAVencer >= 1801 && diasAVencer <= 5400) faixa = "180";
                    else if (diasAVencer > 5400) faixa = "190";
                }

                // Class HH overrides any band chosen above, even when the operation is not
                // overdue, so this test must stay after the first block and outside the diasAtraso
                // >= 1 branch.
                if (pOperacao.ClassOp == "HH")
                {
                    // Converts days to whole months by dividing by 30.44 and truncating: 365 days
                    // gives 11.99, so 11 and band 310, while 400 days gives 13.14, so 13 and band
                    // 320; zero or negative day counts give 12 or fewer months and also land in
                    // 310.
                    int mesesEmAtraso = (int)(diasAtraso / 30.44);
                    if (mesesEmAtraso <= 12) faixa = "310";
                    else if (mesesEmAtraso <= 48) faixa = "320";
                    else if (mesesEmAtraso > 48) faixa = "330";
                }
                else if (diasAtraso >= 1)
                {
                    // Overdue and not HH, so the first block did not run and the band comes only
                    // from days late, e.g. 14 days gives 205, 15 gives 210 and 541 gives 290.
                    if (diasAtraso <= 14) faixa = "205";
                    else if (diasAtraso >= 15 && diasAtraso <= 30) faixa = "210";
                    else if (diasAtraso >= 31 && diasAtraso <= 60) faixa = "220";
                    else if (diasAtraso >= 61 && diasAtraso <= 90) faixa = "230";
                    else if (diasAtraso >= 91 && diasAtraso <= 120) faixa = "240";
                    else if (diasAtraso >= 121 && diasAtraso <= 150) faixa = "245";
                    else if (diasAtraso >= 151 && diasAtraso <= 180) faixa = "250";
                    else if (diasAtraso >= 181 && diasAtraso <= 240) faixa = "255";
                    else if (diasAtraso >= 241 && diasAtraso <= 300) faixa = "260";
                    else if (diasAtraso >= 301 && diasAtraso <= 360) faixa = "270";
                    else if (diasAtraso >= 361 && diasAtraso <= 540) faixa = "280";
                    else if (diasAtraso > 540) faixa = "290";
                }

                // The value is returned unrounded; it is rounded to two decimals only when
                // WriteXml formats the sum.
                return (faixa, valor);
            }


            /// <summary>
            /// Returns a new instance with the value added to its band and leaves this one
            /// unchanged, so the caller must keep the result, e.g. agreg.Venc =
            /// agreg.Venc.Accumulate(op); discarding it loses the sum.
            /// </summary>
            public VencAgreg Accumulate(Op pOperacao)
            {
                var (faixa, valor) = ObterFaixaEValor(pOperacao);
                Dictionary<string, double> novaFaixa = new Dictionary<string, double>(this.m_valoresPorFaixa);
                // A missing band yields 0 from TryGetValue, so the first operation starts the sum:
                // with {"110": 100} and an operation worth 50 due in 10 days the result is {"110":
                // 150}, while a 45-day one instead adds {"120": 50}.
                novaFaixa.TryGetValue(faixa, out double valueFromDictionary);
                novaFaixa[faixa] = valueFromDictionary + valor;

                return new VencAgreg(novaFaixa);
            }

            /// <summary>
            /// Returning null is the usual choice for IXmlSerializable; no schema is supplied.
            /// </summary>
            public XmlSchema GetSchema()
            {
                return null;
            }

            public void ReadXml(XmlReader reader)
            {
            }

            /// <summary>
            /// Writes one attribute per band in the dictionary's enumeration order, named v plus
            /// the band key, e.g. key "210" holding 1500.5 becomes v210="1500.50"; only attributes
            /// are written, on the element XmlSerializer has already opened.
            /// </summary>
            public void WriteXml(XmlWriter writer)
            {
                foreach (var item in m_valoresPorFaixa)
                {
                    writer.WriteAttributeString($"v{item.Key}", item.Value.ToString("F2", culture));
                }
            }
        }

        [XmlRoot(ElementName = "Gar")]
        public class Gar
        {
            [XmlAttribute(AttributeName = "Tp")]
            public string Tp { get; set; }
            [XmlAttribute(AttributeName = "VlrOrig")]
            public string VlrOrig { get; set; }

            /// <summary>
            /// Tp is fixed, and the amount is formatted with the current culture before any comma
            /// is replaced by a dot, so 1500.5 gives "1500.50" whether the culture uses a dot or a
            /// comma; F2 adds no group separators, so only the decimal comma is affected.
            /// </summary>
            public static Gar CreateDefaultFgts(double valorOriginal)
            {
                return new Gar()
                {
                    Tp = "0889",
                    VlrOrig = valorOriginal.ToString("F2").Replace(',', '.')
                };
            }
        }

        [XmlRoot(ElementName = "Inf")]
        public class Inf
        {
            [XmlAttribute(AttributeName = "Tp")]
            public string Tp { get; set; }
            [XmlAttribute(AttributeName = "Ident")]
            public string Ident { get; set; }
            [XmlAttribute(AttributeName = "Cd")]
            public string Cd { get; set; }
            [XmlAttribute(AttributeName = "Valor")]
            public double Valor { get; set; }
        }

        [XmlRoot(ElementName = "ContInstFinRes4966")]
        public class ContInstFinRes4966
        {
            [XmlAttribute(AttributeName = "ClasAtFin")]
            public string ClasAtFin { get; set; }
            [XmlAttribute(AttributeName = "CartProvMin")]
            public string CartProvMin { get; set; }
            [XmlAttribute(AttributeName = "VlrContBr")]
            public string VlrContBr { get; set; }
            [XmlAttribute(AttributeName = "EstInstFin")]
            public string EstInstFin { get; set; }
            [XmlAttribute(AttributeName = "TJE")]
            public string TJE { get; set; }
            [XmlAttribute(AttributeName = "PdEst1")]
            public string PdEst1 { get; set; }

            /// <summary>
            /// Has no XmlElement attribute, so it is written as a child element named after the
            /// property; a null Estagio is omitted.
            /// </summary>
            public Estagio Estagio { get; set; }
        }

        [XmlRoot(ElementName = "Estagio")]
        public class Estagio
        {
            /// <summary>
            /// These plain properties have no XML attributes, so Motivo and DtAlocacao become child
            /// elements of Estagio rather than attributes, unlike the scalar values of the other
            /// classes here.
            /// </summary>
            public string Motivo { get; set; }
            public string DtAlocacao { get; set; }
        }
    }
}
