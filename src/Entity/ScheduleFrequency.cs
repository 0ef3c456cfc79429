namespace Entity
{
    /// <summary>
    /// How often a scheduled task runs; None runs it once.
    /// </summary>
    public enum ScheduleFrequency
    {
        None = 0,
        Daily = 1,
        Weekly = 2,
        Montly = 3
    }
}
