/*
 * Holds the StatusCadastroPositivo codes, which step by ten from NaoEnviado at 0 to Cancelado at
 * 60.
 */
namespace IXTEREN.Contabil.DML.CadastroPositivo
{
    public class CadastroPositivo
    {
        public enum StatusCadastroPositivo
        {
            NaoEnviado = 0,
            Enviar = 10,
            Enviado = 20,
            Atualizar = 30,
            Atualizado = 40,
            Excluir = 50,
            Cancelado = 60         
        }
    }
}
