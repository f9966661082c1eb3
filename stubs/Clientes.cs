// Stand-in for the maker's library IXTEREN.Clientes (not available here): which client this
// installation serves, read from the environment variable IXTEREN_CLIENTE (a member name of
// Sigla.Clientes; Padrao when unset).
using System;

namespace IXTEREN.Clientes
{
    public static class Sigla
    {
        public enum Clientes
        {
            Padrao = 0,
            Jalratix = 1
        }

        public static Clientes Cliente
            => Enum.TryParse(Environment.GetEnvironmentVariable("IXTEREN_CLIENTE"), true, out Clientes cliente) ? cliente : Clientes.Padrao;
    }
}
