/*
 * Draws one string with a drop shadow. A dark navy copy goes at the stored position, then the
 * front copy goes one pixel up and to the left. Both colours are dimmed by the brightness passed
 * to draw. All instances share one static SpriteBatch, which each new instance replaces.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Draranor.Tools;

namespace Draranor.Basics
{
    public class SpriteText
    {
        /// <summary>
        /// Both copies use this depth; with Immediate sorting, call order decides which copy ends
        /// up on top.
        /// </summary>
        private const float Layer = 0.5f;

        private string text;
        private SpriteFont font;
        private float scale;
        private Vector2 position;
        /// <summary>
        /// Picks LightGray over SlateGray for the front copy.
        /// </summary>
        private bool highlighted;

        /// <summary>
        /// Static fields: every instance overwrites them, so all texts share the most recently
        /// created device and SpriteBatch; the one it replaces is disposed.
        /// </summary>
        private static GraphicsDevice graphicsDevice;
        private static SpriteBatch spriteBatch;

        public SpriteText(GraphicsDevice graphicsDevice, string text, SpriteFont font, float scale, Vector2 position, bool highlighted)
        {
            SpriteText.graphicsDevice = graphicsDevice;
            this.text = text;
            this.font = font;
            this.scale = scale;
            this.position = position;
            this.highlighted = highlighted;
            if (spriteBatch != null)
                spriteBatch.Dispose();
            spriteBatch = new SpriteBatch(graphicsDevice);
        }

        public void draw(float brightness)
        {
            // SaveState restores the device's render state at End, so 3D drawing after the text
            // sees its earlier settings.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);
            Vector2 position = this.position;
            Color mediumNavy = Helpers.dimColor(Color.MidnightBlue, brightness);
            spriteBatch.DrawString(font, text, position, mediumNavy, 0f, Vector2.Zero, scale, SpriteEffects.None, Layer);
            Color color = highlighted ? Color.LightGray : Color.SlateGray;
            color = Helpers.dimColor(color, brightness);
            // With position (100,50), the navy copy sits at (100,50) and the front copy at
            // (99,49), leaving a navy edge below and to the right.
            position.X -= 1;
            position.Y -= 1;
            spriteBatch.DrawString(font, text, position, color, 0f, Vector2.Zero, scale, SpriteEffects.None, Layer);
            spriteBatch.End();
        }
    }
}
