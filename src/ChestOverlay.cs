/*
 * Draws the four tracker counts each frame as an IMGUI panel in a semi-transparent box near the
 * lower left of the screen. Styles are built lazily on the first OnGUI call. Each line is drawn
 * twice, first black and offset, then white, to give a drop shadow. Disabling or destroying the
 * component runs OverlayManager.SafeCleanup.
 */
using UnityEngine;
using BepInEx;


namespace MEGABONK_SIMPLE_MOD
{
    public class ChestOverlay : MonoBehaviour
    {
        private GUIStyle textStyle;
        private GUIStyle boxStyle;
        private Rect boxRect;
        private Texture2D bgTex;

        private bool stylesReady = false;

        private void OnGUI()
        {
            // GUI.skin can only be read inside OnGUI, so styles are built here on the first draw.
            // boxRect is fixed at that point: on a 1080-pixel-high screen the box sits at y 864
            // and does not follow later resolution changes.
            if (!stylesReady)
            {
                SetupStyles();
                stylesReady = true;
            }

            GUI.BeginGroup(boxRect, GUIContent.none, boxStyle);

            // The finally block keeps BeginGroup and EndGroup paired even if drawing a label
            // throws.
            try
            {
                // Rows are 24 pixels apart inside the 130-pixel group, which leaves room for a
                // fifth row at y 104.
                DrawShadowedLabel(new Rect(10, 8, 230, 25),
                    $"Chests: {ChestTracker.unopenedChests}/{ChestTracker.totalChests}");

                DrawShadowedLabel(new Rect(10, 32, 230, 25),
                    $"ShadyGuys: {ShadyGuyTracker.disappeared}/{ShadyGuyTracker.total}");

                DrawShadowedLabel(new Rect(10, 56, 230, 25),
                    $"Shrines: {ChargeShrineTracker.ActiveShrineCount}/{ChargeShrineTracker.total}");

                DrawShadowedLabel(new Rect(10, 80, 230, 25),
                    $"Moai: {MoaiTracker.interacted}/{MoaiTracker.total}");

                // Moai counts are not part of this test, so the hint can appear beside a nonzero
                // Moai total.
                if (ChestTracker.totalChests == 0 && ShadyGuyTracker.total == 0 && ChargeShrineTracker.ActiveShrineCount == 0)
                    DrawShadowedLabel(new Rect(10, 104, 230, 25), "Waiting for spawns...");
            }
            finally
            {
                GUI.EndGroup();
            }
        }


        private void SetupStyles()
        {
            // Text style
            textStyle = new GUIStyle(GUI.skin.label)
            {
                fontSize = 20,
                fontStyle = FontStyle.Bold,
                alignment = TextAnchor.UpperLeft
            };
            textStyle.normal.textColor = Color.white;

            // Background style
            bgTex = new Texture2D(1, 1);
            // A 1x1 half-transparent black pixel, stretched as the box background; Apply uploads
            // it to the GPU.
            bgTex.SetPixel(0, 0, new Color(0, 0, 0, 0.5f));
            bgTex.Apply();

            boxStyle = new GUIStyle(GUI.skin.box);
            boxStyle.normal.background = bgTex;
            boxStyle.border = new RectOffset();
            boxStyle.border.left = 6;
            boxStyle.border.right = 6;
            boxStyle.border.top = 6;
            boxStyle.border.bottom = 6;

            boxRect = new Rect(10, Screen.height * 0.8f, 250, 130);
        }

        private void DrawShadowedLabel(Rect position, string text)
        {
            // The colour of textStyle is changed for the shadow and restored before the second
            // label, so the next call starts white again.

            if (textStyle == null) return;


            // Save original text color
            Color originalColor = textStyle.normal.textColor;

            // Draw shadow
            textStyle.normal.textColor = Color.black;
            GUI.Label(new Rect(position.x + 2, position.y + 2, position.width, position.height), text, textStyle);

            // Draw main text
            textStyle.normal.textColor = originalColor;
            GUI.Label(position, text, textStyle);
        }

        /// <summary>
        /// Unity also calls OnDisable when the host GameObject is deactivated, as HideOverlay does.
        /// </summary>
        private void OnDisable()
        {
            // Safeguard in case the script is disabled or destroyed
            OverlayManager.SafeCleanup();
        }

        private void OnDestroy()
        {
            OverlayManager.SafeCleanup();
        }


    }
}
