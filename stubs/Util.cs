// Stand-in for the maker's utility library IXTEREN.Util (not available here): the extension
// methods, types and attributes that IXTEREN.Contabil calls, written from their callers.
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Reflection;

namespace IXTEREN.Util
{
    /// <summary>
    /// Person type of a client, written as TipCli.
    /// </summary>
    public enum TipoPessoa
    {
        Fisica = 1,
        Juridica = 2
    }

    public static class CpfCNPJ
    {
        /// <summary>
        /// The back office's 'F' (natural person) or 'J' (company) code.
        /// </summary>
        public static TipoPessoa Parse(string pTipoPessoa)
        {
            switch ((pTipoPessoa ?? string.Empty).Trim().ToUpperInvariant())
            {
                case "F": return TipoPessoa.Fisica;
                case "J": return TipoPessoa.Juridica;
                default: throw new ArgumentException("Tipo de pessoa desconhecido: " + pTipoPessoa);
            }
        }
    }
}

namespace IXTEREN.Util.DAL
{
    public static class DataRowExtensions
    {
        public static bool ExisteCampo(this DataRow pRow, string pCampo) => pRow.Table.Columns.Contains(pCampo);
    }
}

namespace IXTEREN.Util.Tipos
{
    public static class StringExtensions
    {
        public static string OnlyNumber(this string pTexto) => new string((pTexto ?? string.Empty).Where(char.IsDigit).ToArray());

        /// <summary>
        /// An enum member by name or by number.
        /// </summary>
        public static T Parse<T>(this string pTexto) where T : struct, Enum => (T)Enum.Parse(typeof(T), pTexto.Trim(), true);

        /// <summary>
        /// The enum member whose DefaultValueAttribute holds the text.
        /// </summary>
        public static T GetEnumValueFromDefaultValue<T>(this string pTexto) where T : struct, Enum
            => (T)IXTEREN.Util.DML.EnumUtil.GetEnumByDefaultValue(pTexto, typeof(T), null);
    }

    public static class EnumExtensions
    {
        public static string ToDescription(this Enum pValor) => Atributo<DescriptionAttribute>(pValor)?.Description ?? pValor.ToString();

        public static string ToDefaultValue(this Enum pValor) => Convert.ToString(Atributo<DefaultValueAttribute>(pValor)?.Value);

        private static A Atributo<A>(Enum pValor) where A : Attribute
            => pValor.GetType().GetField(pValor.ToString())?.GetCustomAttribute<A>();
    }

    public static class DateTimeExtensions
    {
        public static DateTime SubstractDays(this DateTime pData, int pDias) => pData.AddDays(-pDias);

        public static bool IsLastDayOfTheMonth(this DateTime pData) => pData.Day == DateTime.DaysInMonth(pData.Year, pData.Month);

        /// <summary>
        /// Last Monday-to-Friday day of the month.
        /// </summary>
        public static bool ÉUltimoDiaUtilDoMes(this DateTime pData)
        {
            var dia = new DateTime(pData.Year, pData.Month, DateTime.DaysInMonth(pData.Year, pData.Month));
            while (dia.DayOfWeek == DayOfWeek.Saturday || dia.DayOfWeek == DayOfWeek.Sunday) dia = dia.AddDays(-1);
            return pData.Date == dia;
        }
    }
}

namespace IXTEREN.Util.DML
{
    public static class EnumUtil
    {
        /// <summary>
        /// The member of pTipo whose DefaultValueAttribute equals pValor; pPadrao when none does
        /// (an exception when pPadrao is null).
        /// </summary>
        public static object GetEnumByDefaultValue(string pValor, Type pTipo, object pPadrao)
        {
            foreach (var campo in pTipo.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var atributo = campo.GetCustomAttribute<DefaultValueAttribute>();
                if (atributo != null && string.Equals(Convert.ToString(atributo.Value), pValor, StringComparison.OrdinalIgnoreCase))
                    return campo.GetValue(null);
            }
            return pPadrao ?? throw new ArgumentException($"Nenhum valor de {pTipo.Name} corresponde a '{pValor}'");
        }
    }
}

namespace IXTEREN.Util.Atributos
{
    /// <summary>
    /// Links a routine code to a page path and the roles that may open it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class RotaRotinaAttribute : Attribute
    {
        public string CodigoRotina { get; }
        public string Rota { get; }
        public string[] Perfis { get; }

        public RotaRotinaAttribute(string pCodigoRotina, string pRota, string[] pPerfis)
        {
            CodigoRotina = pCodigoRotina;
            Rota = pRota;
            Perfis = pPerfis;
        }
    }
}
