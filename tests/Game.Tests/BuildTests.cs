using Xunit;

namespace Game.Tests
{
    public class BuildTests
    {
        [Fact]
        public void GameLibraryLoads()
        {
            Assert.Equal("Game", typeof(ReaL.Logger).Assembly.GetName().Name);
        }
    }
}
