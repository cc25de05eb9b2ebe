using CredentialManagement;

namespace CredentialManagement
{
    /// <summary>
    /// The type of credential.
    /// </summary>
    /// <remarks>Based on CRED_TYPE</remarks>
    public enum CredentialType : uint
    {
        /// <summary>
        ///  No credential type
        /// </summary>
        None = 0,

        /// <summary>
        ///  Generic Credential Type
        /// </summary>
        Generic = 1,

        /// <summary>
        ///  Domain Password Credential Type
        /// </summary>
        DomainPassword = 2,

        /// <summary>
        ///  Domain Certificate Credential Type
        /// </summary>
        DomainCertificate = 3,

        /// <summary>
        ///  Domain Visible Password Credential Type
        /// </summary>
        DomainVisiblePassword = 4
    }

    /// <summary>
    /// Enumeration representing DialogResult.
    /// </summary>
    public enum DialogResult
    {
        /// <summary>
        ///  Set when there is no result
        /// </summary>
        None = 0,

        /// <summary>
        ///  Set when the result is OK
        /// </summary>
        OK = 1,

        /// <summary>
        ///  Set when there the result is Cancelled
        /// </summary>
        Cancel = 2
    }

    /// <summary>
    /// Defines the way the Credentials are persisted.
    /// </summary>
    public enum PersistanceType : uint
    {
        /// <summary>
        /// Credential does not persist across sessions; but does throughout the session.
        /// </summary>
        Session = 1,
        /// <summary>
        /// Credential persists across sessions; on reboot, for example.
        /// </summary>
        LocalComputer = 2,

        /// <summary>
        /// Credential roams across domain.
        /// </summary>
        Enterprise = 3
    }
}
