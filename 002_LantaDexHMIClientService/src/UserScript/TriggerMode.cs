/*
 * Lists eleven script trigger modes, from Change at 0 to Monthly at 10.
 */
namespace LantaDex.HMI.ClientService.UserScript
{
    public enum TriggerMode
    {
        Change, ChangeToTrue, ChangeToFalse,
        KeepTheTrue, KeepTheFalse,
        Start, Stop,
        OneShot, Periodic, Weekly, Monthly
    }
}
