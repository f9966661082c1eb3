/*
 * Loads and assembles the regulatory remittances for 3040, 3050, 3044 and the positive-credit
 * register. The EfetuarCarga methods push a day's data through DispatcherRegulatorios or
 * BoRemessa3044Contabil, and BoFechamento's closing loop drives them. The Consultar methods build
 * the remittance objects afterwards. Each one checks that the stored generation directory exists
 * and refuses dates after the last close. It then fills the header from ParametrosGerais, uses the
 * stored last remittance number plus one, and fills the body from the dispatcher.
 */
using System;
using System.Collections.Generic;
using System.IO;

using IXTEREN.Contabil.DAL;
using IXTEREN.Contabil.DML;

using IXTEREN.Util.Tipos;
using IXTEREN.Back.BLL;
using IXTEREN.Back.DML;
using System.Linq;
using static IXTEREN.Contabil.DML.TiposRegulatorios;
using CadastroPositivo = IXTEREN.Contabil.DML.CadastroPositivo;

namespace IXTEREN.Contabil.BLL
{
    public class BoRegulatorios
    {
        /// <summary>
        /// Shared by all instances; EfetuarCarga3050 writes to it to warn about a failed monthly
        /// load.
        /// </summary>
        private static readonly NLog.ILogger _logger
            = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Método para efetuar a carga do 3040
        /// </summary>
        public bool EfetuarCarga3040(DateTime pDataReferencia, int pNumeroProcesso)
        {
            // Client rows load first. The operation load runs only if that returned true, and its
            // result becomes the method's result; otherwise the method returns false without
            // loading operations.
            DispatcherRegulatorios dsp = new DispatcherRegulatorios();
            if (dsp.EfetuarCarga3040_Cliente(pDataReferencia, pNumeroProcesso))
            {
                return dsp.EfetuarCarga3040_Operacao(pDataReferencia, pNumeroProcesso);
            }

            return false;
        }

        /// <summary>
        /// True once the copy has run; a failed copy throws.
        /// </summary>
        public bool EfetuarCarga3044(DateTime pDtSaldo, DateTime pDtIni)
        {
            BoRemessa3044Contabil boRemessa = new BoRemessa3044Contabil();

            // BoFechamento passes its reference date as pDtSaldo and its computed retroactive
            // start as pDtIni.
            boRemessa.CopiarEventosParaBaseContabil(pDtSaldo, pDtIni);

            return true;
        }

        /// <summary>
        /// Método para recuperar os arquivos do 3040
        /// </summary>
        public Remessa3040 Consultar3040(DateTime pDataReferencia)
        {
            // The month-end rule is checked before any parameter or directory lookup, so a
            // mid-month date fails at once with ArgumentException.
            if (!pDataReferencia.IsLastDayOfTheMonth())
            {
                throw new ArgumentException("O arquivo 3040 só deve ser gerado no último dia do mês.");
            }

            BoParametros boParametro = new BoParametros();
            Parametros parametro = boParametro.Consultar();

            BoArquivosRegulatorios boArquivosRegulatorios = new BoArquivosRegulatorios();
            ArquivoRegulatorio arquivo = boArquivosRegulatorios.ConsultarDetalhesArquivo(TipoArquivo.Remessa3040);

            // Only the folder's existence is checked; nothing is written to it here.
            if (!Directory.Exists(arquivo.DiretorioGeracao))
            {
                throw new Exception("Diretório inválido. Favor verificar parâmetros do contábil. ");
            }

            // Refuses dates after the last close, whose loads the closing loop has not yet run.
            if (pDataReferencia > parametro.ParametrosFechamentoContabil.DataFechamento)
            {
                throw new Exception("Data inválida. Não é possível realizar remessa de data futura a data do último fechamento.");
            }

            Remessa3040 arq = new Remessa3040();

            // The CNPJ is reduced to its digits and then to the first eight; Substring throws if
            // fewer than eight remain. DtBase holds year and month only. Remessa is the stored
            // last number plus one, and nothing here stores it back, so repeated calls yield the
            // same number.
            arq.Documento3040 = new Remessa3040.Doc3040()
            {
                CNPJ = parametro.ParametrosGerais.Cnpj.OnlyNumber().Substring(0, 8),
                DtBase = pDataReferencia.ToString("yyyy-MM"),
                NomeResp = parametro.ParametrosGerais.NomeContato,
                TelResp = parametro.ParametrosGerais.TelContato,
                EmailResp = parametro.ParametrosGerais.EmailContato,
                Remessa = arquivo.UltimoNumeroRemessa + 1,
                Parte = "1",
                TpArq = "F",
                MetodDifTJE = "N",
                MetodApPE = "S"
            };

            // The dispatcher returns a pair: Item1 holds the clients and Item2 the aggregates.
            // ImpedeConsolidacao3040 is passed through unchanged.
            var dados3040 = new DispatcherRegulatorios().ConsultarCarga_3040(pDataReferencia, parametro.ParametrosGerais.ImpedeConsolidacao3040);

            var clientes3040 = dados3040.Item1;
            var agregados3040 = dados3040.Item2;

            arq.Documento3040.Cli = clientes3040;

            // TotalCli is set only when a client list came back; with null it keeps its default.
            if (arq.Documento3040.Cli != null)
            {
                arq.Documento3040.TotalCli = arq.Documento3040.Cli.Count();
            }

            arq.Documento3040.Agreg = agregados3040;

            return arq;
        }

