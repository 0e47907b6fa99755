/*
 * Lets the strong-named test assembly Rpc.Statistics.Tests, identified by the public key below,
 * use this assembly's internal types. The empty class carries no members.
 */
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Rpc.Statistics.Tests,PublicKey=" + "0024000004800000940000000602000000240000525341310004000001000100e5b2f11102afd7fac00238dc316fddfc46b4aea6236e5b08809499d0e7dc77144a285dd6ef4e833d7f34521ad4d6b6f90b3211b"
                                                              + "6d39d25e7cb81d1c192fa3e81e777c1208bf96df675c3f815cd4bc1e56e72fa5d07c5ca7bc2d8f56123b87f6cb76bd37ccfd0520adebea610eddbec0a8a92efa75d09f518b0ac89078ae")]

namespace DeepL.Rpc.Statistics;

internal class AssemblyInfo
{
}
