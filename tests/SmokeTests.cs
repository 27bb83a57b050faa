using Xunit;

public class SmokeTests : SceneTest {
    [Fact]
    public void FieldStarts() {
        Start("Field");
        H.Do("wait 10");
        Assert.Equal("Home", Label("MainBtn0"));
    }
}
