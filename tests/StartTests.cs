using Xunit;

public class StartTests
{
    [Fact]
    public void LogoFadesIntoTheSplash()
    {
        Run run = new Run();
        run.Do("wait 0.9");
        Assert.Equal("Logo_quavoTec", run.Scene);
        run.Do("wait 0.2");
        Assert.Equal("Splash", run.Scene);
    }
}
