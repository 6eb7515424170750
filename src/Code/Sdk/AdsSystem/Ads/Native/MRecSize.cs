/*
 * Serializable width and height pair with a shared zero-sized default.
 */
namespace VelvaLin.AdsSystem
{
    [System.Serializable]
    public class MRecSize
    {
        public static readonly MRecSize Default = new MRecSize { width = 0, height = 0 };

        public int width;
        public int height;
    }
}
