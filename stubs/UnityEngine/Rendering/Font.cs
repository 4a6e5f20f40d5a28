// Stand-in for the Unity engine: UnityEngine.Font, CharacterInfo and FontStyle. Every glyph has the same
// simple metrics, scaled by the size; the glyphs sit in a 16 x 16 grid of the font texture.
namespace UnityEngine
{
    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }

    public struct CharacterInfo
    {
        public int advance;
        public int glyphWidth;
        public int glyphHeight;
        public int minX;
        public int maxX;
        public int minY;
        public int maxY;
        public Vector2 uvBottomLeft;
        public Vector2 uvBottomRight;
        public Vector2 uvTopRight;
    }

    public sealed class Font : Object
    {
        private const int DEFAULT_SIZE = 16;
        private const int GRID = 16;

        private Material m_Material;

        public Font(string name)
        {
            this.name = name;
        }

        // its texture is the glyph atlas
        public Material material
        {
            get
            {
                if (m_Material == null)
                {
                    m_Material = new Material(Shader.Find("UI/Default Font")) { name = "Font Material" };
                    m_Material.mainTexture = new Texture2D(256, 256) { name = "Font Texture" };
                }
                return m_Material;
            }
        }

        public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal)
        {
        }

        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size = 0, FontStyle style = FontStyle.Normal)
        {
            int s = size > 0 ? size : DEFAULT_SIZE;
            info = new CharacterInfo();
            info.advance = Mathf.RoundToInt(0.55f * s);
            info.minX = Mathf.RoundToInt(0.05f * s);
            info.maxX = Mathf.RoundToInt(0.5f * s);
            info.minY = -Mathf.RoundToInt(0.2f * s);
            info.maxY = Mathf.RoundToInt(0.7f * s);
            info.glyphWidth = info.maxX - info.minX;
            info.glyphHeight = info.maxY - info.minY;

            int cell = ch % (GRID * GRID);
            float left = (float)(cell % GRID) / GRID;
            float top = 1f - (float)(cell / GRID) / GRID;
            info.uvBottomLeft = new Vector2(left, top - 1f / GRID);
            info.uvBottomRight = new Vector2(left + 1f / GRID, top - 1f / GRID);
            info.uvTopRight = new Vector2(left + 1f / GRID, top);
            return true;
        }
    }
}
