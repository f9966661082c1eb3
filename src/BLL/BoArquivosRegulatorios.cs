/*
 * Passes every regulatory-file request straight to DispatcherArquivosRegulatorios, building a new
 * dispatcher on each call so no state is kept between calls. BoRegulatorios reads a file's details
 * here to get its generation directory and last remittance number. Advancing the sequence number
 * is a separate call, IncrementarSequencialArquivo.
 */
using IXTEREN.Contabil.DAL;
using IXTEREN.Contabil.DML;
using static IXTEREN.Contabil.DML.TiposRegulatorios;
using IXTEREN.Util.Tipos;
using System.Collections.Generic;

namespace IXTEREN.Contabil.BLL
{
    public class BoArquivosRegulatorios
    {
        public void IncrementarSequencialArquivo(TipoArquivo pArquivo, int pNroProcesso)
        {
            new DispatcherArquivosRegulatorios().IncrementarSequencialArquivo(pArquivo, pNroProcesso);
        }

        public ArquivoRegulatorio ConsultarDetalhesArquivo(TipoArquivo tipoArquivo) => new DispatcherArquivosRegulatorios().ConsultarDetalhesArquivo(tipoArquivo);

        public List<ArquivoRegulatorio> ConsultarDetalhesArquivos() => new DispatcherArquivosRegulatorios().ConsultarDetalhesArquivos();

        public bool AtualizarDiretoriosGeracao(Dictionary<TipoArquivo, string> arquivoDiretorio) => new DispatcherArquivosRegulatorios().AtualizarDiretoriosGeracao(arquivoDiretorio);
    }
}
