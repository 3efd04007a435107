/*
 * Sizes the cells of the GridLayoutGroup on this object from its RectTransform size, padding and
 * spacing, using the counts passed to SetValues.
 */
using UnityEngine;
using UnityEngine.UI;

public class GridScaler : MonoBehaviour
{
  [HideInInspector] public int rows;
  [HideInInspector] public int cols = 7;
  private GridLayoutGroup grid;
  private RectOffset gridPadding;
  private RectTransform parent;
  private Vector2 lastSize;

  private void Start()
  {
      grid = GetComponent<GridLayoutGroup>();
      parent = GetComponent<RectTransform>();
      gridPadding = grid.padding;
      lastSize = Vector2.zero;
  }

  public void SetValues(int row, int columns)
  {
      rows = row;
      cols = columns;
  }

    private void Update()
    {
        if (lastSize == parent.rect.size)
        return;
      
      int paddingSize = (gridPadding.left + gridPadding.right);
      int paddingSizeY = (gridPadding.top + gridPadding.bottom);
      // Cell width splits the width left after padding and spacing by rows, while height uses
      // cols. For example, width 700, no padding, spacing 10 and 7 rows gives (700 - 60) / 7 =
      // 91.43, rounded to 91.
      float xSize = Mathf.Round((parent.rect.width - paddingSize - (rows - 1) * grid.spacing.x) / rows);
      float ySize = Mathf.Round((parent.rect.height - paddingSizeY - (cols - 1) * grid.spacing.y) / cols);
      grid.cellSize = new Vector2(xSize, ySize);
    }
}
