/*
 * Builds a grid mask texture with PixelsPerCell square pixels per cell and binds it to the
 * sprite's material. SetCell paints cells red or clear, and Apply uploads the changes and assigns
 * the texture. SetSprite must run before the offset helpers, because it computes the mask area's
 * pixel rectangle from MaskRect and the sprite and sets the material's mask offset and scale.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class SpriteGridMask : MonoBehaviour
{
    public string TextureParamName = "_MaskTex";
    public SpriteRenderer Sr;
    public FilterMode TexFilterMode;
    public int PixelsPerCell = 1;
    public TextureWrapMode TexWrapMode = TextureWrapMode.Clamp;
    public int GridSizeX;
    public int GridSizeY;
    public Rect MaskRect;

    Texture2D _maskTex;
    Rect _maskRect;
    Rect _maskRectInPixels;
    private int texSizeX;
    private int texSizeY;

    void Awake()
    {
        if (Sr == null)
        {
            Sr = GetComponent<SpriteRenderer>();
        }

        GridSizeX = Mathf.Max(1, GridSizeX);
        GridSizeY = Mathf.Max(1, GridSizeY);

        // With GridSizeX 8 and PixelsPerCell 4, the texture is 32 pixels wide.
        texSizeX = GridSizeX * PixelsPerCell;
        texSizeY = GridSizeY * PixelsPerCell;

        _maskTex = new Texture2D(texSizeX, texSizeY, TextureFormat.ARGB32, false);
        _maskTex.filterMode = TexFilterMode;
        _maskTex.wrapMode = TexWrapMode;
        for (int i = 0; i < texSizeX; i++)
        {
            for (int j = 0; j < texSizeY; j++)
            {
                _maskTex.SetPixel(i, j, Color.clear);
            }
        }
    }

    void OnDestroy()
    {
        if (_maskTex != null)
        {
            Destroy(_maskTex);
            _maskTex = null;
        }
    }


    public Vector2 GetOffsetInUnits(int x, int y)
    {
        Vector3 scale = Sr.transform.localScale;
        Vector2 spritePivot = new Vector2(Sr.sprite.pivot.x * scale.x, Sr.sprite.pivot.y * scale.y);

        Vector2 cellSize = new Vector2(_maskRectInPixels.width / GridSizeX, _maskRectInPixels.height / GridSizeY);
        // Gives the cell centre in pixels: with a 300-pixel-wide mask rect and GridSizeX 3, each
        // cell is 100 wide, so x = 1 lands at min.x + 150. Subtracting this from the scaled pivot
        // and dividing by pixelsPerUnit gives the cell-to-pivot offset in units.
        Vector2 cellOffset = _maskRectInPixels.min + new Vector2((x * cellSize.x) + cellSize.x * .5f, (y * cellSize.y) + (cellSize.y * .5f));
        Vector2 result = spritePivot - cellOffset;

        return new Vector2(result.x / Sr.sprite.pixelsPerUnit, result.y / Sr.sprite.pixelsPerUnit);
    }



    public Vector2 GetOffsetInPixels(int x, int y)
    {
        // Unlike GetOffsetInUnits, this gives the cell's lower-left corner rather than its centre,
        // in the same scaled pixel space as the mask rect.
        return _maskRectInPixels.min + new Vector2(x * _maskRectInPixels.width / GridSizeX, y * _maskRectInPixels.height / GridSizeY);
    }

    public void SetSprite(Sprite sprite)
    {
        Sr.sprite = sprite;
        UpdateMaskRect(MaskRect);
    }

    void UpdateMaskRect(Rect rect)
    {
        var spriteRect = Sr.sprite.rect;
        Vector3 scale = Sr.transform.localScale;
        _maskRect = rect;
        // MaskRect is read as fractions of the sprite's pixel size, multiplied by the transform
        // scale and truncated to whole pixels.
        _maskRectInPixels = new Rect((int)(rect.x * spriteRect.width * scale.x), (int)(rect.y * spriteRect.height * scale.y), (int)(rect.width * spriteRect.width * scale.x), (int)(rect.height * spriteRect.height * scale.y));


        Sr.material.SetTextureOffset(TextureParamName, -_maskRect.min);
        // A rect at (0.25, 0.25) with size 0.5 gives offset (-0.25, -0.25) and scale (2, 2).
        Sr.material.SetTextureScale(TextureParamName, new Vector2(1f / _maskRect.size.x, 1f / _maskRect.size.y));
    }

    public void SetCell(int x, int y, bool active)
    {
        if (_maskTex != null)
        {
            // Coordinates at or beyond the grid size are skipped, and nothing shows until Apply
            // uploads the texture.
            if (x < GridSizeX && y < GridSizeY)
            {
                Color color = active ? Color.red : Color.clear;
                int texX = x * PixelsPerCell;
                int texY = y * PixelsPerCell;
                for (int i = 0; i < PixelsPerCell; i++)
                {
                    for (int j = 0; j < PixelsPerCell; j++)
                    {
                        _maskTex.SetPixel(texX + i, texY + j, color);
                    }
                }
            }
        }
    }

    public void Apply()
    {
        if (_maskTex != null)
        {
            _maskTex.Apply();
        }

        if (Sr == null)
        {
            Sr = GetComponent<SpriteRenderer>();
        }

        Sr.material.SetTexture(TextureParamName, _maskTex);
    }
}
