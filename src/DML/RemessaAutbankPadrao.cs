using System.ComponentModel.DataAnnotations;

namespace IXTEREN.Contabil.DML
{
    /// <summary>
    /// Estrutura padrão da Remessa Autbank para integração com o Autorizador. 
    /// </summary>
    public class RemessaAutbankPadrao
    {

        /// <summary>
        /// Data do Sistema
        /// </summary>
        [StringLength(10)]
        public string DTASISTEMA { get; set; }

        /// <summary>
        /// Código do Sistema   
        /// </summary>
        [StringLength(8)]
        public string CODSISTEMA { get; set; }

        /// <summary>
        /// Remessa      
        /// </summary>
        [StringLength(6)]
        public int REMESSA { get; set; }

        /// <summary>
        /// NSU Origem
        /// </summary>
        [StringLength(10)]
        public int NSUORIGEM { get; set; }

        /// <summary>
        /// Sequencial Item
        /// </summary>
        [StringLength(2)]
        public int SEQCIAORIGEM { get; set; }

        /// <summary>
        /// Código da Coligada
        /// </summary>
        [StringLength(3)]
        public int CODCOLIGADA { get; set; }

        /// <summary>
        /// Código da Agência
        /// </summary>
        [StringLength(5)]
        public int CODAGÊNCIA { get; set; }

        /// <summary>
        /// Unidade 
        /// </summary>
        [StringLength(5)]
        public int UNIDADE { get; set; }

        /// <summary>
        /// Nivel 1
        /// </summary>
        [StringLength(5)]
        public int NIVEL1 { get; set; }

        /// <summary>
        /// Nivel 2
        /// </summary>
        [StringLength(5)]
        public int NIVEL2 { get; set; }

        /// <summary>
        /// Nivel 3
        /// </summary>
        [StringLength(5)]
        public int NIVEL3 { get; set; }

        /// <summary>
        /// Nivel 4
        /// </summary>
        [StringLength(5)]
        public int NIVEL4 { get; set; }

        /// <summary>
        /// Data de Lançamento
        /// </summary>
        [StringLength(10)]
        public string DTALANCTO { get; set; }

        /// <summary>
        /// !-Valor de Entrada D-débito C-Crédito
        /// </summary>
        [StringLength(1)]
        public string DEBITACREDITA { get; set; }

        /// <summary>
        /// Valor                   
        /// </summary>
        [StringLength(19)]
        public decimal VALOR { get; set; }

        /// <summary>
        /// Agência Destino
        /// </summary>
        [StringLength(5)]
        public int AGEDESTINO { get; set; }

        /// <summary>
        /// Unidade Destino
        /// </summary>
        [StringLength(5)]
        public int UNIDADEDESTINO { get; set; }

        /// <summary>
        /// Nivel 1 Destino      
        /// </summary>
        [StringLength(5)]
        public int NIVEL1DESTINO { get; set; }

        /// <summary>
        /// Nivel 2 Destino      
        /// </summary>
        [StringLength(5)]
        public int NIVEL2DESTINO { get; set; }

        /// <summary>
        /// Nivel 3 Destino      
        /// </summary>
        [StringLength(5)]
        public int NIVEL3DESTINO { get; set; }

        /// <summary>
        /// Nivel 4 Destino      
        /// </summary>
        [StringLength(5)]
        public int NIVEL4DESTINO { get; set; }

        /// <summary>
        /// Histórico        
        /// </summary>
        [StringLength(4)]
        public int HISTORICO { get; set; }

        /// <summary>
        /// Complemento        
        /// </summary>
        [StringLength(30)]
        public string COMPLEMENTO1 { get; set; }

        /// <summary>
        /// Complemento        
        /// </summary>
        [StringLength(30)]
        public string COMPLEMENTO2 { get; set; }

        /// <summary>
        /// Complemento        
        /// </summary>
        [StringLength(30)]
        public string COMPLEMENTO3 { get; set; }

        /// <summary>
        /// Complemento        
        /// </summary>
        [StringLength(30)]
        public string COMPLEMENTO4 { get; set; }

        /// <summary>
        /// Complemento        
        /// </summary>
        [StringLength(30)]
        public string COMPLEMENTO5 { get; set; }

        /// <summary>
        /// Forma de Lançamento
        /// </summary>
        [StringLength(2)]
        public string FORMALANCTO { get; set; }

        /// <summary>
        /// Tipo de Lançamento   1- Normal     
        ///                                    2- Referente a provisões, depreciações, etc.     
        ///                                    3- Rateio de despesa     
        ///                                    4- Distribuição de despesa era movimentação dos departamentos para os diversos CCs     
        ///                                    8 - Regularização  para contabilziacao do saldo contabil para todas contas.     
        ///                                                      
        /// </summary>
        [StringLength(1)]
        public int TPOLANCTO { get; set; }

        /// <summary>
        /// Evento
        /// </summary>
        [StringLength(5)]
        public int EVENTO { get; set; }

        /// <summary>
        /// Modelo
        /// </summary>
        [StringLength(5)]
        public int MODELO { get; set; }

