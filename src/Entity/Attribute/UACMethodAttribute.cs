namespace Entity.Attribute
{
    /// <summary>
    /// Marks a method that changes the machine (its scheduled tasks) and so needs the rights of an
    /// administrator under Windows User Account Control.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Method)]
    public class UACMethodAttribute : System.Attribute
    {
    }
}
