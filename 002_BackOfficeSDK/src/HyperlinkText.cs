/*
 * A Text whose content marks links with square brackets. While building the mesh, it strips the
 * brackets, records where each bracketed span starts and ends in the stripped text, and stores
 * rectangles around those spans. A click inside a rectangle opens the entry of _links with the
 * same index as its span, so the first bracket pair opens _links[0]. Rectangles are rebuilt on
 * every mesh population, so clicks and gizmos use the bounds from the last rebuild.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace BackOfficeSDK
{
  public class HyperlinkText : Text, IPointerClickHandler
  {
     [SerializeField]
     private string[] _links;

     [SerializeField]
     private Vector2 _boundsOffset;

     /// <summary>
     /// Font line height from the last generation, used to place each rectangle's second corner one
     /// line below the end cursor.
     /// </summary>
     private float _cachedLineHeight;

     // Data for interacting with links.
     List<Bounds2D> _bounds;
     // UIVertex array for storing the converted and offset vertices.
     readonly UIVertex[] _tempVerts = new UIVertex[4];
     
     protected override void OnPopulateMesh(VertexHelper toFill)
     {
         // Without a font, nothing is generated, and the previous mesh and link bounds are kept.
         if (font == null)
             return;
         // We don't care if we the font Texture changes while we are doing our Update.
         // The end result of cachedTextGenerator will be valid for this instance.
         // Otherwise we can get issues like Case 619238.
         m_DisableFontTextureRebuiltCallback = true;

         Vector2 extents = rectTransform.rect.size;

         // Replacing symbols.Creating short list of indexes for minimizing time consumption.
         List<int> linkSymbols = new List<int>();
         var orig = text;
         var offset = 0;
         // Example: "a[bc]d" has brackets at 1 and 4; subtracting the brackets already removed
         // gives 1 and 3, which in "abcd" are the first linked character and the character just
         // after the link.
         for (int i = 0; i < orig.Length; i++)
         {
             char symbol = orig[i];
             if (symbol == '[' || symbol == ']')
             {
                 // minus offset needed, because symbols are deleting
                 linkSymbols.Add(i - offset);
                 offset++;
             }
         }

         orig = orig.Replace("[", string.Empty).Replace("]", string.Empty);

         TextGenerationSettings settings = GetGenerationSettings(extents);
         cachedTextGenerator.PopulateWithErrors(orig, settings, gameObject);
         _cachedLineHeight = settings.font.lineHeight;

         // Apply the offset to the vertices
         IList<UIVertex> verts = cachedTextGenerator.verts;
         float unitsPerPixel = 1 / pixelsPerUnit;
         //Last 4 verts are always a new line... (\n)
         int vertCount = verts.Count - 4;

         // Early out if there are no characters to modify.
         if (vertCount <= 0)
         {
             toFill.Clear();
             return;
         }

         // The first vertex is scaled and snapped with PixelAdjustPoint; the difference is added
         // to every vertex so the text sits on whole pixels, and the extra work is skipped when
         // the difference is zero.
         Vector2 roundingOffset = new Vector2(verts[0].position.x, verts[0].position.y) * unitsPerPixel;
         roundingOffset = PixelAdjustPoint(roundingOffset) - roundingOffset;
         toFill.Clear();
         if (roundingOffset != Vector2.zero)
         {
             for (int i = 0; i < vertCount; ++i)
             {
                 // Each character is a quad of four vertices: i & 3 is the corner within the
                 // current quad, and the quad is added once its fourth corner is filled.
                 int tempVertsIndex = i & 3;
                 _tempVerts[tempVertsIndex] = verts[i];
                 _tempVerts[tempVertsIndex].position *= unitsPerPixel;
                 _tempVerts[tempVertsIndex].position.x += roundingOffset.x;
                 _tempVerts[tempVertsIndex].position.y += roundingOffset.y;
                 if (tempVertsIndex == 3)
                     toFill.AddUIVertexQuad(_tempVerts);
             }
         }
         else
         {
             for (int i = 0; i < vertCount; ++i)
             {
                 int tempVertsIndex = i & 3;
                 _tempVerts[tempVertsIndex] = verts[i];
                 _tempVerts[tempVertsIndex].position *= unitsPerPixel;
                 if (tempVertsIndex == 3)
                     toFill.AddUIVertexQuad(_tempVerts);
             }
         }
         m_DisableFontTextureRebuiltCallback = false;

         _bounds = new List<Bounds2D>();
         // Brackets are paired in order of appearance, so entries 0 and 1 form link 0 and entries
         // 2 and 3 form link 1; a trailing unpaired entry is dropped by the i + 1 bound.
         for (int i = 0; i + 1 < linkSymbols.Count; i += 2)
         {
             int startCharIndex = linkSymbols[i];
             int endCharIndex = linkSymbols[i + 1];
             int linkIndex = i/2;
             AddMultiLineBounds(startCharIndex, endCharIndex, linkIndex);
         }
     }

     public void OnPointerClick(PointerEventData eventData)
     {
         // The pointer position is moved into local space and tested against every rectangle, so a
         // point inside overlapping rectangles opens each of their links.
         for (int i = 0; i < _bounds.Count;i++)
         {
             if(_bounds[i].Inside(transform.InverseTransformPoint(eventData.position)))
             {
                 var k = _bounds[i].linkIndex;
                 Application.OpenURL(_links[k]);
             }
         }
     }

     void OnDrawGizmos()
     {
         Gizmos.color = Color.red;
         for (int i = 0; i < _bounds.Count; i++)
         {
             var b = _bounds[i];
             var wpMin = transform.TransformPoint(b.min);
             var wpMin1 = transform.TransformPoint(new Vector2(b.min.x, b.max.y));
             var wpMax = transform.TransformPoint(b.max);
             var wpMax1 = transform.TransformPoint(new Vector2(b.max.x, b.min.y));
             Gizmos.DrawLine(wpMin, wpMin1);
             Gizmos.DrawLine(wpMin1, wpMax);
             Gizmos.DrawLine(wpMax, wpMax1);
             Gizmos.DrawLine(wpMax1, wpMin);
         }
     }

     class Bounds2D
     {
         /// <summary>
         /// Starts inverted at the infinities, so the first AddPoint sets both corners.
         /// </summary>
         public Vector2 min = Vector2.positiveInfinity;
         public Vector2 max = Vector2.negativeInfinity;
         public int linkIndex;

         public void AddPoint(Vector2 point)
         {
             if (point.x < min.x)
                min.x = point.x;
             if (point.y < min.y)
                 min.y = point.y;
             if (point.x > max.x)
                 max.x = point.x;
             if (point.y > max.y)
                 max.y = point.y;
         }

         public bool Inside(Vector2 point)
         {
             // Comparisons are strict, so a point exactly on an edge counts as outside.
             return point.x > min.x && point.y > min.y && point.x < max.x && point.y < max.y;
         }
     }

     void AddMultiLineBounds(int startCharIndex, int endCharIndex,int linkIndex)
     {
         // Walks lines from last to first, and each line that the link's end reaches but its start
         // precedes gets a rectangle from the line's start to the current end. The end then moves
         // to just before that line. Example: a link from 5 to 25 with lines starting at 0, 10 and
         // 20 yields rectangles 20–25, 10–19 and 5–9.
         for (int lineIndex = cachedTextGenerator.lineCount - 1; lineIndex >= 0; lineIndex--)
         {
             int lineStart = cachedTextGenerator.lines[lineIndex].startCharIdx;
             if (endCharIndex >= lineStart)
             {
                 if (startCharIndex >= lineStart)
                 {
                     AddSingleLineBounds(startCharIndex, endCharIndex, linkIndex);
                     return;
                 }
                 else
                 {
                      AddSingleLineBounds(lineStart, endCharIndex, linkIndex);
                      endCharIndex = lineStart - 1;
                 }
             }
         }
     }

     void AddSingleLineBounds(int startCharIndex, int endCharIndex, int linkIndex)
     {

         // The rectangle runs from the start character's cursor position to the end character's
         // cursor position one line height lower, and both are divided by pixelsPerUnit to match
         // the mesh units.
         UICharInfo start = cachedTextGenerator.characters[startCharIndex];
         UICharInfo end = cachedTextGenerator.characters[endCharIndex];

         // cursorPos considering of colored <size> <color> constructions. "s1<color=w>zz</color>"
         Vector2 first= start.cursorPos / pixelsPerUnit;
         Vector2 last = end.cursorPos / pixelsPerUnit;
         Bounds2D bound = new Bounds2D();
         bound.linkIndex = linkIndex;

         Vector2 min = first;
         Vector2 max = new Vector2(last.x, last.y - _cachedLineHeight);

         // Bounds correction (for symbols intervals and for good mesh look)
         min -= _boundsOffset;
         max += _boundsOffset;

         bound.AddPoint(min);
         bound.AddPoint(max);

         _bounds.Add(bound);
     }
  }
}
