using Xunit;
namespace LadderEditor.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Starts()
        {
            var f = new Seqduino.frmMain();
            Assert.NotNull(f);
        }
    }
}
