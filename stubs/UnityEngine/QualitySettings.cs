// Stand-in for UnityEngine.QualitySettings (Unity engine): the project's quality level names and the current level, kept for real; nothing renders differently.
namespace UnityEngine
{
    public static class QualitySettings
    {
        private static string[] levelNames = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        private static int level = levelNames.Length - 1;

        public static string[] names { get { return (string[])levelNames.Clone(); } }

        /// <summary>Host: the project's levels, as its quality settings would list them.</summary>
        public static void SetNames(params string[] levelNamesInOrder)
        {
            levelNames = (string[])levelNamesInOrder.Clone();
            level = Mathf.Clamp(level, 0, levelNames.Length - 1);
        }

        public static int GetQualityLevel() { return level; }

        public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = Mathf.Clamp(index, 0, levelNames.Length - 1); }
    }
}
