using Xunit;
public class Smoke { [Fact] public void Runs() { Assert.Equal(0, core.Functions.Padding(16, 16)); } }
