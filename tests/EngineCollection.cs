using Xunit;

namespace Tests
{
    /// <summary>
    /// The engine's state is static, like the scripts' singletons: tests in this collection run
    /// one at a time.
    /// </summary>
    [CollectionDefinition("Engine", DisableParallelization = true)]
    public class EngineCollection
    {
    }
}
