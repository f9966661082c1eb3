/*
 * Data holder for an accounting history: ID, code and title.
 */
namespace IXTEREN.Contabil.DML
{
    public class HistoricoContabil
    {
        public int ID { get; set; }

        public string Codigo { get; set; }

        public string Titulo { get; set; }
    }
}
