/*
 * Declares an empty class whose only member is a parameterless constructor.
 */
namespace LantaDex.ReportComponent.Commands
{
    class ResourceWrapper
    {
        public ResourceWrapper()
        {
        }
    }
}
