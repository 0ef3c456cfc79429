namespace Entity.Attribute
{
    /// <summary>
    /// Marks a method whose data only a 32-bit process can read; its twin named ...32 is the one
    /// that the 32-bit service calls.
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Method)]
    public class Requires32BitModeAttribute : System.Attribute
    {
    }
}
