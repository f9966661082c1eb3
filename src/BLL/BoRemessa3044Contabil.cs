/*
 * Moves 3044 events from the back-office base into the accounting base, and later writes the
 * stored events of one reference date as an indented JSON file. CopiarEventosParaBaseContabil
 * reads events through a back-office reader. Inside one dispatcher transaction it copies them,
 * updates their balances and passes the balance date to AtualizarUltimaData3044, rolling back if
 * any step throws. GerarArquivo reads the accounting events for a date and groups adjacent rows
 * with the same INIPOC into operations with child event lists. It then serializes them under a
 * header built by Criar3044Cabecalho, with decimals formatted by the nested converter.
 */
using IXTEREN.Back.BLL;
using IXTEREN.Contabil.DAL;
using IXTEREN.Contabil.DML;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace IXTEREN.Contabil.BLL
{
    /// <summary>
    /// Holds no instance state apart from the static logger; each call creates its own business
    /// objects and dispatchers, so one instance can serve several calls.
    /// </summary>
    public class BoRemessa3044Contabil
    {
        private static readonly NLog.ILogger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The transaction commits only after the copy, the balance update and the date update have
        /// all returned; an exception from any of them triggers a rollback and is rethrown to the
        /// caller.
        /// </summary>
        public void CopiarEventosParaBaseContabil(DateTime pDtSaldo, DateTime pDtIni)
        {
            BoRemessa3044Backoffice boBack = new BoRemessa3044Backoffice();
            try
            {
                // The reader runs on the back-office connection and must stay open while
                // CopiarEventos consumes it, so it is disposed before the finally closes that
                // connection.
                using (System.Data.IDataReader irEventosBack = boBack.ConsultarEventos(pDtSaldo, pDtIni))
                {
                    DispatcherTransacionalJD dispatcher = null;
                    try
                    {
                        // The dispatcher is created inside the try so that a failing BeginTrans
                        // still reaches the rollback; if the constructor itself throws, dispatcher
                        // stays null and the catch skips Rollback.
                        dispatcher = new DispatcherTransacionalJD();
                        dispatcher.BeginTrans(); // transação
                        DispatcherRemessa3044Contabil dispRemessaCt = new DispatcherRemessa3044Contabil();
                        dispatcher.AddDispatcher(dispRemessaCt);

                        dispRemessaCt.CopiarEventos(irEventosBack); // importar os eventos
                        // Runs after the copy, so the balance update sees the events just imported
                        // within the same transaction.
                        dispRemessaCt.AtualizarSaldosEventos(pDtSaldo, pDtIni); // atualizar os saldos dos eventos

                        BoParametros bo = new BoParametros();
                        bo.AtualizarUltimaData3044(pDtSaldo); // atualizar sequencial de importacao

                        dispatcher.Commit();
                    }
                    catch
                    {
                        if (dispatcher != null) dispatcher.Rollback();
                        throw;
                    }
                }
            }
            finally
            {
                // Runs on success and on failure, always after the reader has been disposed.
                boBack.CloseConnection();
            }
        }

        /// <summary>
        /// Gera o arquivo json para remessa 3044
        /// </summary>
        /// <param name="pDataRef"></param>
        /// <param name="pNomeArquivo"></param>
        /// <returns></returns>
        public bool GerarArquivo(DateTime pDataRef, string pNomeArquivo)
        {
            _logger.Info("Foi solicitada a geração de um arquivo 3044 com referência {dataRef} e nome {nomeArquivo}", pDataRef, pNomeArquivo);

            // Returns false and creates no file when there is no event for pDataRef; otherwise
            // returns true once the header and all operations are serialized.
            DispatcherRemessa3044Contabil dispRemessaCtbl = new DispatcherRemessa3044Contabil();
            try
            {
                // All rows of one INIPOC must come back adjacent, because each row is compared
                // only with the current operation; rows A, B, A would produce two separate entries
                // for A.
                using (System.Data.IDataReader ir = dispRemessaCtbl.ConsultarEventos(pDataRef))
                {
                    // The first row is read before the file is opened, so an empty result leaves
                    // any existing file untouched; the do-while below starts from this
                    // already-read row.
                    if (!ir.Read())
                    {
                        _logger.Warn("Não há eventos para a geração do arquivo 3044 com referência {dataRef}", pDataRef);
                        return false;
                    }

                    // FileMode.Create overwrites an existing file with the same name; disposing
                    // the JsonTextWriter also closes the stream writer and the file stream beneath
                    // it.
                    using (JsonWriter jw = new JsonTextWriter(new System.IO.StreamWriter(new System.IO.FileStream(pNomeArquivo, System.IO.FileMode.Create))))
                    {
                        bool result = true;
                        Remessa3044Cabecalho cabecalho = Criar3044Cabecalho();
                        Remessa3044Operacao operacaoAtual = null; // Rastreia a operação atual sendo escrita

                        do
                        {
                            string ipoc = Convert.ToString(ir["INIPOC"]);
                            // On the first row operacaoAtual is null, so the comparison fails and
                            // an operation is always opened; case is ignored, so ab1 and AB1 fall
                            // in the same operation.
                            if (!ipoc.Equals(operacaoAtual?.Ipoc, StringComparison.OrdinalIgnoreCase))
                            {
                                // Estamos no evento de uma operação nova, caso haja objeto operacaoAtual ainda, ele é incluído no cabeçalho
                                if (operacaoAtual != null)
                                    cabecalho.Operacoes.Add(operacaoAtual);

                                // A partir daqui, estamos iniciando os eventos de uma nova operacao
                                operacaoAtual = new Remessa3044Operacao();
                                // The operation's fields come only from the first row of its
                                // group; later rows with the same INIPOC contribute only child
                                // events.
                                operacaoAtual.Ipoc = ipoc;
                                operacaoAtual.Acao = Convert.ToInt32(ir["INACAO"]);
                                operacaoAtual.SaldoDevedor = Convert.ToDecimal(ir["INSALDOOPER"]);
                                operacaoAtual.DataSaldoDevedor = Convert.ToDateTime(ir["INDTSALDO"]);
                                operacaoAtual.Atraso = Convert.ToString(ir["INATRASO"]);
                                string class3050 = Convert.ToString(ir["INCLS3050"]);
                                // A blank INCLS3050 aborts the whole generation with the row's
                                // INNROPER in the message; the exception passes through the usings
                                // and the finally, which closes the connection.
                                if (string.IsNullOrWhiteSpace(class3050))
                                {
                                    string nroOperacao = Convert.ToString(ir["INNROPER"]);
                                    throw new Exception("Operação " + nroOperacao + " não recebeu uma classificação 3050.");
                                }

                                operacaoAtual.Class3050 = class3050;
                            }

                            // Esses tipos de evento abaixo ficam, na prática, amarrados a operacao, nunca monopolizam uma linha propria
                            int tpEvento = Convert.ToInt32(ir["INTPEVENTO"]);
                            // Each row adds at most one child, chosen by INTPEVENTO: 1 adds a
                            // Remessa3044Concessao, 3 a Remessa3044Pagamento, 6 a
                            // Remessa3044Cessao and 7 a Remessa3044Aquisicao; other types such as
                            // 2 or 8 add no child, though their row can still open a new
                            // operation.
                            if (tpEvento == Convert.ToInt32(TipoEventoRemessa3044.NovaOperacao))
                            {
                                Remessa3044Concessao filho = new Remessa3044Concessao();
                                filho.Acao = Convert.ToInt32(ir["INACAO"]);
                                filho.Data = Convert.ToDateTime(ir["INDTEVENTO"]);
                                filho.Valor = Convert.ToDecimal(ir["INVLREVENTO"]);

                                operacaoAtual.Concessoes.Add(filho);
                            }
                            else if (tpEvento == Convert.ToInt32(TipoEventoRemessa3044.PagamentoParcialOuTotal))
                            {
                                Remessa3044Pagamento filho = new Remessa3044Pagamento();
                                var vlrEvento = Convert.ToDecimal(ir["INVLREVENTO"]);
                                filho.Acao = Convert.ToInt32(ir["INACAO"]);
                                filho.Valor = vlrEvento;
                                filho.Data = Convert.ToDateTime(ir["INDTEVENTO"]);
                                filho.TpMotivo = null; // Default

                                operacaoAtual.Pagamentos.Add(filho);
                            }
                            else if (tpEvento == Convert.ToInt32(TipoEventoRemessa3044.CessaoSemRetencaoDeRisco))
                            {
                                Remessa3044Cessao filho = new Remessa3044Cessao();
                                filho.Acao = Convert.ToInt32(ir["INACAO"]);
                                filho.Valor = 0m; // sem campo valor na base
                                filho.Data = Convert.ToDateTime(ir["INDTEVENTO"]);
                                filho.CdCessionario = string.Empty; // sem campo na base

                                operacaoAtual.Cessoes.Add(filho);
                            }
                            else if (tpEvento == Convert.ToInt32(TipoEventoRemessa3044.AquisicaoComAssuncaoDeRisco))
                            {
                                Remessa3044Aquisicao filho = new Remessa3044Aquisicao();
                                filho.Acao = Convert.ToInt32(ir["INACAO"]);
                                filho.Valor = 0m; // sem campo valor na base
                                filho.Data = Convert.ToDateTime(ir["INDTEVENTO"]);
                                filho.CdCedente = string.Empty; // sem campo na base

                                operacaoAtual.Aquisicoes.Add(filho);
                            }
                        }
                        while (ir.Read());

                        // Checando se estamos saindo da iteração do reader com alguma operação na "memória"
                        if (operacaoAtual == null)
                        {
                            _logger.Warn("Geração do arquivo 3044 chegou ao fim e não há um objeto operacaoAtual disponível. Há um possível erro de lógica no programa e o arquivo resultante pode estar vazio");
                            return result;

                        }

                        // An operation is added to the header only when the next INIPOC begins, so
                        // the last group is added here; for rows A, A, B, A was added when B
                        // appeared and B is added now.
                        cabecalho.Operacoes.Add(operacaoAtual);

                        JsonSerializer serializer = new JsonSerializer();
                        serializer.Formatting = Formatting.Indented;
                        // Property names are camel-cased unless a type sets its own; for example,
                        // CnpjIF becomes cnpjIF.
                        serializer.ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver()
                        {
                            NamingStrategy = new Newtonsoft.Json.Serialization.CamelCaseNamingStrategy()
                        };
                        serializer.Converters.Add(new DecimalFormatConverter(2)); // Ajuste para a formatação de decimais
                        // Everything is written in this single call; nothing reaches the file
                        // before it.
                        serializer.Serialize(jw, cabecalho);

                        return result;
                    }
                }
            }
            finally
            {
                dispRemessaCtbl.CloseConnection();
            }
        }

        /// <summary>
        /// Preenche a inicialização dos valores do cabeçalho
        /// </summary>
        /// <returns></returns>
        private Remessa3044Cabecalho Criar3044Cabecalho()
        {
            BoParametros boParametros = new BoParametros();
            Parametros parametros = boParametros.Consultar();

            string cnpjIF = string.Empty;
			// A null or blank CNPJ parameter leaves CnpjIF empty; otherwise non-digits are
			// stripped and at most eight digits kept, so 12.345.678/0001-90 gives 12345678 and
			// 1234 stays 1234.
			if(!string.IsNullOrWhiteSpace(parametros.ParametrosGerais.Cnpj))
			{
                string cnpj = Regex.Replace(parametros.ParametrosGerais.Cnpj, @"\D", "");
                cnpjIF = cnpj.Substring(0, Math.Min(cnpj.Length, 8));
            }

            // Envia3050 is always S, and DataHoraRemessa takes the local clock at the time the
            // header is built, which is after the first row is read.
            return new Remessa3044Cabecalho
            {
                CnpjIF = cnpjIF, // Apenas os 8 dígitos iniciais do CNPJ
                Envia3050 = "S",
                DataHoraRemessa = DateTime.Now
            };
        }

        /// <summary>
        /// Essa classe formata os valores decimais para exibição com 2 casas decimais
        /// Para alterar o número de casas decimais, basta alterar o valor passado na inicialização do objeto na função GerarArquivo
        /// </summary>
        private class DecimalFormatConverter : JsonConverter<decimal>
        {
            private readonly string _format;

            public DecimalFormatConverter(int decimalPlaces = 2)
            {
                // With 2 places the format is 0.00: at least one integer digit and exactly two
                // decimals.
                _format = "0." + new string('0', decimalPlaces);
            }

            public override decimal ReadJson(JsonReader reader, Type objectType, decimal existingValue, bool hasExistingValue, JsonSerializer serializer)
            {
                // This converter is only added to the writing serializer in GerarArquivo; reading
                // simply passes the token value to Convert.ToDecimal.
                return Convert.ToDecimal(reader.Value);
            }

            public override void WriteJson(JsonWriter writer, decimal value, JsonSerializer serializer)
            {
                // WriteRawValue emits the text unquoted, as a JSON number; the invariant culture
                // keeps a dot separator with no grouping, so 0.5 is written as 0.50 and 1234.567
                // as 1234.57.
                writer.WriteRawValue(value.ToString(_format, System.Globalization.CultureInfo.InvariantCulture));
            }
        }
    }
}
