using System.IO;
using System.Linq;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void Boot_ReachesTheMenuAndQuittingSaves()
    {
        Boot();
        Assert.True(Scenes.MainMenu.IsActive());
        UnityEngine.Application.Quit();
        Assert.NotEmpty(Directory.GetFiles(Path.Combine(DataPath, "internal", "DataStore"), "*.data"));
    }
}
