/*
 * Declares BoBackOffice, a business class with no members or behaviour.
 */
namespace IXTEREN.Contabil.BLL
{
    public class BoBackOffice
    {
    }
}
