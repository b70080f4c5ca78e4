// The Story scene's builder (the stand-in for its scene file).
namespace Example
{
    public static class StoryScene
    {
        public static void Build()
        {
        }
    }
}
