/*
 * Three visitor grades numbered 0 to 2; the default value is Acceptable.
 */
namespace Norvivia.C4.SDK.Enums 
{
    internal enum UnacceptableVisitorStatus
    {
        Acceptable,
        Suspect,
        Unacceptable
    }
}
