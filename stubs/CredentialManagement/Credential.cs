// Stand-in for the NuGet package CredentialManagement, which the registry here does not serve.
// Only the members GarbeRa calls: one credential of the Windows Credential Manager.
namespace CredentialManagement
{
    /// <summary>
    /// One stored generic credential: its target name, user name and password.
    /// </summary>
    public class Credential
    {
        public string Target { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }
    }
}
