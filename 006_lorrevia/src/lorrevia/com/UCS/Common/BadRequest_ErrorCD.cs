namespace lorrevia.com.UCS.Common
{
    /// <summary>
    /// Error code of a 400 answer ("ErrorCD" of its body). Each value is its code number, so the
    /// default 0 names no code.
    /// </summary>
    public enum BadRequest_ErrorCD
    {
        /// <summary>The instance cannot be created (a user-level error).</summary>
        E0121 = 121,
        /// <summary>No such calendar.</summary>
        E4502 = 4502,
        /// <summary>No such certificate.</summary>
        E6002 = 6002,
        /// <summary>Wrong CredentialPassword.</summary>
        E6006 = 6006,
        /// <summary>Invalid owner code.</summary>
        E9201 = 9201,
        /// <summary>Owner not found.</summary>
        E9202 = 9202,
        /// <summary>Invalid task code.</summary>
        E9601 = 9601,
        /// <summary>Task not found.</summary>
        E9602 = 9602,
        /// <summary>Module not found.</summary>
        E9622 = 9622
    }
}
