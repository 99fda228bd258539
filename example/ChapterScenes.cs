using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    // The chapter title cards (Chapter1_Image..Chapter4_Image) and the Ending scene.
    public static class ChapterScenes
    {
        public static void BuildChapterImage(string name) { }
        public static void BuildEnding() { }
    }
}
