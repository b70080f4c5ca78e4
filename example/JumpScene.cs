// The Jump scene's builder (the stand-in for its scene file).
namespace Example
{
    public static class JumpScene
    {
        public static void Build()
        {
        }
    }
}
