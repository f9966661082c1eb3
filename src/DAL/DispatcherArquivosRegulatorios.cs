/*
 * Reads and updates the per-type control rows of regulatory files through three stored procedures,
 * handing each one a positional object array through AcessoTabelasJD. The two query methods share
 * one procedure, given either a file-type code or DBNull, and both turn rows into
 * ArquivoRegulatorio objects through PreencherModelo. The two update methods discard whatever the
 * helper returns.
 */
using System;
using System.Collections.Generic;
using System.Data;

using IXTEREN.Contabil.DML;
using static IXTEREN.Contabil.DML.TiposRegulatorios;
using IXTEREN.Util.Tipos;

namespace IXTEREN.Contabil.DAL
{
	/// <summary>
	/// Camada de acesso aos dispatchers dos arquivos regulatórios
	/// </summary>
	internal class DispatcherArquivosRegulatorios : DispatcherBaseJD
	{
		#region DISPATCHERS

		private const string PROC_CONTABIL_INC_SEQ_ARQUIVO_REGULATORIO = "JD_SP_CONTABIL_INC_SEQ_ARQUIVO_REGULATORIO";
		/// <summary>
		/// The consult procedure serves both the single-type query and the all-types query; only
		/// the parameter value differs.
		/// </summary>
		private const string PROC_CONTABIL_CONSULTAR_ARQUIVO_REGULATORIO = "JD_SP_CONTABIL_CONSULTAR_ARQUIVO_REGULATORIO";
		private const string PROC_CONTABIL_ATUALIZAR_ARQUIVO_REGULATORIO = "JD_SP_CONTABIL_ATUALIZAR_ARQUIVO_REGULATORIO";

		#endregion

		#region MÉTODOS

        public void IncrementarSequencialArquivo(TipoArquivo pArquivo, int pNroProcesso)
        {
            // The enum is cast to int, so the procedure receives the numeric code of the file
            // type, not its member name; the process number follows in second position.
            Object[] parametros = { (int)pArquivo, pNroProcesso };

            AcessoTabelasJD.ExecutarRequisicao(PROC_CONTABIL_INC_SEQ_ARQUIVO_REGULATORIO, ref parametros); 
        }

        public ArquivoRegulatorio ConsultarDetalhesArquivo(TipoArquivo pArquivo)
        {
            Object[] parametros = { (int) pArquivo };

            // Only the first table is read, so the procedure must return at least one table. When
            // it has several rows only the first is mapped, and with none the caller gets null.
            DataSet retornoDataSet = AcessoTabelasJD.ObterRegistros(PROC_CONTABIL_CONSULTAR_ARQUIVO_REGULATORIO, ref parametros);

            if (retornoDataSet.Tables[0].Rows.Count > 0)
            {
                return PreencherModelo(retornoDataSet.Tables[0].Rows[0]);
            }

            return null;
        }

        public List<ArquivoRegulatorio> ConsultarDetalhesArquivos()
        {
            // DBNull.Value takes the place of the file-type code that ConsultarDetalhesArquivo
            // sends, and every row the procedure then returns is mapped.
            Object[] parametros = { DBNull.Value };

            DataSet retornoDataSet = AcessoTabelasJD.ObterRegistros(PROC_CONTABIL_CONSULTAR_ARQUIVO_REGULATORIO, ref parametros);

            // With no rows the result is null, not an empty list, so callers must test for null
            // before iterating.
            if (retornoDataSet.Tables[0].Rows.Count > 0)
            {
                List<ArquivoRegulatorio> arquivosRegulatorios = new List<ArquivoRegulatorio>();
                foreach (DataRow dr in retornoDataSet.Tables[0].Rows)
                {
                    arquivosRegulatorios.Add(PreencherModelo(dr));
                }

                return arquivosRegulatorios;
            }

            return null;
        }

        public Boolean AtualizarDiretoriosGeracao(Dictionary<TipoArquivo, String> arquivoDiretorio)
        {
            // One procedure call is made per dictionary entry, each with the enum's integer code
            // and its directory; an empty dictionary makes no call. Each call's result is
            // discarded and true is returned once the loop ends, so the Boolean does not reflect
            // those results.
            foreach (var item in arquivoDiretorio)
            {
                Object[] parametros = { (int)item.Key, item.Value };
                
                AcessoTabelasJD.ExecutarRequisicao(PROC_CONTABIL_ATUALIZAR_ARQUIVO_REGULATORIO, ref parametros);   
            }

            return true;
        }
        
		#endregion

        #region TRADUÇÃO

        /// <summary>
        /// Maps one row by column name. Convert.ToInt32 throws on DBNull, so ARNROULTSEQ and
        /// ARNROULTPROCESS must be filled. ARTPARQ is read as text and turned into a TipoArquivo by
        /// the Parse extension.
        /// </summary>
        private ArquivoRegulatorio PreencherModelo(DataRow dr)
        {
            return new ArquivoRegulatorio()
            {
                DiretorioGeracao = Convert.ToString(dr["ARDIRGER"]),
                TipoArquivo = (Convert.ToString(dr["ARTPARQ"])).Parse<TipoArquivo>(),
                UltimoNumeroRemessa = Convert.ToInt32(dr["ARNROULTSEQ"]),
                UltimoNumeroProcesso = Convert.ToInt32(dr["ARNROULTPROCESS"])
            };
        }

        #endregion
	}
}
