namespace ePodani.Enums
{
    /// <summary>
    /// The kind of request a run makes: -n gives DPN, -d gives NP2025, neither leaves Unknown.
    /// </summary>
    public enum SubmissionType
    {
        Unknown,
        DPN,
        NP2025
    }
}
