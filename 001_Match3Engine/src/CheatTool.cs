/*
 * Draws an immediate-mode debug panel with a text field and a button, and pressing the button only
 * reports whether the typed text parses as an integer.
 */
using UnityEngine;

public class CheatTool : MonoBehaviour
{
    private string _match3Level = string.Empty;
    private string _status = string.Empty;

    void OnGUI()
    {
        _match3Level = GUI.TextField(new Rect(0, 0, 100, 20), _match3Level);
        GUI.Label(new Rect(0, 60, 500, 20), _status);

        if (GUI.Button(new Rect(0, 40, 100, 20), "Change"))
        {
            int level;

            if (int.TryParse(_match3Level, out level))
                _status = "OK !";
            else
                _status = "NOT A NUMBER !";
        }
    }
}
