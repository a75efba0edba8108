/*
 * Three notification kinds numbered 0 to 2, with Success as the default value.
 */
namespace ElroVo.Enums
{
    public enum NotificationType
    {  
        Success,
        Error,
        Info
    }
}
