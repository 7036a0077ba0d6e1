/*
 * Application identifiers numbered from 0 upward in declared order, so dailyvitals is 7.
 */
namespace FenreLin
{
    public enum AppName
    {
        ZenretecDashboard = 0,
        ZenretecEnglish,
        ZenretecEnglish2,
        ZenretecChat,
        ZenretecCreate,
        ZenretecTrivia,
        ZenretecConnect,
        dailyvitals
    }
}