        /// <summary>
        /// Sequencial Item
        /// </summary>
        [StringLength(2)]
        public int SEQCIAITEM { get; set; }

        /// <summary>
        /// Tabela DB
        /// </summary>
        [StringLength(6)]
        public int TABELA_DB { get; set; }

        /// <summary>
        /// Código do Centro de Custo
        /// </summary>
        [StringLength(7)]
        public int CODCCUSTO_DB { get; set; }

        /// <summary>
        /// Código do Produto
        /// </summary>
        [StringLength(10)]
        public int CODPRODUTO_DB { get; set; }

        /// <summary>
        /// Tipo de Crédito
        /// </summary>
        [StringLength(2)]
        public int TIPOCREDITO_DB { get; set; }

        /// <summary>
        /// Código da Atividade
        /// </summary>
        [StringLength(5)]
        public int CODATIVIDADE_DB { get; set; }

        /// <summary>
        /// Tipo da Conta
        /// </summary>
        [StringLength(10)]
        public string TPOCONTA_DB { get; set; }

        /// <summary>
        /// Conta
        /// </summary>
        [StringLength(15)]
        public int CONTA_DB { get; set; }

        /// <summary>
        /// Reduzido
        /// </summary>
        [StringLength(8)]
        public int REDUZIDO_DB { get; set; }

        /// <summary>
        /// Conta Auxiliar
        /// </summary>
        [StringLength(10)]
        public int CTAAUXILIAR_DB { get; set; }

        /// <summary>
        /// Conta Corrente
        /// </summary>
        [StringLength(10)]
        public int CTACORRENTE_DB { get; set; }

        /// <summary>
        /// Tabela CR
        /// </summary>
        [StringLength(6)]
        public int TABELA_CR { get; set; }

        /// <summary>
        /// Código do Centro de Custo
        /// </summary>
        [StringLength(7)]
        public int CODCCUSTO_CR { get; set; }

        /// <summary>
        /// Código do Produto
        /// </summary>
        [StringLength(10)]
        public int CODPRODUTO_CR { get; set; }

        /// <summary>
        /// Tipo de Crédito
        /// </summary>
        [StringLength(2)]
        public int TIPOCREDITO_CR { get; set; }

        /// <summary>
        /// Código da Atividade
        /// </summary>
        [StringLength(5)]
        public int CODATIVIDADE_CR { get; set; }

        /// <summary>
        /// Tipo da Conta
        /// </summary>
        [StringLength(10)]
        public string TPOCONTA_CR { get; set; }

        /// <summary>
        /// Conta
        /// </summary>
        [StringLength(15)]
        public int CONTA_CR { get; set; }

        /// <summary>
        /// Reduzido
        /// </summary>
        [StringLength(8)]
        public int REDUZIDO_CR { get; set; }

        /// <summary>
        /// Conta Auxiliar
        /// </summary>
        [StringLength(10)]
        public int CTAAUXILIAR_CR { get; set; }

        /// <summary>
        /// Conta Corrente
        /// </summary>
        [StringLength(10)]
        public int CTACORRENTE_CR { get; set; }

        /// <summary>
        /// tipo de moeda
        /// </summary>
        [StringLength(10)]
        public int TPOMOEDA { get; set; }

        /// <summary>
        /// Quantidade de Moeda (Dólar)
        /// </summary>
        [StringLength(19)]
        public decimal QTDDEMOEDA { get; set; }

        /// <summary>
        /// Valor de Moeda (Dólar)
        /// </summary>
        [StringLength(19)]
        public decimal VALORMOEDA { get; set; }

        /// <summary>
        /// 0=Não, 1=Sim
        /// </summary>
        [StringLength(1)]
        public int INDREPROCESSAMENTO { get; set; }

        /// <summary>
        /// Código do Gerente
        /// </summary>
        [StringLength(7)]
        public int CODGERENTE { get; set; }

        /// <summary>
        /// Número do Documento
        /// </summary>
        [StringLength(10)]
        public int NUMERODOCTO { get; set; }

        /// <summary>
        /// Data do Documento
        /// </summary>
        [StringLength(10)]
        public string DTADOCTO { get; set; }

        /// <summary>
        /// Indica se o registro foi atualizado
        /// </summary>
        [StringLength(1)]
        public int INDATUALIZADO { get; set; }

        /// <summary>
        /// Indica se o registro foi cancelado
        /// </summary>
        [StringLength(1)]
        public int INDCANCELADO { get; set; }

        /// <summary>
        /// Indica se o registro foi estornado. Indica se foi feito um lançamento em crédito ou débito.
        /// </summary>
        [StringLength(1)]
        public int INDESTORNADO { get; set; }

        /// <summary>
        /// Data da Última Atualização
        /// </summary>
        [StringLength(30)]
        public string DTAULTATUALIZACAO { get; set; }

        /// <summary>
        /// Login do Usuário
        /// </summary>
        [StringLength(50)]
        public string LOGINUSUARIO { get; set; }

    }
}
