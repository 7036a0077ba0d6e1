/*
 * Language codes where no is -1, which leaves en as the zero default.
 */
namespace FenreLin
{
    public enum AppLanguage
    {
        no = -1,
        en = 0,
        cn = 1,
    }
}
