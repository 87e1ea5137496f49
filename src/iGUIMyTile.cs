/*
 * Tiles a texture over the rect, using coordinates equal to rect size over texture size, so a
 * 256-wide rect spans four widths of a 64-wide texture.
 */
using UnityEngine;
using iGUI;

public class iGUIMyTile : iGUICustomElement
{
    public Texture texture;


    protected override void customDraw()
    {
        if (texture != null)
        {
            GUI.DrawTextureWithTexCoords(rect, texture, new Rect(0, 0, rect.width / texture.width, rect.height / texture.height));
        }
    }
}
