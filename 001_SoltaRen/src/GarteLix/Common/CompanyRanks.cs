/*
 * Company rank values. A customer ranks as 7.0, held as a double.
 */
namespace GarteLix.Common
{
    public static class CompanyRanks
    {
        public const double Customer = 7.0;
    }
}
