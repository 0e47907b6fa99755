// Stand-in for CredentialManagement.PersistanceType of the CredentialManagement package (not served on NuGet).
namespace CredentialManagement;

public enum PersistanceType
{
    LocalComputer = 2
}
