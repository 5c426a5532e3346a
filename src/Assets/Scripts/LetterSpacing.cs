/*
 * UI vertex effect that spreads apart the characters of a sibling Text component by shifting each
 * glyph's four vertices sideways.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI
{
  [AddComponentMenu("UI/Effects/Letter Spacing", 14)]
  public class LetterSpacing : BaseVertexEffect
  {
    [SerializeField]
    private float m_spacing;

    protected LetterSpacing() { }

    public float spacing
    {
      get { return m_spacing; }
      set
      {
        // Skips redundant rebuilds; any real change marks the graphic's vertices dirty so
        // ModifyVertices runs again.
        if (m_spacing == value)
          return;
        m_spacing = value;
        if (graphic != null)
          graphic.SetVerticesDirty();
      }
    }

    override public void ModifyVertices(List<UIVertex> verts)
    {
      if (!IsActive())
        return;

      Text component = GetComponent<Text>();
      if (component == null)
      {
        Debug.LogWarning("LetterSpacing: Missing Text component");
        return;
      }

      string[] lines = component.text.Split('\n');

      Vector3 offset = Vector3.zero;
      // The spacing scales with font size: spacing 10 at size 40 gives 4 units between letters.
      float letter_offset = spacing * component.fontSize / 100.0f;
      float alignment_factor = 0;
      int vert_index = 0;

      switch (component.alignment)
      {
        case TextAnchor.LowerLeft: case TextAnchor.MiddleLeft: case TextAnchor.UpperLeft:
          alignment_factor = 0.0f;
          break;
        case TextAnchor.LowerCenter: case TextAnchor.MiddleCenter: case TextAnchor.UpperCenter:
          alignment_factor = 0.5f;
          break;
        case TextAnchor.LowerRight: case TextAnchor.MiddleRight: case TextAnchor.UpperRight:
          alignment_factor = 1.0f;
          break;
      }

      for (int idx = 0; idx < lines.Length; idx++)
      {
        string line = lines[idx];
        // Re-centres each aligned line. With centre alignment, 5 characters and an offset of 4,
        // line_offset is 8, so the glyphs move by -8, -4, 0, 4 and 8.
        float line_offset = (line.Length - 1) * letter_offset * alignment_factor;

        for (int idx2 = 0; idx2 < line.Length; idx2++)
        {
          // Assumes each character owns four consecutive vertices, in text order.
          int i = vert_index * 4 + 0;
          int j = vert_index * 4 + 1;
          int k = vert_index * 4 + 2;
          int l = vert_index * 4 + 3;

          // Stops quietly if the text has more characters than the vertex list holds quads.
          if (l > verts.Count - 1)
            return;

          UIVertex uiVertex1 = verts[i];
          UIVertex uiVertex2 = verts[j];
          UIVertex uiVertex3 = verts[k];
          UIVertex uiVertex4 = verts[l];

          offset = Vector3.right * (letter_offset * idx2 - line_offset);

          uiVertex1.position += offset;
          uiVertex2.position += offset;
          uiVertex3.position += offset;
          uiVertex4.position += offset;

          verts[i] = uiVertex1;
          verts[j] = uiVertex2;
          verts[k] = uiVertex3;
          verts[l] = uiVertex4;
          vert_index++;
        }
        // The extra step skips the quad that belongs to the newline character removed by Split.
        vert_index++;
      }

    }
  }
}
