// Stand-in for the maker's back-office library IXTEREN.Back (not available here): the types and
// members that IXTEREN.Contabil calls. The business objects read the back-office tables of
// stubs/backoffice.sql, in the same MariaDB database.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using IXTEREN.Back.DML;
using IXTEREN.Back.DML.Modalidade;
using IXTEREN.Dados;
using MySqlConnector;

namespace IXTEREN.Back.DML
{
    /// <summary>
    /// One back-office event that the accounting routine books.
    /// </summary>
    public class EventoContabil
    {
        public int CodigoModalidade { get; set; }
        public string NumeroOperacao { get; set; }
        public decimal Valor { get; set; }
        public DateTime Data { get; set; }
    }

    public static class TiposBack
    {
        /// <summary>
        /// Product type of a loan product; the DefaultValue is the code MODALIDADE.MOTPPROD holds.
        /// </summary>
        public enum TipoProdutoModalidade
        {
            [DefaultValue("I")] Imobiliario = 1,
            [DefaultValue("F")] FGTSCredito = 2,
            [DefaultValue("B")] BensMoveis = 3,
            [DefaultValue("C")] Consorcio = 4,
            [DefaultValue("O")] OutrosCredito = 5,
            [DefaultValue("G")] BensMoveisConsignados = 6
        }
    }

    public static class ModalidadeCIPExtensoes
    {
        public static TipoReporte GetTipoReporte(CdMdldCIP pModalidade)
        {
            switch (pModalidade)
            {
                case CdMdldCIP.CartaoCredito: return TipoReporte.Cartao;
                case CdMdldCIP.CreditoParcelado: return TipoReporte.Parcelado;
                default: return TipoReporte.Contrato;
            }
        }
    }
}

namespace IXTEREN.Back.DML.Modalidade
{
    /// <summary>
    /// Credit modality of the Cadastro Positivo; the DefaultValue is its CIP code.
    /// </summary>
    public enum CdMdldCIP
    {
        [DefaultValue("0101")] CreditoPessoal = 1,
        [DefaultValue("0108")] CDC = 8,
        [DefaultValue("0301")] CartaoCredito = 31,
        [DefaultValue("0401")] CreditoParcelado = 41
    }

    /// <summary>
    /// How an operation of a modality is reported.
    /// </summary>
    public enum TipoReporte
    {
        Contrato = 0,
        Parcelado = 1,
        Cartao = 2
    }
}

namespace IXTEREN.Back.BLL
{
    internal static class ConsultaBack
    {
        internal static MySqlCommand Comando(MySqlConnection pConexao, string pSQL, params object[] pValores)
        {
            var cmd = new MySqlCommand(pSQL, pConexao);
            foreach (var valor in pValores) cmd.Parameters.Add(new MySqlParameter { Value = valor });
            return cmd;
        }

        internal static MySqlConnection Abrir()
        {
            var conexao = new MySqlConnection(FactoryDados.StringConexao("BPOCONTABIL"));
            conexao.Open();
            return conexao;
        }
    }

    public class BoEventoContabilBackoffice
    {
        /// <summary>
        /// Operations contracted on the date, for their financed value.
        /// </summary>
        public List<EventoContabil> ObterEntradasOperacoes(DateTime pData)
            => Consultar("SELECT OPCODMDOP, OPNROPER, OPVLRFIN, OPDTBASE FROM OPERACAO WHERE OPDTBASE = ? ORDER BY OPNROPER", pData);

        /// <summary>
        /// Instalments paid on the date, for the value paid.
        /// </summary>
        public List<EventoContabil> ObterBaixasParcelas(DateTime pData)
            => Consultar("SELECT o.OPCODMDOP, p.PANROPER, p.PAVLRPGTO, p.PADTPGTO FROM PARCELA p JOIN OPERACAO o ON o.OPNROPER = p.PANROPER WHERE p.PADTPGTO = ? ORDER BY p.PANROPER, p.PANRPARC", pData);

        private List<EventoContabil> Consultar(string pSQL, DateTime pData)
        {
            var eventos = new List<EventoContabil>();
            using (var conexao = ConsultaBack.Abrir())
            using (var dr = ConsultaBack.Comando(conexao, pSQL, pData.Date).ExecuteReader())
            {
                while (dr.Read())
                    eventos.Add(new EventoContabil { CodigoModalidade = dr.GetInt32(0), NumeroOperacao = dr.GetString(1), Valor = dr.GetDecimal(2), Data = dr.GetDateTime(3) });
            }
            return eventos;
        }
    }

    public class BoFeriado
    {
        /// <summary>
        /// The holiday's description, or null when the date is no holiday.
        /// </summary>
        public string ConsultarFeriado(DateTime pData)
        {
            using (var conexao = ConsultaBack.Abrir())
                return ConsultaBack.Comando(conexao, "SELECT FEDESCR FROM FERIADO WHERE FEDATA = ?", pData.Date).ExecuteScalar() as string;
        }
    }

    public class BoRemessa3044Backoffice
    {
        private MySqlConnection conexao;

        /// <summary>
        /// The back office's 3044 events dated from pDtIni to pDtSaldo, as an open reader; call
        /// CloseConnection when done.
        /// </summary>
        public IDataReader ConsultarEventos(DateTime pDtSaldo, DateTime pDtIni)
        {
            conexao = ConsultaBack.Abrir();
            return ConsultaBack.Comando(conexao, "SELECT INNROPER, INNRPARC, INACAO, INIPOC, INCLS3050, INSALDOOPER, INDTSALDO, INATRASO, INTPEVENTO, INDTEVENTO, INVLREVENTO, INTXCESS FROM EVENTO_3044 WHERE INDTEVENTO BETWEEN ? AND ?", pDtIni.Date, pDtSaldo.Date).ExecuteReader();
        }

        public void CloseConnection()
        {
            conexao?.Dispose();
            conexao = null;
        }
    }
}
