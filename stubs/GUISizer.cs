// Stand-in for GUISizer, an outside Unity script that lays a GUI out in a fixed design size and
// scales it to the screen: a small working replacement written from Buttons' calls.
using System;
using UnityEngine;

/// <summary>
/// Lays rects out in a 1470 by 1080 design, scaled to fit the screen and anchored where BeginGUI
/// says, and hands them on to GUI.Box and GUI.Button.
/// </summary>
public static class GUISizer
{
    private const float DesignWidth = 1470f;
    private const float DesignHeight = 1080f;

    private static float _scale = 1f;
    private static float _left;
    private static float _top;

    public enum PositionDef
    {
        bottomMiddle
    }

    public class GUIParams
    {
        public string text;

        private readonly Rect _rect;
        private readonly bool _unscaled;

        /// <summary>
        /// A rect in design units, or in screen pixels as it stands when unscaled.
        /// </summary>
        public GUIParams(int left, int top, int width, int height, string text, bool unscaled)
        {
            _rect = new Rect(left, top, width, height);
            this.text = text;
            _unscaled = unscaled;
        }

        public Rect ToScreen()
        {
            if (_unscaled)
            {
                return _rect;
            }
            return new Rect(_left + _rect.x * _scale, _top + _rect.y * _scale, _rect.width * _scale, _rect.height * _scale);
        }
    }

    /// <summary>
    /// Sets the scale and anchor for the rects that follow; it does not need the last EndGUI.
    /// bottomMiddle puts the design's bottom edge on the screen's, centred across it.
    /// </summary>
    public static void BeginGUI(PositionDef position)
    {
        _scale = Math.Min(Screen.width / DesignWidth, Screen.height / DesignHeight);
        _left = (Screen.width - DesignWidth * _scale) / 2f;
        _top = Screen.height - DesignHeight * _scale;
    }

    public static void MakeBox(GUIParams box, string text)
    {
        GUI.Box(box.ToScreen(), text);
    }

    public static bool ButtonPressed(GUIParams button, GUIStyle style)
    {
        return GUI.Button(button.ToScreen(), button.text, style);
    }

    public static void EndGUI()
    {
        _scale = 1f;
        _left = 0f;
        _top = 0f;
    }
}
