/*
 * Holds only a nested enum, whose single member is Background; the outer class has no other
 * members.
 */
namespace LantaDex.HMI.WebDesigner.WebHMI
{
    public class WebHMIConst
    {
        public enum ManualAtrrEnum
        {
            Background
        }
    }

    
}
