using Xunit;
public class StoreTests { [Fact] public void Placeholder() { } }
