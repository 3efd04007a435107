/*
 * Shows one debug parameter as a bold title and a value in a horizontal row, with both texts built
 * in code at Start. The GameObject's name is the key: it becomes the title text and is used to
 * look up DebugPanel.main.parameters, whose value is copied into the row every frame. The row asks
 * DebugPanelViewport to remove it once the parameter is gone, once its category is switched off,
 * or when it belongs to a default-log category while those are ignored.
 */
using UnityEngine;
using UnityEngine.UI;


public class DebugPanelField : MonoBehaviour
{
    Text valueT;
    Text titleT;



    Color mColor = Color.white;

    /// <summary>
    /// A colour set before Start is stored and applied when the texts are created, and later sets
    /// recolour both texts at once.
    /// </summary>
    public Color color
    {
        get
        {
            return mColor;
        }

        set
        {
            mColor = value;
            if (valueT != null)
                valueT.color = mColor;
            if (titleT != null)
                titleT.color = mColor;
        }
    }

    void Start()
    {
        // Padding of 5 goes on the left and right only, and with no forced expansion each text
        // keeps its preferred size.
        var hlg = gameObject.AddComponent<HorizontalLayoutGroup>();
        hlg.padding = new RectOffset(5, 5, 0, 0);
        hlg.childForceExpandHeight = false;
        hlg.childForceExpandWidth = false;
        hlg.transform.localScale = new Vector3(1, 1, 1);
        titleT = new GameObject().AddComponent<Text>();
        titleT.transform.SetParent(transform);
        titleT.name = "Title";
        titleT.color = color;
        titleT.font = DebugPanelViewport.arial;
        titleT.text = name;
        titleT.fontStyle = FontStyle.Bold;
        titleT.fontSize = 14;
        titleT.transform.localScale = new Vector3(1, 1, 1);
        // A minimum width of 100 gives titles a shared column, so values line up across rows.
        var lee = titleT.gameObject.AddComponent<LayoutElement>();
        lee.minWidth = 100;

        valueT = new GameObject().AddComponent<Text>();
        valueT.transform.SetParent(transform);
        valueT.name = "Value";
        valueT.color = color;
        valueT.fontSize = 14;
        valueT.font = DebugPanelViewport.arial;
        valueT.transform.localScale = new Vector3(1, 1, 1);
    }

    void Update()
    {
        // Does nothing until Start has built the texts.
        if (!valueT)
        {
            return;
        }

        if (DebugPanel.main.parameters.ContainsKey(name))
        {
            // Categories reported by IsDeflog are dropped while ignoreDefLog is on, and otherwise
            // the category's flag in categories decides whether the value is shown.
            if (!DebugPanel.main.ignoreDefLog || !DebugPanel.IsDeflog(DebugPanel.main.parameters[name].category))
            {
                if (DebugPanel.main.categories[DebugPanel.main.parameters[name].category])
                {

                    valueT.text = DebugPanel.main.parameters[name].value;
                }
                else
                {
                    DebugPanelViewport.RemoveField(name);
                }
            }
            else
            {
                DebugPanelViewport.RemoveField(name);
            }
        }
        else
        {
            DebugPanelViewport.RemoveField(name);
        }
    }
}
