using Xunit;

public class StartScreenTests : Play
{
    [Fact]
    public void WorldSelectionOpensWithTheWorldsAndTheirPassedCount()
    {
        Load("StartScreen");
        Do("call GUIStartScreen.Start_Pressed");
        Assert.True(Find<UnityEngine.Transform>("WorldSelectionPanel").gameObject.activeSelf);
        Assert.Equal("0/5", Find<WorldBehaviour>("World_1").totalLevelsLabel.text);
    }
}