        public void EfetuarCarga3050(DateTime pDataReferencia, int pNumeroProcesso)
        {
            EfetuarCarga3050_CargaDiaria(pDataReferencia, pNumeroProcesso);

            // The && short-circuits, so the monthly load runs only when ÉUltimoDiaUtilDoMes is
            // true. A false result from it is logged as a warning rather than thrown, so the
            // closing loop carries on.
            if (pDataReferencia.ÉUltimoDiaUtilDoMes() && !EfetuarCarga3050_CargaMensal(pDataReferencia, pNumeroProcesso))
            {
                // NLog fills the {pDataReferencia} placeholder with the short date string passed
                // after the message.
                _logger.Warn("Carga do 3050 na data de {pDataReferencia} não foi bem sucedida. É possível que não haja dados para contabilização", pDataReferencia.ToShortDateString());
            }
        }

        public bool EfetuarCarga3050_CargaDiaria(DateTime pDataReferencia, int pNumeroProcesso) => new DispatcherRegulatorios().EfetuarCarga3050_CargaDiaria(pDataReferencia, pNumeroProcesso);

        public bool EfetuarCargaCadastroPositivo(DateTime pDataReferencia) => new DispatcherRegulatorios().EfetuarCargaCadastroPositivo(pDataReferencia);

        public bool EfetuarCarga3050_CargaMensal(DateTime pDataReferencia, int pNumeroProcesso) => new DispatcherRegulatorios().EfetuarCarga3050_CargaMensal(pDataReferencia, pNumeroProcesso);

        /// <summary>
        /// Método para recuperar os arquivos do 3050.
        /// </summary>
        public Remessa3050 Consultar3050(DateTime pDataReferencia)
        {
            // Allowed on any Friday, or on a Thursday whose next day BoFeriado returns a non-null
            // holiday for. A Wednesday throws at once; a Thursday before an ordinary Friday throws
            // after the holiday lookup.
            if (pDataReferencia.DayOfWeek != DayOfWeek.Friday &&
                (pDataReferencia.DayOfWeek != DayOfWeek.Thursday || new BoFeriado().ConsultarFeriado(pDataReferencia.AddDays(1)) == null))
            {
                throw new ArgumentException("3050 só pode ser gerado às sextas-feiras ou quinta caso sexta seja feriado.");
            }

            BoParametros boParametro = new BoParametros();
            Parametros parametro = boParametro.Consultar();

            BoArquivosRegulatorios boArquivosRegulatorios = new BoArquivosRegulatorios();
            ArquivoRegulatorio arquivo = boArquivosRegulatorios.ConsultarDetalhesArquivo(TipoArquivo.Remessa3050);

            if (!Directory.Exists(arquivo.DiretorioGeracao))
            {
                throw new Exception("Diretório inválido. Favor verificar paramêtros do contábil. ");
            }

            if (pDataReferencia > parametro.ParametrosFechamentoContabil.DataFechamento)
            {
                throw new Exception("Data inválida. Não é possível realizar remessa de data futura a data do último fechamento.");
            }

            Remessa3050 arq = new Remessa3050();

            arq.DocumentoTXB = new Remessa3050.DocTXB()
            {
                CnpjInstituicao = parametro.ParametrosGerais.Cnpj.OnlyNumber().Substring(0, 8),
                DataBase = pDataReferencia.ToString("yyyy-MM-dd"),
                IndRemessa = arquivo.UltimoNumeroRemessa + 1,
                NmContato = parametro.ParametrosGerais.NomeContato,
                TelContato = parametro.ParametrosGerais.TelContato,
                Referencia = new List<Remessa3050.Referencia>()
            };

            // Replaces the empty list set in the initializer with the five references built below.
            arq.DocumentoTXB.Referencia = CarregarReferencias3050(pDataReferencia);

            return arq;
        }

        public Remessa3050.Diario ConsultarCarga_3050_Diario(DateTime pDataReferencia) => new DispatcherRegulatorios().ConsultarCarga_3050_Diario(pDataReferencia);

        public Remessa3050.Mensal ConsultarCarga_3050_Mensal(DateTime pDataReferencia) => new DispatcherRegulatorios().ConsultarCarga_3050_Mensal(pDataReferencia);

