/*
 * Checks that __dtor on a new ACMCLAntiGrounding runs without throwing.
 */
using CMAdapter;
using Xunit;

public class ACMCLAntiGroundingTests
{
    [Fact]
    public void DtorFindsAndRunsObjectFinalize()
    {
        new ACMCLAntiGrounding().__dtor();
    }
}
