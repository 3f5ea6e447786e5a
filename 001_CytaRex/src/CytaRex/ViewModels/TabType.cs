/*
 * Names three tabs: history, under process, and new request.
 */
namespace CytaRex.ViewModels
{
    public enum TabType
    {
        TabHistoryType,
        TabUnderProcessType,
        TabRequestType
    };
}
