// Stand-in for CredentialManagement.CredentialType of the CredentialManagement package (not served on NuGet).
namespace CredentialManagement;

public enum CredentialType
{
    Generic = 1
}
