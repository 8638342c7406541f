/*
 * Static layer over Unity's Input that lets UI controls inject axis and button values by name;
 * readers call GetAxis and GetButton here instead of Input.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimInput
{
    private static Dictionary<string, float> axes = new Dictionary<string, float>();
    private static Dictionary<string, bool> buttons = new Dictionary<string, bool>();

    public static float GetAxis(string name)
    {
        // A stored 0 counts as no override, so the real axis is read instead.
        if (axes.ContainsKey(name))
        {
            float temp = axes[name];
            if (temp != 0)
            {
                return temp;
            }
        }
        return Input.GetAxis(name);
    }

    public static void SetAxis(string name, float value)
    {
        axes[name] = value;
    }

    public static bool GetButton(string name)
    {
        // Once a name has been set, the stored value wins even when false, and the real button is
        // no longer read for that name.
        if (buttons.ContainsKey(name))
        {
            return buttons[name];
        }
        return Input.GetButton(name);
    }

    public static void SetButton(string name, bool down)
    {
        buttons[name] = down;
    }
}
