/*
 * Reads and writes the accounting Parametros through DispatcherParametros, with a new dispatcher
 * for each call.
 */
using System;
using IXTEREN.Contabil.DML;
using IXTEREN.Contabil.DAL;

namespace IXTEREN.Contabil.BLL
{
    public class BoParametros
    {
        public Parametros Consultar() => new DispatcherParametros().Consultar();

        /// <summary>
        /// Works as an upsert: it inserts when nothing is stored yet and otherwise alters the
        /// existing record, returning the dispatcher's result.
        /// </summary>
        public bool AtualizarParametros(Parametros parametros)
        {
            Parametros existente = Consultar();
            DispatcherParametros dspParametros = new DispatcherParametros();

            if (existente == null)
                return dspParametros.Incluir(parametros);

            return dspParametros.Alterar(parametros);
        }

        public void AtualizarUltimaData3044(DateTime pDataReferencia) => new DispatcherParametros().AtualizarUltimaData3044(pDataReferencia);
    }
}
