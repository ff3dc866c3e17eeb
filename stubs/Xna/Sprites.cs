// Stand-in for the XNA Framework 3.1: textures, sprite fonts and the sprite batch. 2D is drawn for
// real into the device's back buffer with System.Drawing.
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using Drawing = System.Drawing;

namespace Microsoft.Xna.Framework.Graphics
{
    public enum SpriteBlendMode { None, AlphaBlend }

    public enum SpriteSortMode { Immediate }

    public enum SaveStateMode { SaveState }

    public enum SpriteEffects { None }

    public abstract class Texture
    {
    }

    public class Texture2D : Texture
    {
        internal readonly Drawing.Bitmap bitmap;

        internal Texture2D(Drawing.Bitmap bitmap)
        {
            this.bitmap = bitmap;
        }

        public int Width { get { return bitmap.Width; } }
        public int Height { get { return bitmap.Height; } }
    }

    public class SpriteFont
    {
        internal static readonly Drawing.StringFormat Format = Drawing.StringFormat.GenericTypographic;
        private static readonly Drawing.Graphics measuringGraphics = Drawing.Graphics.FromImage(new Drawing.Bitmap(1, 1));
        internal readonly Drawing.Font font;

        internal SpriteFont(Drawing.Font font)
        {
            this.font = font;
        }

        public Vector2 MeasureString(string text)
        {
            Drawing.SizeF size = measuringGraphics.MeasureString(text, font, Drawing.PointF.Empty, Format);
            return new Vector2(size.Width, size.Height);
        }
    }

    public class SpriteBatch : IDisposable
    {
        private readonly GraphicsDevice graphicsDevice;
        private Drawing.Graphics graphics;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            if (graphicsDevice == null)
                throw new ArgumentNullException("graphicsDevice");
            this.graphicsDevice = graphicsDevice;
        }

        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode)
        {
            if (graphics != null)
                throw new InvalidOperationException("Begin cannot be called again until End has been called.");
            // The sort and state modes are ignored: every Draw and DrawString paints straight into
            // the back buffer at once.
            graphics = Drawing.Graphics.FromImage(graphicsDevice.backBuffer);
            graphics.CompositingMode = blendMode == SpriteBlendMode.None ? CompositingMode.SourceCopy : CompositingMode.SourceOver;
            graphics.TextRenderingHint = TextRenderingHint.AntiAlias;
        }

        /// <summary>
        /// Draws the texture into the rectangle, each channel multiplied by the colour's.
        /// </summary>
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            ColorMatrix tint = new ColorMatrix();
            tint.Matrix00 = color.R / 255f;
            tint.Matrix11 = color.G / 255f;
            tint.Matrix22 = color.B / 255f;
            tint.Matrix33 = color.A / 255f;
            // Half a texel in from each edge, as clamped addressing gives: libgdiplus samples
            // outside the image when it scales, which would fade the edges.
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(tint);
                // Without a Begin, graphics is null, so this throws NullReferenceException, where
                // XNA's Draw throws InvalidOperationException.
                graphics.DrawImage(texture.bitmap,
                    new Drawing.Rectangle(destinationRectangle.X, destinationRectangle.Y, destinationRectangle.Width, destinationRectangle.Height),
                    0.5f, 0.5f, texture.Width - 1, texture.Height - 1, Drawing.GraphicsUnit.Pixel, attributes);
            }
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            DrawString(spriteFont, text, position, color, 0f, Vector2.Zero, 1f, SpriteEffects.None, 0f);
        }

        /// <summary>
        /// layerDepth is ignored here, and with only SpriteEffects.None defined, effects cannot ask
        /// for any mirroring.
        /// </summary>
        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            if (text == null)
                throw new ArgumentNullException("text");
            GraphicsState state = graphics.Save();
            graphics.TranslateTransform(position.X, position.Y);
            graphics.RotateTransform(rotation * 180 / MathHelper.Pi);
            graphics.ScaleTransform(scale, scale);
            using (Drawing.Brush brush = new Drawing.SolidBrush(color.ToDrawing()))
                graphics.DrawString(text, spriteFont.font, brush, -origin.X, -origin.Y, SpriteFont.Format);
            graphics.Restore(state);
        }

        public void End()
        {
            if (graphics == null)
                throw new InvalidOperationException("Begin must be called before End.");
            graphics.Dispose();
            graphics = null;
        }

        public void Dispose()
        {
            if (graphics != null)
                graphics.Dispose();
            graphics = null;
        }
    }
}
