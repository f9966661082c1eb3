/*
 * Runs stored procedures that load regulatory data, and turns the rows they return into remittance
 * objects for the daily and monthly 3050 reports, the 3040 report and the Cadastro Positivo
 * customer and credit-history layouts. Each Efetuar method only runs a load procedure and reports
 * success when it returns 0. Each Consultar method runs a query procedure, reads the first table
 * of the DataSet and hands its rows to the private fill helpers. The 3040 query groups consecutive
 * rows by client and splits the clients into individualized and aggregated lists;
 * AgregarClientes3040 then collapses the aggregated ones, using CalcularFaixaValor and
 * CalcularDesempOp. No state is kept between calls; the class only holds procedure names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Globalization;
using IXTEREN.Util.Tipos;

using IXTEREN.Util.DAL;
using IXTEREN.Util;
using IXTEREN.Back.DML.Modalidade;
using static IXTEREN.Contabil.DML.Remessa3050;
using static IXTEREN.Contabil.DML.TiposRegulatorios;
using static IXTEREN.Contabil.DML.CadastroPositivo.ACPO107;
using static IXTEREN.Contabil.DML.Remessa3040;
using IXTEREN.Contabil.DML.CadastroPositivo;
using IXTEREN.Contabil.DML;
using Cli = IXTEREN.Contabil.DML.Remessa3040.Cli;

namespace IXTEREN.Contabil.DAL {
    /// <summary>
    /// Dispatcher da camada DAL para o IXTEREN.Net.Contabil.
    /// </summary>
    internal class DispatcherRegulatorios : DispatcherBaseJD {

        /// <summary>
        /// Load procedures, run through AcessoTabelasJD.ExecutarRequisicao; the query procedures
        /// below are read through ObterRegistros. The name is the only link to the database, so
        /// renaming a procedure means changing it here.
        /// </summary>
        private const string PROC_CONTABIL_CARGA_INTEGRACAO_3050_DIARIO = "JD_SP_CONTABIL_CARGA_INT_3050_DIARIO_V5";
        private const string PROC_CONTABIL_CARGA_INTEGRACAO_CADASTRO_POSITIVO = "JD_SP_CONTABIL_CARGA_INT_CADASTRO_POSITIVO";
        private const string PROC_CONTABIL_CARGA_INTEGRACAO_3050_MENSAL = "JD_SP_CONTABIL_CARGA_INT_3050_MENSAL_V7";

        private const string PROC_CONTABIL_CONSULTAR_CARGA_3050_DIARIO = "JD_SP_CONTABIL_CONSULTAR_CARGA_3050_DIARIO";
        private const string PROC_CONTABIL_CONSULTAR_CARGA_3050_MENSAL = "JD_SP_CONTABIL_CONSULTAR_CARGA_3050_MENSAL";

        private const string PROC_CONTABIL_CONSULTAR_CARGA_3040 = "JD_SP_CONTABIL_CONSULTAR_CARGA_3040_V5";
        private const string PROC_CONTABIL_CARGA_INTEGRACAO_3040_CLIENTE = "JD_SP_CONTABIL_CARGA_INT_3040_CLIENTE_V5";
        private const string PROC_CONTABIL_CARGA_INTEGRACAO_3040_OPERACAO = "JD_SP_CONTABIL_CARGA_INT_3040_OPERACAO_V22";
        private const string PROC_CONTABIL_CONSULTA_CADASTRO_CLIENTE = "JD_SP_CONTABIL_CONSULTAR_CADASTRO_CLIENTE_V2";
        private const string PROC_CONTABIL_CONSULTA_HISTORICO_CLIENTE = "JD_SP_CONTABIL_CONSULTAR_HISTORICO_CLIENTE_V6";

        #region CARGA 3050

        /// <summary>
        /// Runs the daily 3050 load for the reference date and process number. A return code of 0
        /// counts as success and any other code as failure; the result of the load is not read
        /// here.
        /// </summary>
        public bool EfetuarCarga3050_CargaDiaria(DateTime pDataReferencia, int pNroProcesso) {
            object[] lParametros = new object[] { pDataReferencia, pNroProcesso };
            return AcessoTabelasJD.ExecutarRequisicao(PROC_CONTABIL_CARGA_INTEGRACAO_3050_DIARIO, ref lParametros, 600) == 0;
        }

        public bool EfetuarCarga3050_CargaMensal(DateTime pDataReferencia, int pNroProcesso) {
            object[] lParametros = new object[] { pDataReferencia, pNroProcesso };
            return AcessoTabelasJD.ExecutarRequisicao(PROC_CONTABIL_CARGA_INTEGRACAO_3050_MENSAL, ref lParametros, 600) == 0;
        }

        /// <summary>
        /// Returns null when the first table has no rows, so callers must check for null before
        /// reading CrdLivre. Otherwise the nested CrdLivre.PesFisica.Pre chain is created up front
        /// so each row can assign its own slot.
        /// </summary>
        public Diario ConsultarCarga_3050_Diario(DateTime pDataReferencia) {

            object[] lParametros = new object[] { pDataReferencia };
            DataSet lDS = AcessoTabelasJD.ObterRegistros(PROC_CONTABIL_CONSULTAR_CARGA_3050_DIARIO, ref lParametros);

            int lQtdRegistros = lDS.Tables[0].Rows.Count;
            if (lQtdRegistros <= 0) return null;
            Diario lRemessa = new Diario();
            lRemessa.CrdLivre = new CrdLivreDiario();
            lRemessa.CrdLivre.PesFisica = new Diario.PesFisica();
            lRemessa.CrdLivre.PesFisica.Pre = new Diario.Pre();

            //Para cada linha de retorno... (OC+IP)


            for (int linha = 0; linha < lQtdRegistros; linha++) {

                DataRow lDr = lDS.Tables[0].Rows[linha];
                // Enum.Parse accepts either the member name or its numeric text from INTPCREDITO
                // and throws on an unknown name. If two rows have the same credit type, the later
                // row overwrites the earlier one, because each case assigns a single property.
                switch ((TipoOpeCrePesFis3050)Enum.Parse(typeof(TipoOpeCrePesFis3050), lDr["INTPCREDITO"].ToString())) {

                    // Cheque especial and cash card purchases are read but left out of the daily
                    // remittance; those rows only reach a break.
                    case TipoOpeCrePesFis3050.ChequeEspecial:
                        break;

                    case TipoOpeCrePesFis3050.CartaoDeCreditoComprasAVista:
                        break;

                    case TipoOpeCrePesFis3050.CreditoPessoalNaoConsignado:
                        lRemessa.CrdLivre.PesFisica.Pre.CrdPesNaoConsignado = Preencher_CrdPesPreComumDiario<Diario.CrdPesNaoConsignado>(lDr);
                        break;

                    case TipoOpeCrePesFis3050.CreditoPessoalConsignadoParaTrabalhadoresSetorPublico:
                        lRemessa.CrdLivre.PesFisica.Pre.CrdPesConTraSetPublico = Preencher_CrdPesPreComumDiario<Diario.CrdPesConTraSetPublico>(lDr);
                        break;

                    case TipoOpeCrePesFis3050.CreditoPessoalConsignadoParaAposentadosPensionistasINSS:
                        lRemessa.CrdLivre.PesFisica.Pre.CrdPesConApoINSS = Preencher_CrdPesPreComumDiario<Diario.CrdPesConApoINSS>(lDr);
                        break;

                    case TipoOpeCrePesFis3050.CartaoDeCreditoRotativoEmAtraso:
                        // In the daily report, the overdue and normal revolving-card types use the
                        // helper that also fills the min/max rate and new-contract count. The
                        // plain revolving type uses the card helper without those fields.
                        lRemessa.CrdLivre.PesFisica.Pre.CarCrdRotativoAtraso = Preencher_CrdPesPreCartaoRotativoDiario<Diario.CarCrdRotativoAtraso>(lDr);
                        break;

                    case TipoOpeCrePesFis3050.CartaoDeCreditoRotativo:
                        lRemessa.CrdLivre.PesFisica.Pre.CarCrdRotativo = Preencher_CrdPesPreCartaoDiario<Diario.CarCrdRotativo>(lDr);
                        break;

                    case TipoOpeCrePesFis3050.CartaoDeCreditoRotativoEmCursoNormal:
                        lRemessa.CrdLivre.PesFisica.Pre.CarCrdRotativoNormal = Preencher_CrdPesPreCartaoRotativoDiario<Diario.CarCrdRotativoNormal>(lDr);
                        break;

                    case TipoOpeCrePesFis3050.CartaoDeCreditoParcelado:
                        lRemessa.CrdLivre.PesFisica.Pre.CarCrdParcelado = Preencher_CrdPesPreComumDiario<Diario.CarCrdParcelado>(lDr);
                        break;


                    default:
                        break;
                }

            }

            return lRemessa;
        }

        /// <summary>
        /// Mirrors the daily query and likewise returns null on an empty result. The mapping
        /// differs, though: here the instalment card type is skipped, plain revolving uses the
        /// common monthly helper, and the normal and overdue revolving types use the helper that
        /// also fills the contract counts per arrears band.
        /// </summary>
        public Mensal ConsultarCarga_3050_Mensal(DateTime pDataReferencia) {

            object[] lParametros = new object[] { pDataReferencia };
            DataSet lDS = AcessoTabelasJD.ObterRegistros(PROC_CONTABIL_CONSULTAR_CARGA_3050_MENSAL, ref lParametros);

            int lQtdRegistros = lDS.Tables[0].Rows.Count;
            if (lQtdRegistros <= 0) return null;
            Mensal lRemessa = new Mensal();
            lRemessa.CrdLivre = new CrdLivreMensal();
            lRemessa.CrdLivre.PesFisica = new Mensal.PesFisica();
            lRemessa.CrdLivre.PesFisica.Pre = new Mensal.Pre();

            //Para cada linha de retorno... 
            for (int linha = 0; linha < lQtdRegistros; linha++) {
                DataRow lDr = lDS.Tables[0].Rows[linha];
                switch ((TipoOpeCrePesFis3050)Enum.Parse(typeof(TipoOpeCrePesFis3050), lDr["INTPCREDITO"].ToString())) {

                    case TipoOpeCrePesFis3050.ChequeEspecial:
                        break;

                    case TipoOpeCrePesFis3050.CartaoDeCreditoParcelado:
                        break;

                    case TipoOpeCrePesFis3050.CartaoDeCreditoComprasAVista:
                        break;

                    case TipoOpeCrePesFis3050.CreditoPessoalNaoConsignado:
                        lRemessa.CrdLivre.PesFisica.Pre.CrdPesNaoConsignado = Preencher_CrdPesPreComumMensal<Mensal.CrdPesNaoConsignado>(lDr);
                        break;

                    case TipoOpeCrePesFis3050.CreditoPessoalConsignadoParaTrabalhadoresSetorPublico:
                        lRemessa.CrdLivre.PesFisica.Pre.CrdPesConTraSetPublico = Preencher_CrdPesPreComumMensal<Mensal.CrdPesConTraSetPublico>(lDr);
                        break;

                    case TipoOpeCrePesFis3050.CreditoPessoalConsignadoParaAposentadosPensionistasINSS:
                        lRemessa.CrdLivre.PesFisica.Pre.CrdPesConApoINSS = Preencher_CrdPesPreComumMensal<Mensal.CrdPesConApoINSS>(lDr);
                        break;

                    case TipoOpeCrePesFis3050.CartaoDeCreditoRotativo:
                        lRemessa.CrdLivre.PesFisica.Pre.CarCrdRotativo = Preencher_CrdPesPreComumMensal<Mensal.CarCrdRotativo>(lDr);
                        break;

                    case TipoOpeCrePesFis3050.CartaoDeCreditoRotativoEmCursoNormal:
                        lRemessa.CrdLivre.PesFisica.Pre.CarCrdRotativoNormal = Preencher_CrdCarRotativoMensal<Mensal.CarCrdRotativoNormal>(lDr);
                        break;

                    case TipoOpeCrePesFis3050.CartaoDeCreditoRotativoEmAtraso:
                        lRemessa.CrdLivre.PesFisica.Pre.CarCrdRotativoAtraso = Preencher_CrdCarRotativoMensal<Mensal.CarCrdRotativoAtraso>(lDr);
                        break;

                    default:
                        break;
                }
            }

            return lRemessa;
        }

        #endregion

        #region CARGA 3040

        /// <summary>
        /// Runs the 3040 client load. Like the operation load below, it only reports whether the
        /// procedure returned 0.
        /// </summary>
        public bool EfetuarCarga3040_Cliente(DateTime pDataReferencia, int pNroProcesso) {
            object[] lParametros = new object[] { pDataReferencia, pNroProcesso };
            return AcessoTabelasJD.ExecutarRequisicao(PROC_CONTABIL_CARGA_INTEGRACAO_3040_CLIENTE, ref lParametros, 600) == 0;
        }

        public bool EfetuarCarga3040_Operacao(DateTime pDataReferencia, int pNroProcesso) {
            object[] lParametros = new object[] { pDataReferencia, pNroProcesso };
            return AcessoTabelasJD.ExecutarRequisicao(PROC_CONTABIL_CARGA_INTEGRACAO_3040_OPERACAO, ref lParametros, 600) == 0;
        }

        /// <summary>
        /// Returns (null, null) when the query yields no rows. Otherwise it returns the
        /// individualized clients together with an aggregated list, which is empty rather than null
        /// when no client qualifies for aggregation. Rows must arrive ordered by client code,
        /// because a client is closed when the code changes; a client whose rows are not contiguous
        /// ends up as two Cli entries.
        /// </summary>
        public (List<Cli> operacoesIndividualizadas, List<Agreg> operacoesAgregadas)
            ConsultarCarga_3040(DateTime pDataReferencia, bool impedeConsolidacao3040) {

            object[] lParametros = new object[] { pDataReferencia };
            DataSet lDS = AcessoTabelasJD.ObterRegistros(PROC_CONTABIL_CONSULTAR_CARGA_3040, ref lParametros);

            var lQtdRegistros = lDS.Tables[0].Rows.Count;
            if (lQtdRegistros <= 0) {
                return (null, null);
            }

            var remessasOperacoesIndividualizadas = new List<Cli>();
            var clientesParaConsolidarOperacoes = new List<Cli>();
            // remessaCliente, clienteAtual and totalOperacoesCliente carry the client currently
            // being built across loop iterations. The running total is the sum of INVLRCONTR over
            // that client's rows.
            Cli remessaCliente = null;
            var clienteAtual = string.Empty;
            var cpfClienteSemFormatacao = string.Empty;
            double totalOperacoesCliente = 0;

            //Para cada Cliente...
            for (var linha = 0; linha < lQtdRegistros; linha++) {
                var dr = lDS.Tables[0].Rows[linha];
                cpfClienteSemFormatacao = dr["CODCLIENTE"].ToString();
                dr["CODCLIENTE"] = cpfClienteSemFormatacao.OnlyNumber();
                //Se trocou cliente...
                if (clienteAtual != dr["CODCLIENTE"].ToString()) {
                    //Se já tem cliente, adicionar na lista de clientes.
                    if (remessaCliente != null) {
                        // The client just closed goes to the individualized list when its summed
                        // contract value reaches 200, or when consolidation is blocked. For
                        // example, operations of 150 and 80 add up to 230 and stay individualized,
                        // while a single 120 goes to aggregation. The non-short-circuit |
                        // evaluates both sides, which has no side effect here.
                        if (totalOperacoesCliente >= 200 | impedeConsolidacao3040) {
                            remessasOperacoesIndividualizadas.Add(remessaCliente);
                        } else {
                            clientesParaConsolidarOperacoes.Add(remessaCliente);
                        }
                    }
                    // The total is reset before the new client's first row is added. Without the
                    // reset, one client's value would decide another client's list.
                    totalOperacoesCliente = 0;
                    clienteAtual = dr["CODCLIENTE"].ToString();
                    remessaCliente = new Cli {
                        Cd = dr["CODCLIENTE"].ToString(),
                        PorteCli = dr["INPORTE"].ToString(),
                        Tp = "1",
                        Autorzc = "N",
                        IniRelactCli = Convert.ToDateTime(dr["ININIRELACTCLI"]).ToString("yyyy-MM-dd"),
                        FatAnual = Convert.ToDouble(dr["INFATANUAL"]),
                        Op = new List<Op>()
                    };
                }
                var vlrContrto = Convert.ToDouble(dr["INVLRCONTR"]);
                totalOperacoesCliente += vlrContrto;

                // MOTPPROD is optional: when the column is absent, an empty string is passed to
                // the product-type conversion. The resulting type drives both the modality mapping
                // and the FGTS guarantee check further down.
                var tipoProduto = TiposBackExtensions.StrToTipoProdutoModalidate(dr.ExisteCampo("MOTPPROD") ? Convert.ToString(dr["MOTPPROD"]) : string.Empty);
                var remessaOperacao = new Op {
                    IPOC = dr["INIPOC"].ToString(),
                    Contrt = dr["CODCONTRATO"].ToString(),
                    Mod = tipoProduto.ToModalidadeOperacao(dr["INMODALIDADE"].ToString()),
                    CEP = dr["INCEP"].ToString(),
                    OrigemRec = dr["INORIGEMREC"].ToString(),
                    Indx = dr["ININDX"].ToString(),
                    PercIndx = Convert.ToDouble(dr["INPERCINDX"]).ToString("F2").Replace(',', '.'),
                    VarCamb = Convert.ToDouble(dr["INVARCAMB"]).ToString(),
                    TaxEft = Convert.ToDouble(dr["INTAXEFT"]).ToString("F7").Replace(',', '.'),
                    DtContr = Convert.ToDateTime(dr["INDTCONTR"]).ToString("yyyy-MM-dd"),
                    VlrContr = Convert.ToDouble(dr["INVLRCONTR"]).ToString("F2").Replace(',', '.'),
                    NatuOp = dr["INNATUOP"].ToString(),
                    ClassOp = dr["INCLASSOP"].ToString(),
                    DtVencOp = Convert.ToDateTime(dr["INDTVENCOP"]).ToString("yyyy-MM-dd"),
                    ProvConsttd = Convert.ToDouble(dr["INPROVCONSTTD"]).ToString("F2").Replace(',', '.'),
                    DiasAtrasoNum = Convert.ToInt32(dr["INDIAATRASO"]),
                    DiasAVencerNum = (int)Convert.ToDateTime(dr["INDTVENCOP"]).Subtract(pDataReferencia).TotalDays,
                };

                // The digits-only code replaces the formatted one inside the IPOC, so the
                // operation key matches the stripped client code written to Cd.
                remessaOperacao.IPOC = remessaOperacao.IPOC.Replace(cpfClienteSemFormatacao, clienteAtual);
                // The double versions are used for the bucketing below. The int versions above are
                // only stored on the operation.
                var diasAtraso = Convert.ToDouble(dr["INDIAATRASO"]);
                var diasAVencer = Convert.ToDateTime(dr["INDTVENCOP"]).Subtract(pDataReferencia).TotalDays;

                // Venc is always created, so that every later bucket assignment, including the HH
                // months branch, has an object to write to.
                remessaOperacao.Venc = new Venc();
                // Only operations not in arrears get instalment data and a maturity bucket; DBNull
                // next-instalment fields become null. For example, an operation due in 75 days
                // falls in the 61–90 range and its contract value goes to V130.
                if (diasAtraso <= 0) {
                    remessaOperacao.QtdParcelas = Convert.ToInt32(dr["INQTDPARC"].ToString());
                    remessaOperacao.DtaProxParcela = dr["INDTPROXPARC"] == DBNull.Value ? null : Convert.ToDateTime(dr["INDTPROXPARC"]).ToString("yyyy-MM-dd");
                    remessaOperacao.VlrProxParcela = dr["INVLRPROXPARC"] == DBNull.Value ? null : Convert.ToDouble(dr["INVLRPROXPARC"]).ToString("F2").Replace(',', '.');

                    if (diasAVencer <= 30) {
                        remessaOperacao.Venc.V110 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAVencer >= 31 && diasAVencer <= 60) {
                        remessaOperacao.Venc.V120 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAVencer >= 61 && diasAVencer <= 90) {
                        remessaOperacao.Venc.V130 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAVencer >= 91 && diasAVencer <= 180) {
                        remessaOperacao.Venc.V140 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAVencer >= 181 && diasAVencer <= 360) {
                        remessaOperacao.Venc.V150 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAVencer >= 361 && diasAVencer <= 720) {
                        remessaOperacao.Venc.V160 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAVencer >= 721 && diasAVencer <= 1080) {
                        remessaOperacao.Venc.V165 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAVencer >= 1081 && diasAVencer <= 1440) {
                        remessaOperacao.Venc.V170 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAVencer >= 1441 && diasAVencer <= 1800) {
                        remessaOperacao.Venc.V175 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAVencer >= 1801 && diasAVencer <= 5400) {
                        remessaOperacao.Venc.V180 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAVencer > 5400) {
                        remessaOperacao.Venc.V190 = vlrContrto.ToString("F2").Replace(',', '.');
                    }
                }

                // DiaAtraso is set only from one day late. Up-to-date operations leave it unset
                // instead of writing "0".
                if (diasAtraso >= 1) {
                    remessaOperacao.DiaAtraso = diasAtraso.ToString();
                }

                // Class HH is bucketed by months late, with 30.44 days per month. For example, 400
                // days gives 13.14, truncated to 13, which goes to V320. Because of the else-if,
                // HH operations never get a V2xx days bucket. An HH operation with zero days late
                // gets V310 in addition to the maturity bucket set above.
                if (remessaOperacao.ClassOp == "HH") {

                    var mesesAtraso = (int)(diasAtraso / 30.44);

                    if (mesesAtraso <= 12) {
                        remessaOperacao.Venc.V310 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (mesesAtraso <= 48) {
                        remessaOperacao.Venc.V320 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (mesesAtraso > 48) {
                        remessaOperacao.Venc.V330 = vlrContrto.ToString("F2").Replace(',', '.');
                    }
                } else if (diasAtraso >= 1) {
                    // The day bands are inclusive on both ends. For example, 45 days late falls in
                    // 31–60 and sets V220, and 600 days is over 540 and sets V290.
                    if (diasAtraso <= 14) {
                        remessaOperacao.Venc.V205 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAtraso >= 15 && diasAtraso <= 30) {
                        remessaOperacao.Venc.V210 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAtraso >= 31 && diasAtraso <= 60) {
                        remessaOperacao.Venc.V220 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAtraso >= 61 && diasAtraso <= 90) {
                        remessaOperacao.Venc.V230 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAtraso >= 91 && diasAtraso <= 120) {
                        remessaOperacao.Venc.V240 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAtraso >= 121 && diasAtraso <= 150) {
                        remessaOperacao.Venc.V245 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAtraso >= 151 && diasAtraso <= 180) {
                        remessaOperacao.Venc.V250 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAtraso >= 181 && diasAtraso <= 240) {
                        remessaOperacao.Venc.V255 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAtraso >= 241 && diasAtraso <= 300) {
                        remessaOperacao.Venc.V260 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAtraso >= 301 && diasAtraso <= 360) {
                        remessaOperacao.Venc.V270 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAtraso >= 361 && diasAtraso <= 540) {
                        remessaOperacao.Venc.V280 = vlrContrto.ToString("F2").Replace(',', '.');
                    } else if (diasAtraso > 540) {
                        remessaOperacao.Venc.V290 = vlrContrto.ToString("F2").Replace(',', '.');
                    }
                }

                // Fixed classification values are filled from the gross value and the effective
                // rate. TJE reuses INTAXEFT with two decimals while TaxEft keeps seven, so
                // 0.0123456 becomes "0.01" here and "0.0123456" above.
                remessaOperacao.ContInstFinRes4966 = new ContInstFinRes4966 {
                    ClasAtFin = "1",
                    CartProvMin = "C5",
                    VlrContBr = Convert.ToDouble(dr["INVLRBRUTO"]).ToString("F2").Replace(',', '.'),
                    TJE = Convert.ToDouble(dr["INTAXEFT"]).ToString("F2").Replace(',', '.'),
                    PdEst1 = "S"
                };

                //Se contrato estiver em atraso e com saldo = Atrasado
                if (diasAtraso > 0 && vlrContrto > 0)
                    remessaOperacao.CaracEspecial = "19";

                // FGTS products get a default guarantee built from INVLRGARORIG when the row has
                // that column. Without the column, the original guarantee value passed along is 0.
                if (tipoProduto.IsFgts()) {
                    //busca o valor garantia original
                    double valorGarantiaOriginal = 0;
                    if (dr.ExisteCampo("INVLRGARORIG")) {
                        valorGarantiaOriginal = Convert.ToDouble(dr["INVLRGARORIG"]);
                    }
                    remessaOperacao.Gar = Gar.CreateDefaultFgts(valorGarantiaOriginal);
                }

                //Adicionar essa operação na lista de operações do cliente
                remessaCliente.Op.Add(remessaOperacao);
            }

            //Corrige bug de o último cliente não vir na lista.
            if (remessaCliente != null) {
                if (totalOperacoesCliente >= 200 | impedeConsolidacao3040) {
                    remessasOperacoesIndividualizadas.Add(remessaCliente);
                } else {
                    clientesParaConsolidarOperacoes.Add(remessaCliente);
                }
            }

            // Only clients below the value threshold are collapsed into Agreg rows. The
            // individualized list is returned as built.
            var operacoesRemessasAgregadas = AgregarClientes3040(clientesParaConsolidarOperacoes);

            return (remessasOperacoesIndividualizadas, operacoesRemessasAgregadas);
        }

        /// <summary>
        /// Flattens every client's operations into (client, operation) pairs and groups them by
        /// nature, modality, resource origin, value band, client type, performance band and special
        /// characteristic. Each group becomes one Agreg with fixed VincME and Localiz. Its
        /// ProvConsttd is the sum of the group's provisions, QtdOp counts distinct contract
        /// numbers, QtdCli counts distinct client codes, and Venc is folded through
        /// VencAgreg.Accumulate.
        /// </summary>
        private List<Agreg> AgregarClientes3040(List<Cli> pClientes) {
            
            // en-US parses the dot-decimal strings written during the 3040 read, so "1234.50" is
            // read as 1234.5. The same culture formats the summed provision.
            var culture = new CultureInfo("en-US");
            
            // An empty input gives an empty list rather than null, so callers can always enumerate
            // the aggregated result.
            if (pClientes.Count == 0) {
                return new List<Agreg>();
            }

            return
                pClientes
                    .SelectMany(
                        c => c.Op,
                        (c, o) => new { c, o })
                    .GroupBy(
                        x => new {
                            x.o.NatuOp,
                            x.o.Mod,
                            x.o.OrigemRec,
                            FaixaVlr = CalcularFaixaValor(x.o.VlrContr, culture),
                            TpCli = x.c.Tp,
                            DesempOp = CalcularDesempOp(x.o),
                            x.o.CaracEspecial
                        },
                        x => (x.o, x.c))
                    .Select(opGroup => new Agreg {
                        NatuOp = opGroup.Key.NatuOp,
                        Mod = opGroup.Key.Mod,
                        OrigemRec = opGroup.Key.OrigemRec,
                        VincME = "N",
                        FaixaVlr = opGroup.Key.FaixaVlr,
                        Localiz = "10058",
                        TpCli = opGroup.Key.TpCli,
                        TpCtrl = string.Empty,
                        DesempOp = opGroup.Key.DesempOp,
                        CaracEspecial = opGroup.Key.CaracEspecial,
                        ProvConsttd = opGroup
                            .Sum(og => Convert.ToDouble(og.o.ProvConsttd, culture))
                            .ToString(culture),
                        QtdOp = opGroup
                            .Select(og => og.o.Contrt)
                            .Distinct()
                            .Count(),
                        QtdCli = opGroup
                            .Select(og => og.c.Cd)
                            .Distinct()
                            .Count(),
                        Venc = opGroup
                            .Select(og => og.o)
                            .Aggregate(new VencAgreg(), (acc, op) => acc.Accumulate(op))
                        })
                    .ToList();
        }

        /// <summary>
        /// Maps a contract value to a band, with lower bounds inclusive and upper bounds exclusive.
        /// For example, 99.99 gives "1", 100 gives "2", 750 gives "3" and 5000 gives "5". Zero or
        /// negative values give an empty string, which then acts as its own grouping key.
        /// </summary>
        private string CalcularFaixaValor(string pValor, IFormatProvider pFormatProvider) {
            var valor = Convert.ToDouble(pValor, pFormatProvider);
            if (valor > 0 && valor < 100) {
                return "1";
            } else if (valor >= 100 && valor < 500) {
                return "2";
            } else if (valor >= 500 && valor < 1000) {
                return "3";
            } else if (valor >= 1000 && valor < 5000) {
                return "4";
            } else if (valor >= 5000) {
                return "5";
            } else {
                return string.Empty;
            }
        }

        /// <summary>
        /// Bands days late into performance codes, with exclusive upper bounds. For example, 14
        /// gives "01", 15 gives "02", 45 gives "03" and 91 or more gives "05". Zero and negative
        /// values, which are operations not yet due, also give "01".
        /// </summary>
        private string CalcularDesempOp(Op pOperacao) {
            var diasAtraso = pOperacao.DiasAtrasoNum;
            if (diasAtraso < 15) {
                return "01";
            } else if (diasAtraso >= 15 && diasAtraso < 31) {
                return "02";
            } else if (diasAtraso >= 31 && diasAtraso < 61) {
                return "03";
            } else if (diasAtraso >= 61 && diasAtraso < 91) {
                return "04";
            } else {
                return "05";
            }
        }

        #endregion

        #region Cadastro Positivo

        /// <summary>
        /// Runs the Cadastro Positivo load for the reference date; only a return code of 0 counts
        /// as success.
        /// </summary>
        public bool EfetuarCargaCadastroPositivo(DateTime pDataReferencia) {
            object[] lParametros = new object[] { pDataReferencia };
            return AcessoTabelasJD.ExecutarRequisicao(PROC_CONTABIL_CARGA_INTEGRACAO_CADASTRO_POSITIVO, ref lParametros, 600) == 0;
        }

        /// <summary>
        /// Returns null, not an empty list, when the query finds no customers. Otherwise each row
        /// becomes one ACPO107 client.
        /// </summary>
        public List<IXTEREN.Contabil.DML.CadastroPositivo.ACPO107.Cli> ConsultarDadosCadastrais(DateTime pDataReferencia) {

            object[] lParametros = new object[] { pDataReferencia };
            DataSet lDS = AcessoTabelasJD.ObterRegistros(PROC_CONTABIL_CONSULTA_CADASTRO_CLIENTE, ref lParametros);
            if (lDS.Tables[0].Rows.Count <= 0) return null;

            return Preencher_DadosCadastraisCliente(lDS.Tables[0].Rows);
        }

        /// <summary>
        /// The format's default value is sent to the procedure as its second parameter, so the rows
        /// returned can depend on the format. The same format then decides how ComandoOperacao is
        /// filled.
        /// </summary>
        public List<IXTEREN.Contabil.DML.CadastroPositivo.ACPO111.Cli> ConsultarHistoricoCreditoCliente(DateTime pDataReferencia, Parametros parametrosContabil, RemessaCadastroPositivo.Formato pFormatoRemessa = RemessaCadastroPositivo.Formato.Completo) {

            object[] lParametros = new object[] { pDataReferencia, pFormatoRemessa.ToDefaultValue() };
            DataSet lDS = AcessoTabelasJD.ObterRegistros(PROC_CONTABIL_CONSULTA_HISTORICO_CLIENTE, ref lParametros);

            if (lDS.Tables[0].Rows.Count <= 0) return null;

            return Preencher_HistoricoCliente(lDS.Tables[0].Rows, pDataReferencia, parametrosContabil, pFormatoRemessa);
        }

        #endregion

        #region MÉTODOS PRIVADOS

        /// <summary>
        /// Rates are written as two-decimal dot strings. The three balances are converted to int
        /// and divided by 1000 in integer arithmetic, so the remainder is dropped: 1234567 becomes
        /// 1234 and 999 becomes 0.
        /// </summary>
        private T Preencher_CrdPesPreComumDiario<T>(DataRow pDR) where T : ICrdDiarioPessPreComum, new() {

            T lLocal = new T();
            double lTXMedJuros = Convert.ToDouble(pDR["INTXMEDJUROS"]);
            lLocal.TxMedJuros = lTXMedJuros.ToString("F2").Replace(',', '.');

            double lTxMedEncFiscais = Convert.ToDouble(pDR["INTXMEDENCFISC"]);
            lLocal.TxMedEncFiscais = lTxMedEncFiscais.ToString("F2").Replace(',', '.');

            double lTxMedEncOperacionais = Convert.ToDouble(pDR["INTXMEDENCOPER"]);
            lLocal.TxMedEncOperacionais = lTxMedEncOperacionais.ToString("F2").Replace(',', '.');
            lLocal.VlrConcessoes = Convert.ToDouble(pDR["INVLRCONCESSOES"]);
            lLocal.PrzDecMedConcessoes = Convert.ToDouble(pDR["INPRZDECMEDCONCESSOES"]);


            lLocal.SldCarAtiva = Convert.ToInt32(pDR["INSLDCARATIVA"]) / 1000;
            lLocal.SldCedido = Convert.ToInt32(pDR["INSLDCEDIDO"]) / 1000;
            lLocal.SldAdquirido = Convert.ToInt32(pDR["INSLDADQUIRIDO"]) / 1000;


            return lLocal;

        }

        /// <summary>
        /// Unlike the common helper, every value here is kept as a double with no rounding or
        /// scaling by 1000.
        /// </summary>
        private T Preencher_CrdPesPreCartaoDiario<T>(DataRow pDR) where T : ICrdDiarioPessPreCartao, new() {

            T lLocal = new T();

            lLocal.TxMedJuros = Convert.ToDouble(pDR["INTXMEDJUROS"]);
            lLocal.TxMedEncFiscais = Convert.ToDouble(pDR["INTXMEDENCFISC"]);
            lLocal.TxMedEncOperacionais = Convert.ToDouble(pDR["INTXMEDENCOPER"]);


            lLocal.SldCarAtiva = Convert.ToDouble(pDR["INSLDCARATIVA"]);
            lLocal.SldCedido = Convert.ToDouble(pDR["INSLDCEDIDO"]);
            lLocal.SldAdquirido = Convert.ToDouble(pDR["INSLDADQUIRIDO"]);


            return lLocal;

        }

        /// <summary>
        /// Same fields as the card helper, plus the minimum rate, the maximum rate and the count of
        /// new contracts. It is used for the daily normal and overdue revolving types.
        /// </summary>
        private T Preencher_CrdPesPreCartaoRotativoDiario<T>(DataRow pDR) where T : ICrdDiarioPessPreCartaoRotativo, new() {

            T lLocal = new T();

            lLocal.TxMedJuros = Convert.ToDouble(pDR["INTXMEDJUROS"]);
            lLocal.TxMedEncFiscais = Convert.ToDouble(pDR["INTXMEDENCFISC"]);
            lLocal.TxMedEncOperacionais = Convert.ToDouble(pDR["INTXMEDENCOPER"]);


            lLocal.SldCarAtiva = Convert.ToDouble(pDR["INSLDCARATIVA"]);
            lLocal.SldCedido = Convert.ToDouble(pDR["INSLDCEDIDO"]);
            lLocal.SldAdquirido = Convert.ToDouble(pDR["INSLDADQUIRIDO"]);

            lLocal.TxMinima = Convert.ToDouble(pDR["INTXMIN"]);
            lLocal.TxMaxima = Convert.ToDouble(pDR["INTXMAX"]);
            lLocal.QtdNovContratos = Convert.ToInt32(pDR["INQTDNOVCONTR"]);

            return lLocal;

        }

        /// <summary>
        /// Like the daily common helper, the balances go through int and integer division by 1000,
        /// so 45999 becomes 45. The average portfolio term stays a double.
        /// </summary>
        private T Preencher_CrdPesPreComumMensal<T>(DataRow pDR) where T : ICrdMensalPessPreComum, new() {

            T lLocal = new T();

            lLocal.PrzMedCarteira = Convert.ToDouble(pDR["INPRZMEDCART"]);
            lLocal.SldBaiPrejuizo = Convert.ToInt32(pDR["INSLDBAIPREJU"]) / 1000;
            lLocal.SldCarAte14 = Convert.ToInt32(pDR["INSLDCARATE14"]) / 1000;
            lLocal.SldCarAte60 = Convert.ToInt32(pDR["INSLDCARATE60"]) / 1000;
            lLocal.SldCarAte90 = Convert.ToInt32(pDR["INSLDCARATE90"]) / 1000;
            lLocal.SldCarMaior90 = Convert.ToInt32(pDR["INSLDCARMAIOR90"]) / 1000;

            return lLocal;

        }

        /// <summary>
        /// Keeps the balances as unscaled doubles and adds the contract counts for each arrears
        /// band. It is used for the monthly normal and overdue revolving types.
        /// </summary>
        private T Preencher_CrdCarRotativoMensal<T>(DataRow pDR) where T : ICrdMensalCarRotativo, new() {

            T lLocal = new T();
            lLocal.PrzMedCarteira = Convert.ToDouble(pDR["INPRZMEDCART"]);
            lLocal.SldBaiPrejuizo = Convert.ToDouble(pDR["INSLDBAIPREJU"]);
            lLocal.SldCarAte14 = Convert.ToDouble(pDR["INSLDCARATE14"]);
            lLocal.SldCarAte60 = Convert.ToDouble(pDR["INSLDCARATE60"]);
            lLocal.SldCarAte90 = Convert.ToDouble(pDR["INSLDCARATE90"]);
            lLocal.SldCarMaior90 = Convert.ToDouble(pDR["INSLDCARMAIOR90"]);

            lLocal.QtdConAte14 = Convert.ToInt32(pDR["INQTDCONATE14"]);
            lLocal.QtdConAte60 = Convert.ToInt32(pDR["INQTDCONATE60"]);
            lLocal.QtdConAte90 = Convert.ToInt32(pDR["INQTDCONATE90"]);
            lLocal.QtdConMaior90 = Convert.ToInt32(pDR["INQTDCONMAIOR90"]);

            return lLocal;
        }

        private List<IXTEREN.Contabil.DML.CadastroPositivo.ACPO107.Cli> Preencher_DadosCadastraisCliente(DataRowCollection rows) {
            var clientes = new List<IXTEREN.Contabil.DML.CadastroPositivo.ACPO107.Cli>();

            foreach (DataRow dr in rows) {
                var cliente = new IXTEREN.Contabil.DML.CadastroPositivo.ACPO107.Cli();

                // The person type is parsed from CLTPFJ and stored as its int value; the
                // identification keeps only its digits.
                cliente.Tipo = (int)CpfCNPJ.Parse(Convert.ToString(dr["CLTPFJ"]));
                cliente.Identificacao = Convert.ToString(dr["CLCPF"]).OnlyNumber();
                cliente.NomeCliente = Convert.ToString(dr["CLNOMECLI"]);

                //Endereco Cliente
                if (dr["CEEND"] != null && !string.IsNullOrEmpty(Convert.ToString(dr["CEEND"]))) {
                    cliente.Enderecos = new List<EndCli>() {
                        new EndCli() {
                            Logradouro = Convert.ToString(dr["CEEND"]),
                            Numero = Convert.ToString(dr["CENREND"]),
                            Complemento = Convert.ToString(dr["CECMPLTO"]),
                            Bairro = Convert.ToString(dr["CEBAIRRO"]),
                            CEP = Convert.ToString(dr["CECEP"]).OnlyNumber(),
                            Municipio = Convert.ToString(dr["CECIDADE"]),
                            UF = Convert.ToString(dr["CEUF"])
                        }
                    };
                }

                // An e-mail, when present, is the only contact written; the phone is read only
                // when the e-mail is blank. Every branch adds the client, so each row yields
                // exactly one client whatever contact data it has.
                var email = Convert.ToString(dr["CLEMAIL"]);
                if (!string.IsNullOrWhiteSpace(email)) {
                    cliente.EnderecosEletronicos = new List<EndEtnCli>() {
                        new EndEtnCli() {
                            Email = email
                        }
                    };
                    clientes.Add(cliente);
                } else {
                    var ddd = Convert.ToString(dr["CTDDD"]);
                    var telefone = Convert.ToString(dr["CTFONE"]);
                    // A phone is attached only when both the area code and the number are
                    // non-blank; the number keeps only its digits.
                    if (!string.IsNullOrWhiteSpace(ddd) && !string.IsNullOrWhiteSpace(telefone)) {
                        cliente.Telefones = new List<TelCli>() {
                            new TelCli() {
                                DDD = ddd,
                                Numero = telefone.OnlyNumber()
                            }
                        };
                        clientes.Add(cliente);
                    } else {
                        clientes.Add(cliente);
                    }
                }
            }

            return clientes;
        }

        /// <summary>
        /// Builds one ACPO111 client per run of consecutive rows with the same digits-only CLCPF,
        /// so rows must be ordered by CPF. A blank CPF makes the first condition true on every row,
        /// so each such row starts its own client.
        /// </summary>
        private List<IXTEREN.Contabil.DML.CadastroPositivo.ACPO111.Cli> Preencher_HistoricoCliente(DataRowCollection rows, DateTime dtRef, Parametros parametrosContabil, RemessaCadastroPositivo.Formato pFormatoRemessa = RemessaCadastroPositivo.Formato.Completo) {
            var clientes = new List<IXTEREN.Contabil.DML.CadastroPositivo.ACPO111.Cli>();

            IXTEREN.Contabil.DML.CadastroPositivo.ACPO111.Cli cliente = null;
            string cpfAtual = string.Empty;
            foreach (DataRow dr in rows) {
                if (string.IsNullOrWhiteSpace(cpfAtual) || cpfAtual != Convert.ToString(dr["CLCPF"]).OnlyNumber()) {
                    // Before switching to the next CPF, the finished client is added; the last one
                    // is added after the loop.
                    if (cliente != null) { clientes.Add(cliente); }

                    cpfAtual = Convert.ToString(dr["CLCPF"]).OnlyNumber();
                    cliente = new IXTEREN.Contabil.DML.CadastroPositivo.ACPO111.Cli {
                        Tipo = (int)CpfCNPJ.Parse(Convert.ToString(dr["CLTPFJ"])),
                        NomeCliente = Convert.ToString(dr["CLNOMECLI"]),
                        Identificacao = cpfAtual,
                        NaturezaRelacao = 1,
                        ComandoCliente = Convert.ToString(dr["ComandoCliente"])
                    };
                }

                // Operacao is created lazily on the client's first row, then one Opr is appended
                // per row. All dates are written as ddMMyyyy.
                if (cliente.Operacao == null) cliente.Operacao = new List<IXTEREN.Contabil.DML.CadastroPositivo.ACPO111.Opr>();
                var remessaOperacao = new IXTEREN.Contabil.DML.CadastroPositivo.ACPO111.Opr {
                    NumeroUnico = Convert.ToString(dr["IPOC"]),
                    PrefixoAgencia = 1,
                    NumeroContrato = Convert.ToString(dr["OPNROPER"]),
                    DataContratacao = Convert.ToDateTime(dr["OPDTBASE"]).ToString("ddMMyyyy"),
                    Modalidade = Convert.ToString(dr["MOCODMDCIP"]),//0108 - CDC padrão
                    DataApuracao = dtRef.ToString("ddMMyyyy"),
                    CnpjContratacao = parametrosContabil.ParametrosGerais.Cnpj
                };

                // The report type comes from the Modalidade code converted into CdMdldCIP, and it
                // decides which extra detail fields are required below.
                var tipoReporte = IXTEREN.Back.DML.ModalidadeCIPExtensoes.GetTipoReporte(remessaOperacao.Modalidade.GetEnumValueFromDefaultValue<CdMdldCIP>());
                // Resumido writes an empty command and Incremental copies the row's command.
                // Completo leaves ComandoOperacao unset.
                if (pFormatoRemessa == RemessaCadastroPositivo.Formato.Resumido) {
                    remessaOperacao.ComandoOperacao = string.Empty;
                } else if (pFormatoRemessa == RemessaCadastroPositivo.Formato.Incremental) {
                    remessaOperacao.ComandoOperacao = Convert.ToString(dr["ComandoOperacao"]);
                }

                remessaOperacao.DetalheOperacao = new IXTEREN.Contabil.DML.CadastroPositivo.ACPO111.DetOpr {
                    IndicadorPreFixado = "S",
                    DataVencimentoUltimaParcela = Convert.ToDateTime(dr["OPDTULTVCTO"]).ToString("ddMMyyyy"),
                    ValorContratadoFuturo = Convert.ToDouble(dr["OPVLRFIN"]),  //VLR VALOR CONTRATO NOVO ATUALIZADO
                    QuantidadeParcelas = Convert.ToInt32(dr["OPQTDPARC"]),//QTD PARCELAS CONTRATO NOVO ATUALIZADO
                    DataVencimento = Convert.ToDateTime(dr["OPDT1VCTO"]).ToString("ddMMyyyy")
                };

                // Any row whose modality reports as instalments throws NotImplementedException,
                // which ends the whole call and returns no clients.
                if (tipoReporte == TipoReporte.Parcelado) {
                    throw new NotImplementedException("A tag <PclFut> é obrigatória quando o tipo de reporte da modalidade é parcelado.");
                } else if (tipoReporte == TipoReporte.Cartao) {
                    // Only the last four characters of the card number are kept and parsed. For
                    // example, "1234567890123456" becomes 3456; an empty value gives 0. Non-digit
                    // characters make int.Parse throw.
                    string nroPlasticoCartao = Convert.ToString(dr["PRNRCARTAO"]);
                    if (string.IsNullOrEmpty(nroPlasticoCartao)) {
                        remessaOperacao.DetalheOperacao.NumeroPlasticoCartao = 0;
                    } else if (nroPlasticoCartao.Length > 4) {
                        remessaOperacao.DetalheOperacao.NumeroPlasticoCartao = int.Parse(nroPlasticoCartao.Substring(nroPlasticoCartao.Length - 4));
                    } else {
                        remessaOperacao.DetalheOperacao.NumeroPlasticoCartao = int.Parse(nroPlasticoCartao);
                    }

                    remessaOperacao.DetalheOperacao.SaldoDevedor = Convert.ToDouble(dr["ECSLDCURVA"]); //SALDO ATUALIZADO CARTAO
                }

                cliente.Operacao.Add(remessaOperacao);
            }

            if (cliente != null) { clientes.Add(cliente); }

            return clientes;
        }

        #endregion
    }
}
