namespace ePodani.Helpers
{
    /// <summary>
    /// State of a stored submission. A new record starts as active, the default value.
    /// </summary>
    public enum SubmissionStatus
    {
        active,
        finished
    }
}