        /// <summary>
        /// Método para recuperar os arquivos do Cadastro Positivo de Crédito
        /// </summary>
        public CadastroPositivo.RemessaCadastroPositivo ConsultarCadastroPositivo(DateTime pDataReferencia, CadastroPositivo.RemessaCadastroPositivo.Formato pFormatoRemessa = CadastroPositivo.RemessaCadastroPositivo.Formato.Completo)
        {
            CadastroPositivo.RemessaCadastroPositivo cadastroPositivo = new CadastroPositivo.RemessaCadastroPositivo();

            BoArquivosRegulatorios boArquivosRegulatorios = new BoArquivosRegulatorios();
            DispatcherRegulatorios dspRegulatorios = new DispatcherRegulatorios();
            BoParametros boParametro = new BoParametros();

            Parametros parametro = boParametro.Consultar();

            // The directory comes from the CadastroPositivo entry. The remittance numbers come
            // from the separate ACPO107 and ACPO111 entries, each with its own counter.
            if (!Directory.Exists(boArquivosRegulatorios.ConsultarDetalhesArquivo(TipoArquivo.CadastroPositivo).DiretorioGeracao))
            {
                throw new Exception("Diretório inválido. Favor verificar paramêtros do contábil. ");
            }

            if (pDataReferencia > parametro.ParametrosFechamentoContabil.DataFechamento)
            {
                throw new Exception("Data inválida. Não é possível realizar remessa de data futura a data do último fechamento.");
            }

            ArquivoRegulatorio arquivo = boArquivosRegulatorios.ConsultarDetalhesArquivo(TipoArquivo.CadastroPositivo_ACPO107);

            cadastroPositivo.DadosCadastraisConsumidores = new CadastroPositivo.ACPO107()
            {
                EnvioCadastro = new CadastroPositivo.ACPO107.EnvoCad()
                {
                    CnpjOrigem = parametro.ParametrosGerais.Cnpj,
                    NomeOrigem = parametro.ParametrosGerais.NomeInstituicao,
                    NumeroRemessa = arquivo.UltimoNumeroRemessa + 1,
                    SequencialRemessa = 1,
                    DataRemessa = pDataReferencia.ToString("ddMMyyyy")
                }
            };

            // The consumer register data is read before the future-date check below, so that query
            // runs even when the date is then rejected.
            cadastroPositivo.DadosCadastraisConsumidores.EnvioCadastro.Clientes = dspRegulatorios.ConsultarDadosCadastrais(pDataReferencia);

            // Compares against today, unlike the earlier check against the last close; both checks
            // must pass.
            if (pDataReferencia.Date > DateTime.Now.Date)
            {
                throw new ArgumentOutOfRangeException("Código ocorrência: 243 - Data de remessa futura não permitida");
            }

            ArquivoRegulatorio arquivoHC = boArquivosRegulatorios.ConsultarDetalhesArquivo(TipoArquivo.CadastroPositivo_ACPO111);

            // The history header sends the full stored CNPJ rather than the eight-digit root used
            // by 3040 and 3050. It takes its number from the ACPO111 counter and uses the
            // reference date for both the remittance and internal base dates.
            cadastroPositivo.HistoricoCreditoConsumidores = new CadastroPositivo.ACPO111()
            {
                EnvioHistoricoCredito = new CadastroPositivo.ACPO111.EnvoHstCrd()
                {
                    CnpjFonte = parametro.ParametrosGerais.Cnpj,
                    CnpjGestorBancoDados = "04391007000132",
                    NumeroRemessa = arquivoHC.UltimoNumeroRemessa + 1,
                    SequencialRemessa = 1,
                    DataRemessa = pDataReferencia.ToString("ddMMyyyy"),
                    DataReferenciaBaseInterna = pDataReferencia.ToString("ddMMyyyy"),
                    FormatoRemessa = pFormatoRemessa.ToDefaultValue(),
                    CodigoOcorrencia = ""
                }
            };

            // Asks for the history in the format requested, the same one that fills FormatoRemessa.
            cadastroPositivo.HistoricoCreditoConsumidores.EnvioHistoricoCredito.Clientes = dspRegulatorios.ConsultarHistoricoCreditoCliente(pDataReferencia, parametro, pFormatoRemessa);

            return cadastroPositivo;
        }

        /// <summary>
        /// Builds five references for i = 4 down to 0, so the entry for pDataReferencia itself
        /// comes last. Each carries that date's daily data. The monthly block is added only where
        /// ÉUltimoDiaUtilDoMes holds and stays unset otherwise.
        /// </summary>
        private List<Remessa3050.Referencia> CarregarReferencias3050(DateTime pDataReferencia)
        {
            List<Remessa3050.Referencia> referencias = new List<Remessa3050.Referencia>();

            for (int i = 4; i >= 0; i--)
            {
                DateTime dataRef = pDataReferencia.SubstractDays(i);

                var referencia = new Remessa3050.Referencia()
                {
                    DataRef = dataRef.ToString("yyyy-MM-dd"),
                    Diario = ConsultarCarga_3050_Diario(dataRef)
                };

                if (dataRef.ÉUltimoDiaUtilDoMes())
                {
                    referencia.Mensal = ConsultarCarga_3050_Mensal(dataRef);
                }

                referencias.Add(referencia);
            }

            return referencias;
        }

    }
}
