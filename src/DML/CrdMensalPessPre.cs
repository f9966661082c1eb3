/*
 * Declares two unrelated property contracts for monthly figures. ICrdMensalCarRotativo repeats all
 * six members of ICrdMensalPessPreComum and adds four QtdCon counters typed as double. Neither
 * interface inherits from the other, so a change to a shared member has to be made in both.
 */
namespace IXTEREN.Contabil.DML
{
    public interface ICrdMensalCarRotativo
    {
        double SldBaiPrejuizo { get; set; } // (SaldoBaixado + 'VALORES DE PREJUIZO')
        double SldCarAte14 { get; set; }
        double SldCarAte60 { get; set; }
        double SldCarAte90 { get; set; }
        double SldCarMaior90 { get; set; }
        double QtdConAte14 { get; set; }
        double QtdConAte60 { get; set; }
        double QtdConAte90 { get; set; }
        double QtdConMaior90 { get; set; }
        double PrzMedCarteira { get; set; }
    }
    public interface ICrdMensalPessPreComum
    {
        double SldBaiPrejuizo { get; set; } // (SaldoBaixado + 'VALORES DE PREJUIZO')
        double SldCarAte14 { get; set; }
        double SldCarAte60 { get; set; }
        double SldCarAte90 { get; set; }
        double SldCarMaior90 { get; set; }
        double PrzMedCarteira { get; set; }
    }
}
