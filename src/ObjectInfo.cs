/*
 * Stores per-object display data (a sprite, a name, base text, three text lines and a verb) plus a
 * boolean flag, all set in the Inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectInfo : MonoBehaviour
{
    public bool incriminating;
    public Sprite obj_sprite;
    /// <summary>
    /// These defaults apply only until the Inspector saves other values for a component instance.
    /// </summary>
    public string obj_name = "Default Name";
    public string obj_base = "Default Base Text!";
    public string obj_line1 = "Line 1 Text";
    public string obj_line2 = "Line 2 Text";
    public string obj_line3 = "Line 3 Text";
    public string obj_verb = "Verby";

    void Start()
    {
    }
}
